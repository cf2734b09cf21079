/*
 * Keeps the global AudioListener volume in step with GameValues.mute: 0 when muted and 1
 * otherwise, applied at start and rechecked every frame.
 */
using UnityEngine;

public class AudioScript : MonoBehaviour {
    public AudioListener audiol;

    // Use this for initialization
    void Start () {
		if (GameValues.mute == false) AudioListener.volume = 1;
        else AudioListener.volume = 0;
    }

    void Update () {
		if(GameValues.mute == false && AudioListener.volume == 0)
        {
            AudioListener.volume = 1;
        }
        if(GameValues.mute == true && AudioListener.volume == 1)
        {
            AudioListener.volume = 0;
        }
	}
}
