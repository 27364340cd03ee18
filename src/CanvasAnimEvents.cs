/*
 * Public parameterless methods that each fire one inspector-wired UnityEvent, so anything that can
 * call a method by name can start scene changes, audio, quitting or other actions without a direct
 * reference to the targets.
 */
using UnityEngine;
using UnityEngine.Events;

public class CanvasAnimEvents : MonoBehaviour {

    /// <summary>
    /// Invoking an event with no listeners does nothing.
    /// </summary>
    public UnityEvent externalEvent;
    public UnityEvent externalEventAudio;
    public UnityEvent sceneChange;
    public UnityEvent mainChange;
    public UnityEvent exitGame;
    public UnityEvent nophoto;
    public UnityEvent notutor;

    public void ExternalEvent() {
        externalEvent.Invoke();
    }

    public void ExternalEventAudio() {
        externalEventAudio.Invoke();
    }

    public void SceneChange() {
        sceneChange.Invoke();
    }

    public void MainChange() {
        mainChange.Invoke();
    }

    public void ExitGame() {
        exitGame.Invoke();
    }

    public void NoPhoto() {
        nophoto.Invoke();
    }

    public void NoTutor() {
        notutor.Invoke();
    }

}
