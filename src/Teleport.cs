using UnityEngine;

/// <summary>
/// Moves this object to the target's position, z included.
/// </summary>
public class Teleport : MonoBehaviour
{
    public void TeleportToObj(Transform targetObj) {
        transform.position = targetObj.position;
    }
}
