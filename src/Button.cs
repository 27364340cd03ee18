/*
 * Fires onCollision when clicked directly or when ColliderButton calls OnMouseDown.
 */
using UnityEngine;
using UnityEngine.Events;

public class Button : MonoBehaviour
{
    public UnityEvent onCollision;

    public void OnMouseDown() {
        onCollision.Invoke();
    }
}
