// Stand-in for TextMesh Pro: a text component that holds its string.
namespace TMPro {
    public class TextMeshPro : UnityEngine.MonoBehaviour {
        public string text;
    }
}
