/*
 * Quits the application and logs a message, which shows where quitting is ignored.
 */
using UnityEngine;

public class EndGame : MonoBehaviour
{
    public void QuitGame(){
        Application.Quit();
        Debug.Log("Youdidiit");
    }
}
