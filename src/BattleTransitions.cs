/*
 * Runs the camera's rendered image through a per-component copy of a transition material, both in
 * play mode and in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BattleTransitions : MonoBehaviour
{
    [SerializeField] private Material _transitionMaterial;

    private bool _isInstanciated;
    private Material _transitionMaterialInstance;
    public Material TransitionMaterialInstance => _transitionMaterialInstance;

    private void Awake()
    {
        // Working on a copy lets callers change the material's values through
        // TransitionMaterialInstance without altering the shared asset.
        _transitionMaterialInstance = Instantiate(_transitionMaterial);
        _isInstanciated = _transitionMaterialInstance != null;
    }

    private void OnDestroy()
    {
        // Immediate, as Destroy is not allowed in edit mode.
        DestroyImmediate(_transitionMaterialInstance);
    }

    void OnRenderImage(RenderTexture src, RenderTexture dst)
    {
        // No blit happens when the material could not be copied.
        if (_isInstanciated)
        {
            Graphics.Blit(src, dst, _transitionMaterialInstance);
        }
    }
}
