using UnityEngine;

/// <summary>
/// Logs every frame while Space is held down, not just once per press.
/// </summary>
public class Spawner : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        if(Input.GetKey(KeyCode.Space)){
            Debug.Log("Mezerník");
        }
    }
}
