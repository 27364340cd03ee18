using Unity.Cinemachine;
using UnityEngine;

/// <summary>
/// Jumps the camera to a goal area. It confines the camera to the goal's Collider2D and moves both
/// the camera and its guide there, then resumes following the guide.
/// </summary>
public class TeleportCinemachine : MonoBehaviour
{
    private CinemachineCamera cam;
    public Transform cameraGuide;

    void Start()
    {
        cam = GetComponent<CinemachineCamera>();
    }
    
    public void TeleportToPosition(Transform _goalTransform) {
        // Covers calls that arrive before Start has run.
        if (cam == null) {
            cam = GetComponent<CinemachineCamera>();
        }

        Vector3 _goalPosition = _goalTransform.position;

        // The camera stops following before anything moves, so it does not chase the guide during
        // the jump. The goal needs a Collider2D and the camera a CinemachineConfiner2D.
        cam.Follow = null;
        cam.GetComponent<CinemachineConfiner2D>().BoundingShape2D = _goalTransform.GetComponent<Collider2D>();

        transform.position = new Vector3(_goalPosition.x, _goalPosition.y, transform.position.z);
        // Disabling and re-enabling MouseFollow around the move makes its OnEnable pick up the
        // guide's new position.
        cameraGuide.gameObject.GetComponent<MouseFollow>().enabled = false;
        cameraGuide.position = new Vector3(_goalPosition.x, _goalPosition.y, cameraGuide.position.z);

        //pokus o zapomenutí předchozího offsetu
        cam.ForceCameraPosition(new Vector3(_goalPosition.x, _goalPosition.y, transform.position.z), Quaternion.Euler(Vector3.zero));
        
        // Following resumes only after the forced position is set.
        cam.Follow = cameraGuide;
        cameraGuide.gameObject.GetComponent<MouseFollow>().enabled = true;
    }
}
