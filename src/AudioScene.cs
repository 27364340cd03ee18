/*
 * Plays this object's AudioSource only while any camera sees its renderer, and stops it when no
 * camera does.
 */
using UnityEngine;

public class AudioScene : MonoBehaviour {
    [SerializeField] private AudioSource musicSource;

    private void Start() {
            musicSource = GetComponent<AudioSource>();
    }

    private void OnBecameVisible() {
        // Unity sends this only to objects that have a Renderer.
        musicSource.Play();
    }

    private void OnBecameInvisible() {
        musicSource.Stop();
    }

}
