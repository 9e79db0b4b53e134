/*
 * Builds an after-image from a set of meshes: Setup records each MeshFilter's shared mesh and
 * transform, then creates one child renderer per mesh, all using the after-image material from the
 * data.
 */
using System.Collections.Generic;
using UnityEngine;

public sealed class MeshAfterImageFader : AfterImageFaderBase
{
    public List<Mesh> TargetMeshList { get; private set; }  // 잔상의 대상이 되는 메쉬들의 리스트

    public override void Setup(System.Array targetArray, AfterImageData data, AfterImageBase controller)
    {
        TargetTransformList = new List<Transform>();
        TargetMeshList = new List<Mesh>();
        ChildrenTransformList = new List<Transform>();
        ChildrenRendererList = new List<MeshRenderer>();

        // targetArray must be a MeshFilter[]; the mesh and transform lists stay index-aligned, so
        // entry i of each refers to the same filter.
        foreach (MeshFilter meshFilter in targetArray as MeshFilter[])
        {
            TargetMeshList.Add(meshFilter.sharedMesh);
            TargetTransformList.Add(meshFilter.transform);
        }

        // Data must be set before CreateChildImages runs, because it reads Data.Mat for every
        // child.
        Data = data;
        Controller = controller;

        CurrentElapsedTime = 0;

        // 잔상 생성
        CreateChildImages();
    }

    protected override void CreateChildImages()
    {
        for (int i = 0; i < TargetMeshList.Count; i++)
        {
            GameObject go = new GameObject("Image");
            Transform tf = go.transform;
            tf.SetParent(transform);

            MeshRenderer mr = go.AddComponent<MeshRenderer>();
            MeshFilter mf = go.AddComponent<MeshFilter>();
            mf.mesh = TargetMeshList[i];

            mr.material = Data.Mat;

            ChildrenRendererList.Add(mr);
            ChildrenTransformList.Add(tf);
        }
    }
}
