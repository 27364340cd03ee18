/*
 * Fires hover events only when a listed activator object enters or leaves this trigger; other
 * colliders are ignored.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Interactible : MonoBehaviour {
    public List<GameObject> activators;

    public UnityEvent hoverStart;
    public UnityEvent hoverEnd;

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Compares GameObject references, so only the exact listed objects count.
        if (activators.Contains(collision.gameObject)) {
            hoverStart.Invoke();
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (activators.Contains(collision.gameObject)) {
            hoverEnd.Invoke();
        }
    }
}
