/*
 * Runs the title menu and keeps its controls in step with the static settings in GameValues. Start
 * reads mute, game mode, difficulty and gameStarted to set the toggles and buttons, derives a
 * language index from the system language, and fills the localized labels from GameValues string
 * arrays. The button handlers write the player's choice back to GameValues and make the chosen
 * button non-interactable, so the disabled button always marks the current choice. StartButton
 * hides the title and shows the menu, and PlayButton loads the game scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TitleScreen : MonoBehaviour {

	/// <summary>
	/// The difficulty buttons map in order to GameValues.difficulty 0 through 7; buttonA selects
	/// gameMode false and buttonB selects gameMode true.
	/// </summary>
	public Button 			difficulty1, 
							difficulty2,
							difficulty3,
							difficulty4,
							difficulty5,
							difficulty6,
							difficulty7,
							difficulty8,
							play,
							start,
							quit,
							buttonA,
					 		buttonB;
	public GameObject 		menuPanel;
	public Transform 		startPanel;
	public Text 			gameModeText,
							difficultyText,
							copyright,
							backToMain,
							soundOnOffText;
	public Image 			logo;
	public GameObject 		infoPanel, 
							example, 
							quitPanel;
	public Toggle 			infoButton, 
							soundSwitch;

	public void Awake() {

	}

    // Use this for initialization
    public void Start () {

		// The sound toggle shows the inverse of mute: on means sound plays.
		if (!GameValues.mute)  soundSwitch.isOn = true; else soundSwitch.isOn = false;

		// The button for the mode already stored is disabled so it reads as selected.
		if (!GameValues.gameMode) {

			buttonA.interactable = false;
			buttonB.interactable = true;

		} else {

			buttonB.interactable = false;
			buttonA.interactable = true;

		}

		// Once StartButton has run, gameStarted stays set, so reloading this scene skips the title
		// and repeats StartButton's layout steps.
		if (GameValues.gameStarted) {

			Destroy (copyright);
			Destroy (logo);

			// Local x 1600 is the same position StartButton moves the start panel to.
			int posX = 1600;
			Vector3 posA = startPanel.transform.localPosition;
			posA.x = posX;
			startPanel.transform.localPosition = posA;

			menuPanel.SetActive (true);
			infoButton.transform.gameObject.SetActive (true);
		}

		// A difficulty outside 0 to 7 leaves every difficulty button enabled.
		if (GameValues.difficulty == 0) difficulty1.interactable = false;
		if (GameValues.difficulty == 1) difficulty2.interactable = false;
		if (GameValues.difficulty == 2) difficulty3.interactable = false;
		if (GameValues.difficulty == 3) difficulty4.interactable = false;
		if (GameValues.difficulty == 4) difficulty5.interactable = false;
		if (GameValues.difficulty == 5) difficulty6.interactable = false;
		if (GameValues.difficulty == 6) difficulty7.interactable = false;
		if (GameValues.difficulty == 7) difficulty8.interactable = false;

		// The index chooses an entry in each localized string array and must be set before the
		// label lookups below; languages not listed keep whatever index GameValues already holds.
		if (Application.systemLanguage == SystemLanguage.English) GameValues.language = 0;
		if (Application.systemLanguage == SystemLanguage.Portuguese) GameValues.language = 1;
		if (Application.systemLanguage == SystemLanguage.Japanese) GameValues.language = 2;
		if (Application.systemLanguage == SystemLanguage.Spanish) GameValues.language = 3;
		if (Application.systemLanguage == SystemLanguage.German) GameValues.language = 4;
		if (Application.systemLanguage == SystemLanguage.Unknown) GameValues.language = 0;

		start.GetComponentInChildren<Text> ().text = GameValues.start[GameValues.language];

		// The quit and menu labels are filled only when the menu is showing; otherwise StartButton
		// fills them when it opens the menu.
		if (menuPanel.activeSelf) {

			quit.GetComponentInChildren<Text> ().text = GameValues.quit [GameValues.language];

			gameModeText.text = GameValues.gameModeStringB [GameValues.language];
			difficultyText.text = GameValues.difficultyStringB [GameValues.language];
		}

		backToMain.text = GameValues.back [GameValues.language];
		soundOnOffText.text = GameValues.sound [GameValues.language];

	}

	/// <summary>
	/// Each difficulty handler stores its value and disables only its own button, enabling the
	/// other seven.
	/// </summary>
	public void difficulty1Button() {

		GameValues.difficulty = 0;

		difficulty1.interactable = false;
		difficulty2.interactable = true;
		difficulty3.interactable = true;
		difficulty4.interactable = true;
		difficulty5.interactable = true;
		difficulty6.interactable = true;
		difficulty7.interactable = true;
		difficulty8.interactable = true;

	}

	public void difficulty2Button() {

		GameValues.difficulty = 1;

		difficulty1.interactable = true;
		difficulty2.interactable = false;
		difficulty3.interactable = true;
		difficulty4.interactable = true;
		difficulty5.interactable = true;
		difficulty6.interactable = true;
		difficulty7.interactable = true;
		difficulty8.interactable = true;

	}

	public void difficulty3Button() {

		GameValues.difficulty = 2;

		difficulty1.interactable = true;
		difficulty2.interactable = true;
		difficulty3.interactable = false;
		difficulty4.interactable = true;
		difficulty5.interactable = true;
		difficulty6.interactable = true;
		difficulty7.interactable = true;
		difficulty8.interactable = true;
	}

	public void difficulty4Button() {

		GameValues.difficulty = 3;

		difficulty1.interactable = true;
		difficulty2.interactable = true;
		difficulty3.interactable = true;
		difficulty4.interactable = false;
		difficulty5.interactable = true;
		difficulty6.interactable = true;
		difficulty7.interactable = true;
		difficulty8.interactable = true;

	}

	public void difficulty5Button() {

		GameValues.difficulty = 4;

		difficulty1.interactable = true;
		difficulty2.interactable = true;
		difficulty3.interactable = true;
		difficulty4.interactable = true;
		difficulty5.interactable = false;
		difficulty6.interactable = true;
		difficulty7.interactable = true;
		difficulty8.interactable = true;

	}

	public void difficulty6Button() {

		GameValues.difficulty = 5;

		difficulty1.interactable = true;
		difficulty2.interactable = true;
		difficulty3.interactable = true;
		difficulty4.interactable = true;
		difficulty5.interactable = true;
		difficulty6.interactable = false;
		difficulty7.interactable = true;
		difficulty8.interactable = true;

	}

	public void difficulty7Button() {

		GameValues.difficulty = 6;

		difficulty1.interactable = true;
		difficulty2.interactable = true;
		difficulty3.interactable = true;
		difficulty4.interactable = true;
		difficulty5.interactable = true;
		difficulty6.interactable = true;
		difficulty7.interactable = false;
		difficulty8.interactable = true;
	}

	public void difficulty8Button() {

		GameValues.difficulty = 7;

		difficulty1.interactable = true;
		difficulty2.interactable = true;
		difficulty3.interactable = true;
		difficulty4.interactable = true;
		difficulty5.interactable = true;
		difficulty6.interactable = true;
		difficulty7.interactable = true;
		difficulty8.interactable = false;
	}
	/// <summary>
	/// Mode A stores false; its button is disabled and B's re-enabled.
	/// </summary>
	public void pressedButtonA() {

		GameValues.gameMode = false;

		buttonA.interactable = false;
		buttonB.interactable = true;

    }

	/// <summary>
	/// Mode B stores true; its button is disabled and A's re-enabled.
	/// </summary>
	public void pressedButtonB() {

		GameValues.gameMode = true;

		buttonB.interactable = false;
		buttonA.interactable = true;

    }


	/// <summary>
	/// Performs the same layout as the gameStarted branch of Start and also sets gameStarted.
	/// </summary>
	public void StartButton() {

		int posX = 1600;
		Vector3 posA = startPanel.transform.localPosition;
		posA.x = posX;
		startPanel.transform.localPosition = posA;

		Destroy (copyright);
		Destroy (logo);

		GameValues.gameStarted = true;

		menuPanel.SetActive (true);
		infoButton.transform.gameObject.SetActive (true);

		start.GetComponentInChildren<Text> ().text = GameValues.start[GameValues.language];
		quit.GetComponentInChildren<Text> ().text = GameValues.quit [GameValues.language];

		gameModeText.text = GameValues.gameModeStringB [GameValues.language];
		difficultyText.text = GameValues.difficultyStringB [GameValues.language];

     }

	/// <summary>
	/// With the toggle on, the menu shows and the instruction panel, example and their labels are
	/// hidden; with it off, the reverse.
	/// </summary>
	public void InstructionButton () {

		if (infoButton.isOn) {

			menuPanel.SetActive (true);
			example.SetActive (false);
			infoPanel.SetActive (false);
			backToMain.transform.gameObject.SetActive (false);
			soundOnOffText.transform.gameObject.SetActive (false);

				} else {

			menuPanel.SetActive (false);
			example.SetActive (true);
			infoPanel.SetActive (true);
			backToMain.transform.gameObject.SetActive (true);
			soundOnOffText.transform.gameObject.SetActive (true);

		}
	}

	public void PlayButton() {

		// Loads the scene at build index 1.
		SceneManager.LoadScene (1);
		
	}

	public void QuitButton() {

		Application.Quit ();
		
	}
	public void SoundOnOff () {

		// Stores mute as the inverse of the toggle, matching how Start reads it.
		if (soundSwitch.isOn) GameValues.mute = false; else GameValues.mute = true;

	}
}
