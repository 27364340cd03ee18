// Stand-in for Cinemachine: a camera that follows its target inside its confiner's box and carries the main camera along.
using UnityEngine;

namespace Unity.Cinemachine {
    public class CinemachineConfiner2D : MonoBehaviour {
        public Collider2D BoundingShape2D;
    }

    public class CinemachineCamera : MonoBehaviour {
        public Transform Follow;

        public void ForceCameraPosition(Vector3 pos, Quaternion rot) {
            transform.position = pos;
            transform.rotation = rot;
        }

        void LateUpdate() {
            if (Follow != null) {
                Collider2D box = GetComponent<CinemachineConfiner2D>()?.BoundingShape2D;
                Vector3 p = Follow.position;
                if (box != null) {
                    Vector3 c = box.transform.position;
                    // Clamps the followed point itself into the box, whereas Cinemachine's
                    // confiner keeps the whole camera view inside the shape.
                    p = new Vector3(Mathf.Clamp(p.x, c.x - box.size.x / 2, c.x + box.size.x / 2), Mathf.Clamp(p.y, c.y - box.size.y / 2, c.y + box.size.y / 2), 0);
                }
                transform.position = new Vector3(p.x, p.y, transform.position.z);
            }
            Camera main = Camera.main;
            if (main != null) {
                main.transform.position = transform.position;
                main.transform.rotation = transform.rotation;
            }
        }
    }
}
