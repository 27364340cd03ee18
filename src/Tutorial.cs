using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Fires Tutoriall on each left or middle mouse press.
/// </summary>
public class Tutorial : MonoBehaviour
{

    public UnityEvent Tutoriall;

    void Update()
    {
        if (Input.GetMouseButtonDown(2) || Input.GetMouseButtonDown(0)){
            Tutoriall.Invoke();
        }
    }
    
}
