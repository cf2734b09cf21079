/*
 * Fills the end-of-game screen from the static GameValues: the mode letter, the difficulty and
 * button labels in the chosen language, the win or lose text, and which result image remains. The
 * sound toggle mirrors GameValues.mute in both directions, and the two buttons load scenes by
 * build index.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Options : MonoBehaviour {
    public bool win;
    public Text oText;
    public Text playAgain;
    public Text yes;
    public Text no;
    public Transform youWinA;
    public Transform youWinB;
    public Transform youLose;
    public Text winLoseText;
    public Toggle soundSwitch;
    public AudioSource audioSource;

    void Start() {
        if (GameValues.mute == false) {
            soundSwitch.isOn = true;
        } else {
            soundSwitch.isOn = false;
        }
        if (GameValues.gameMode == false) {
            // Difficulty is shown plus one, so a stored 0 reads as 1. The language value indexes
            // every string array.
            oText.text = GameValues.gameModeStringA [GameValues.language] + "A\n" + GameValues.difficultyStringA [GameValues.language] + " : " + (GameValues.difficulty + 1);
        } else {
            oText.text = GameValues.gameModeStringA [GameValues.language] + "B\n" + GameValues.difficultyStringA [GameValues.language] + " : " + (GameValues.difficulty + 1);
        }
        playAgain.text = GameValues.playAgain[GameValues.language];
        yes.text = GameValues.yes[GameValues.language];
        no.text = GameValues.no[GameValues.language];
        win = GameValues.win;
        // Exactly one of the three result images survives: the win image for the current mode, or
        // the lose image.
        if (win == true) {
            winLoseText.text = GameValues.youWin[GameValues.language];
            audioSource.Play ();
            if (GameValues.gameMode == false) {
                Destroy(youWinB.gameObject);
                Destroy(youLose.gameObject);
            }
            else {
                Destroy(youWinA.gameObject);
                Destroy(youLose.gameObject);
            }
        } else {
            winLoseText.text = GameValues.youLose [GameValues.language];
            Destroy(youWinA.gameObject);
            Destroy(youWinB.gameObject);
        }
    }

    public void SoundOnOff() {
        if (soundSwitch.isOn == true) {
            GameValues.mute = false;
        } else {
            GameValues.mute = true;
        }
    }

    /// <summary>
    /// Yes loads build index 1; No loads build index 0.
    /// </summary>
    public void Yes()  {
        SceneManager.LoadScene(1);
    }

    public void No()  {
        SceneManager.LoadScene(0);
    }
}
