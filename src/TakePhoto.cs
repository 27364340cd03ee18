using UnityEngine;

/// <summary>
/// Takes a photo on left click. It fires photographedEvent on each PointOfInterest overlapping this
/// object's collider, triggers the hands animation and the click sound, and copies sourceTexture
/// into a sprite. While the photo is shown, the cooldown blocks further shots.
/// </summary>
public class TakePhoto : MonoBehaviour
{
    Ray ray;
    public LayerMask layersToHit;
    Collider2D cameraCollider;

    public Animator rucickyAnimator;
    AudioManager audiomanager;

    public RenderTexture sourceTexture;
    Texture2D texture;
    public SpriteRenderer spriteRenderer;
    float cooldown = 0f;

    void Awake()
    {
        audiomanager = GameObject.FindGameObjectWithTag("Audio").GetComponent<AudioManager>();
        // Graphics.CopyTexture copies raw data without scaling, so sourceTexture must match this
        // size and format.
        texture = new Texture2D(1114, 1000, TextureFormat.RGBA32, sourceTexture.mipmapCount, false);
    }

    void Start()
    {
        cameraCollider = GetComponent<Collider2D>();
    }

    void Update()
    {
        cooldown -= Time.deltaTime;
        // The photo sprite's object is shown only while the cooldown is running.
        spriteRenderer.gameObject.SetActive(cooldown > 0f);

        if(Input.GetMouseButtonDown(0) && cooldown <= 0f){
            // At most 10 overlapping colliders are reported; further ones are skipped.
            Collider2D[] collidersOverlappingCamera = new Collider2D[10];
            ContactFilter2D filter = new ContactFilter2D();
            // Trigger colliders count too, so trigger-only points of interest can be photographed.
            filter.useTriggers = true;
            filter.layerMask = layersToHit;

            int countOverlapping = cameraCollider.Overlap(filter, collidersOverlappingCamera);
            for(int i = 0; i < countOverlapping; i++) {
                PointOfInterest photographedPOI = collidersOverlappingCamera[i].GetComponent<PointOfInterest>();
                if (photographedPOI != null) {
                    photographedPOI.photographedEvent.Invoke();
                }
            }

            if (rucickyAnimator != null) {
                rucickyAnimator.SetTrigger("Foceni");
            }
            audiomanager.PlaySFX(audiomanager.cameraclick);
            SnapRenderTexture();
        }
    }

    public void SnapRenderTexture(){
        Graphics.CopyTexture(sourceTexture, texture);
        Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 126f);
        spriteRenderer.sprite = sprite;
        // This also restarts the cooldown when the method is called from outside.
        cooldown = 2f;
    }
}
