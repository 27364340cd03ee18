/*
 * Moves this object the same way as MouseFollow, but it is always boxed around the screen centre
 * in world space and hides and confines the cursor at start.
 */
using UnityEngine;

public class MouseFollowMenu : MonoBehaviour
{
    public float moveSpeed = 1f;
    /// <summary>
    /// Nothing syncs this with the transform, so the first Update moves the object to the origin
    /// plus one step, clamped into the box.
    /// </summary>
    private Vector2 position = Vector2.zero;
    private Vector2 mousePosition;
    private Vector2 mouseMoveStep = Vector2.zero;
    public float distanceFromCenter = 2f;

    void Start()
    {
        Cursor.lockState = CursorLockMode.Confined;
        Cursor.visible = false;
    }

    void Update()
    {
        mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        Vector2 center = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2f, Screen.height / 2f, 0f));
        if(Input.GetAxis("Mouse X")!=0 || Input.GetAxis("Mouse Y")!=0){
            mouseMoveStep = new Vector2(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));
        } else {
            mouseMoveStep = Vector2.zero;
        }

        // Example: delta (3,4), moveSpeed 1 and deltaTime 0.02 add (0.012,0.016).
        position += mouseMoveStep.normalized * moveSpeed * Time.deltaTime;
        // With distanceFromCenter 2, the object stays within 2 units of the centre on each axis.
        position = new Vector2(Mathf.Clamp(position.x, center.x-distanceFromCenter, center.x+distanceFromCenter),
                                Mathf.Clamp(position.y, center.y-distanceFromCenter, center.y+distanceFromCenter));
        transform.position = new Vector3(position.x, position.y, transform.position.z);
    }


}
