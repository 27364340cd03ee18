/*
 * Holds the event that TakePhoto fires when this object's collider is inside the camera collider
 * at a shot.
 */
using UnityEngine;
using UnityEngine.Events;

public class PointOfInterest : MonoBehaviour
{
    public UnityEvent photographedEvent;
}
