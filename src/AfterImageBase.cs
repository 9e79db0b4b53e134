using UnityEngine;

/// <summary>
/// While enabled, makes an after-image every interval seconds, each with its own copy of the
/// material.
/// </summary>
public abstract class AfterImageBase : MonoBehaviour
{
    public AfterImageData data = new AfterImageData();
    public Material material;
    public float interval = 0.1f;

    private float _elapsed;

    void OnEnable()
    {
        _elapsed = 0;
    }

    void Update()
    {
        _elapsed += Time.deltaTime;
        if (_elapsed < interval)
        {
            return;
        }
        _elapsed -= interval;

        AfterImageData imageData = new AfterImageData
        {
            duration = data.duration,
            shaderColorName = data.shaderColorName,
            shaderAlphaName = data.shaderAlphaName,
            Mat = new Material(material)
        };
        CreateAfterImage(imageData);
    }

    protected abstract void CreateAfterImage(AfterImageData imageData);
}
