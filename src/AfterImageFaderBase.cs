using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One after-image: its child images take their targets' pose, then Data.Mat fades from 1 to 0
/// over Data.duration and the object is destroyed.
/// </summary>
public abstract class AfterImageFaderBase : MonoBehaviour
{
    public List<Transform> TargetTransformList { get; protected set; }
    public List<Transform> ChildrenTransformList { get; protected set; }
    public List<MeshRenderer> ChildrenRendererList { get; protected set; }
    public AfterImageData Data { get; protected set; }
    public AfterImageBase Controller { get; protected set; }
    public float CurrentElapsedTime { get; protected set; }

    public abstract void Setup(System.Array targetArray, AfterImageData data, AfterImageBase controller);

    protected abstract void CreateChildImages();

    void Start()
    {
        for (int i = 0; i < ChildrenTransformList.Count; i++)
        {
            ChildrenTransformList[i].position = TargetTransformList[i].position;
            ChildrenTransformList[i].rotation = TargetTransformList[i].rotation;
        }
    }

    void Update()
    {
        CurrentElapsedTime += Time.deltaTime;
        Data.Mat.SetFloat(Data.shaderAlphaName, 1f - Mathf.Clamp01(CurrentElapsedTime / Data.duration));

        if (CurrentElapsedTime >= Data.duration)
        {
            Destroy(gameObject);
        }
    }

    void OnDestroy()
    {
        // The baked meshes and the material copy belong to this image alone, and destroying the
        // object does not free them.
        foreach (MeshRenderer r in ChildrenRendererList)
        {
            Destroy(r.GetComponent<MeshFilter>().sharedMesh);
        }
        Destroy(Data.Mat);
    }
}
