/*
 * Moves this object in the mouse's movement direction at a fixed speed, keeping it inside a square
 * of half-width distanceFromCenter around otherCenter, or the screen centre in world space if that
 * is unset. The system cursor is hidden and confined at start. TeleportCinemachine disables and
 * re-enables this component around a move.
 */
using UnityEngine;

public class MouseFollow : MonoBehaviour
{
    public float moveSpeed = 1f;
    private Vector2 position = Vector2.zero;
    private Vector2 mousePosition;
    private Vector2 mouseMoveStep = Vector2.zero;
    public Transform otherCenter;
    public float distanceFromCenter = 2f;

    void OnEnable()
    {
        // Re-reading the transform on every enable lets the object continue from where it was
        // moved while disabled, instead of snapping back to the old stored position.
        position = transform.position;
    }

    void Start()
    {
        Cursor.lockState = CursorLockMode.Confined;
        Cursor.visible = false;
    }

    void Update()
    {
        mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        Vector2 center = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2f, Screen.height / 2f, 0f));
        if(otherCenter != null)
            center = otherCenter.position;

        // Only direction matters: deltas of (3,4) and (0.3,0.4) both become (0.6,0.8).
        if(Input.GetAxis("Mouse X")!=0 || Input.GetAxis("Mouse Y")!=0){
            mouseMoveStep = new Vector2(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));
        } else {
            mouseMoveStep = Vector2.zero;
        }

        // The step is normalized and scaled by the frame's deltaTime, so moveSpeed is in units per
        // second whatever the frame rate.
        position += mouseMoveStep.normalized * moveSpeed * Time.deltaTime;
        // Example: centre (0,0), distanceFromCenter 2 and position (2.3,-1) give (2,-1). The
        // stored position is clamped as well, so it cannot build up outside the box.
        position = new Vector2(Mathf.Clamp(position.x, center.x-distanceFromCenter, center.x+distanceFromCenter),
                                Mathf.Clamp(position.y, center.y-distanceFromCenter, center.y+distanceFromCenter));
        // The object's own z is kept.
        transform.position = new Vector3(position.x, position.y, transform.position.z);
    }


}
