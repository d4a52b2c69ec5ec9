/*
 * Pushes Scale, Color and Texture onto its child renderers, the "Quad" and "Quad2" children, child
 * projectors and a child "Particle System". ExecuteInEditMode makes Start and Update also run in
 * the editor. The last applied values sit in hidden serialized fields. Update compares against
 * them each frame and reapplies only when something differs, and ApplySettings refreshes that
 * snapshot at its end.
 */
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode]
public class SelectorHelper : MonoBehaviour
{
	public float Scale;
	public bool Rotate;
	public float DegreesPerSecond;
	public Texture2D Texture;
	public Color Color;
	
	/// <summary>
	/// Hidden serialized copies of the last applied values, used only for change detection.
	/// </summary>
	[SerializeField, HideInInspector]
	private float _origScale;
	    
    [HideInInspector, SerializeField]
    private bool _origRotate;
	    
    [HideInInspector, SerializeField]
    private float _origDegreesPerSecond;
    
    [HideInInspector, SerializeField]
    private Texture2D _origTexture;
    
    [HideInInspector, SerializeField]
    private Color _origColor; 
    
    /// <summary>
    /// Defaults used when the component is added or reset in the editor.
    /// </summary>
    public void Reset()
    {
		Scale = 1.0f;
        Rotate = true;
        DegreesPerSecond = 15.0f;
    }

    public void Start()
    {
        ApplySettings();
    }

    public void Update()
    {
        if (SettingsHaveChanged() == true)
        {
            ApplySettings();
        }
    }

    public void ApplySettings()
    {
        Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>();

        foreach (Renderer ren in renderers)
        {
            // sharedMaterial edits the material asset itself, so every object using that material
            // takes the new color and texture.
            ren.sharedMaterial.SetColor("_Color", Color);
            ren.sharedMaterial.SetTexture("_MainTex", Texture);
        }

        Transform quad = transform.FindChild("Quad");

        if (quad != null)
        {
            quad.localScale = new Vector3(Scale, Scale, Scale);
        }

        Transform quad2 = transform.FindChild("Quad2");

        if (quad2 != null)
        {
            Vector3 baseScale = Vector3.one;

            // If "Quad2" has a SelectorBase, its BaseScale is multiplied by Scale; otherwise the
            // base is one.
            SelectorBase selBase = quad2.GetComponent<SelectorBase>();

            if (selBase != null)
            {
                baseScale = selBase.BaseScale;
            }

            // Example: BaseScale (1, 2, 1) with Scale 1.5 gives (1.5, 3, 1.5).
            quad2.localScale = new Vector3(baseScale.x * Scale, baseScale.y * Scale, baseScale.z * Scale);
        }

        Projector[] projectors = gameObject.GetComponentsInChildren<Projector>();

        foreach (Projector projector in projectors)
        {
            projector.material.SetColor("_Color", Color);
            projector.material.SetTexture("_ShadowTex", Texture);
            // The projector's orthographic size follows Scale directly.
            projector.orthoGraphicSize = Scale;
        }

        Transform tr = transform.FindChild("Particle System");

        if (tr != null)
        {
            tr.renderer.sharedMaterial.SetColor("_TintColor", Color);

            ParticleSystem ps = tr.GetComponent<ParticleSystem>();

            // Particle start size is three times Scale, so Scale 2 gives 6.
            ps.startSize = 3.0f * Scale;
        }

        // Recording the applied values here stops the next Update from reapplying the same
        // settings.
        SaveOriginalSettings();
    }

    private bool SettingsHaveChanged()
    {
        // Float fields count as changed only beyond 0.001 to ignore tiny drift; texture and color
        // compare exactly.
        return(Mathf.Abs(_origScale - Scale) > 0.001f || 
            _origRotate != Rotate || 
            Mathf.Abs(_origDegreesPerSecond - DegreesPerSecond) > 0.001f ||
            _origTexture != Texture ||
            _origColor != Color);
    }
    
    private void SaveOriginalSettings()
    {
        _origScale = Scale;
        _origRotate = Rotate;
        _origDegreesPerSecond = DegreesPerSecond;
        _origTexture = Texture;
        _origColor = Color;
    }
}
