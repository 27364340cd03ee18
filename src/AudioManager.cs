/*
 * Holds the two audio sources and the clips other scripts play; TakePhoto finds it by the "Audio"
 * tag and plays the camera click.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
    [SerializeField] private AudioSource musicSource;
    [SerializeField] private AudioSource SFXSource;

    public AudioClip background;
    public AudioClip cameraclick;

    void Start() {
            // Replaces whatever was assigned in the inspector with the AudioSource on this object.
            musicSource = GetComponent<AudioSource>();
    }

    public void PlaySFX(AudioClip clip){
        // PlayOneShot lets clips overlap instead of cutting each other off.
        SFXSource.PlayOneShot(clip);
    }
}
