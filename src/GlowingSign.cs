using UnityEngine;

/// <summary>
/// Cycles the mesh colour through shifting hues by moving each RGB channel back and forth between 0
/// and 1 every frame. Each channel has its own direction flag, and because the channels start at 0,
/// 0.5 and 1 they stay out of step.
/// </summary>
public class GlowingSign : MonoBehaviour
{
    Material _mat;

    public float ChageSpeed;

    bool rRevert;
    bool gRevert;
    bool bRevert;

    // Start is called before the first frame update
    void Start()
    {
        // Reading .material gives this renderer its own copy of the material, so other objects
        // that share the asset keep their colour.
        _mat = GetComponent<MeshRenderer>().material;
        _mat.color = new Color(0, 0.5f, 1);
    }

    // Update is called once per frame
    void Update()
    {
        float rValue = _mat.color.r;
        if(rRevert == true)
        {
            if(rValue <= 0)
            {
                rValue = 0;
                rRevert = false;
            }
            rValue -= Time.deltaTime * ChageSpeed;
        }
        else
        {
            rValue += Time.deltaTime * ChageSpeed;
            if(rValue >= 1)
            {
                rValue = 1;
                rRevert= true;
            }

        }

        float gValue = _mat.color.g;
        if (gRevert == true)
        {
            gValue -= Time.deltaTime * ChageSpeed;
            if (gValue <= 0)
            {
                gValue = 0;
                gRevert = false;
            }
        }
        else
        {
            // Example: with ChageSpeed 0.5, green rises from 0.5 to 1 in one second, is clamped to
            // 1 and flips, then takes two seconds to fall to 0.
            gValue += Time.deltaTime * ChageSpeed;
            if (gValue >= 1)
            {
                gValue = 1;
                gRevert = true;
            }
        }

        float bValue = _mat.color.b;
        if (bRevert == true)
        {
            bValue -= Time.deltaTime * ChageSpeed;
            if (bValue <= 0)
            {
                bValue = 0;
                bRevert = false;
            }
        }
        else
        {
            bValue += Time.deltaTime * ChageSpeed;
            if (bValue >= 1)
            {
                bValue = 1;
                bRevert = true;
            }
        }
        _mat.color = new Color(rValue, gValue, bValue);
    }
}
