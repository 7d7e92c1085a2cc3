/*
 * Holds the menu music and click sound sources behind a static Instance, which the Awake of each
 * new AudioManager overwrites. PlayMenuBG and StopBG start and stop the music.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
    public AudioSource MenuMusic;
    public AudioSource ClickSound;

    static AudioManager _instance;

    // Set in Awake so it is there before UIManager.Start runs.
    void Awake () {
        _instance = this;
    }

    public static AudioManager Instance {
        get{
            return _instance;
        }
    }

    public void PlayMenuBG() {
        MenuMusic.Play();
    }
    public void ButtonClickSound() {
        ClickSound.Play();
    }
    public void StopBG() {
        MenuMusic.Stop();
    }
}
