/*
 * Presses a Button by a left click while this object's trigger overlaps it, standing in for a
 * direct mouse click.
 */
using UnityEngine;

public class ColliderButton : MonoBehaviour
{
    Button button;

    void Update()
    {
        if (Input.GetMouseButtonDown(0) && button != null){
            button.OnMouseDown();
            // Clearing it means one click per entry; pressing again needs leaving and re-entering.
            button = null;
        }
    }

    void OnTriggerEnter2D(Collider2D collision) {
        if(collision.GetComponent<Button>() != null){
            button = collision.GetComponent<Button>();
        }
    }

    void OnTriggerExit2D(Collider2D collision) {
        if(collision.GetComponent<Button>() != null){
            // Any Button leaving clears the stored one.
            button = null;
        }
    }
}
