/*
 * Lets the scroll wheel fade this sprite's alpha between min and max. Any scroll also fires
 * MouseScrollSound, a right click fires toMenu, and a middle click fires Tutorial.
 */
using UnityEngine;

public class ChangingSettings : MonoBehaviour
{
    private SpriteRenderer _spriteRenderer;
    public float opacity;
    public float max = 1.0f;
    public float min;
    public float smooth = 100;
    private float originalOpacity;

    public UnityEngine.Events.UnityEvent toMenu;
    public UnityEngine.Events.UnityEvent Tutorial;
    public UnityEngine.Events.UnityEvent MouseScrollSound;

    void Start()
    {
        _spriteRenderer = GetComponent<SpriteRenderer>();
        // The renderer's starting alpha becomes the value scrolling starts from.
        originalOpacity = _spriteRenderer.color.a;
        opacity = originalOpacity; 
    }

    void Awake(){
        opacity = originalOpacity;
    }

    void Update()
    {
        // With smooth 100, one wheel notch (delta 1) changes opacity by 0.01, so going from 0 to 1
        // takes 100 notches.
        opacity += Input.mouseScrollDelta.y / smooth;
        opacity = Mathf.Clamp(opacity, min, max);
        _spriteRenderer.color = new Color(_spriteRenderer.color.r, _spriteRenderer.color.g, _spriteRenderer.color.b, opacity);

        // Fires once per frame that has scroll input, in either direction.
        if(Input.mouseScrollDelta.y > 0 || Input.mouseScrollDelta.y < 0){
            MouseScrollSound.Invoke();
        }

        if (Input.GetMouseButtonDown(1)){
            toMenu.Invoke();
        }

        if (Input.GetMouseButtonDown(2)){
            Tutorial.Invoke();
        }
    }
}
