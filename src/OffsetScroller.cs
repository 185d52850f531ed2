/*
 * Scrolls the main texture of this object's shared material sideways over time, wrapping the x
 * offset within length while keeping the saved y. The saved offset is put back when the component
 * is disabled. Because sharedMaterial is used, every renderer with that material scrolls together.
 */
using UnityEngine;

public class OffsetScroller : MonoBehaviour
{
    public float scrollSpeed = 0.1f;
    /// <summary>
    /// The x offset wraps back to 0 on reaching this value.
    /// </summary>
    public float length = 0.5f;
    private Renderer render;
    private Vector2 savedOffset;
    private bool isActive;

    // Use this for initialization
    void Start()
    {
        if (gameObject.activeSelf)
        {
            isActive = true;
        }

        if (isActive)
        {
            render = GetComponent<Renderer>();
            // Captured once so y stays fixed and OnDisable can restore the starting offset.
            savedOffset = render.sharedMaterial.GetTextureOffset("_MainTex");
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (isActive)
        {
            // Example: at 7 s with speed 0.1 and length 0.5, 0.7 wraps to 0.2.
            float x = Mathf.Repeat(Time.time * scrollSpeed, length);
            Vector2 offset = new Vector2(x, savedOffset.y);
            render.sharedMaterial.SetTextureOffset("_MainTex", offset);
        }
    }

    void OnDisable()
    {
        if (isActive)
        {
            // Restores the start offset so the shared material is not left shifted.
            render.sharedMaterial.SetTextureOffset("_MainTex", savedOffset);
        }
    }
}
