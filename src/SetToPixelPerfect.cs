/*
 * Sizes the object once in Awake so that each texel of its texture covers one screen pixel under
 * the main orthographic camera.
 */
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class SetToPixelPerfect : MonoBehaviour
{
    private Renderer _renderer;
    void Awake()
    {
        _renderer = GetComponent<Renderer>();
        SetScale();
    }

    void SetScale()
    {
        Texture tex = _renderer.material.mainTexture;
        // Screen height 1080 and size 5 give 108 pixels per unit, so a texture 216 pixels wide
        // needs an x scale of 2.
        float pixelToUnit = (Screen.height / 2f) / Camera.main.orthographicSize;
        Vector3 newScale = transform.localScale;
        newScale.x = tex.width / pixelToUnit;
        newScale.y = tex.height / pixelToUnit;
        transform.localScale = newScale;
    }
}
