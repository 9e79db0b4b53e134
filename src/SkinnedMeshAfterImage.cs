using UnityEngine;

/// <summary>
/// Bakes the current pose of every SkinnedMeshRenderer under this object into meshes and hands
/// them to a MeshAfterImageFader.
/// </summary>
public class SkinnedMeshAfterImage : AfterImageBase
{
    protected override void CreateAfterImage(AfterImageData imageData)
    {
        SkinnedMeshRenderer[] renderers = GetComponentsInChildren<SkinnedMeshRenderer>();
        GameObject image = new GameObject("AfterImage");
        MeshFilter[] filters = new MeshFilter[renderers.Length];

        for (int i = 0; i < renderers.Length; i++)
        {
            // Each baked mesh sits on an object at its renderer's pose, kept under the image.
            GameObject pose = new GameObject("Pose");
            pose.transform.SetParent(image.transform);
            pose.transform.position = renderers[i].transform.position;
            pose.transform.rotation = renderers[i].transform.rotation;

            Mesh mesh = new Mesh();
            renderers[i].BakeMesh(mesh);
            filters[i] = pose.AddComponent<MeshFilter>();
            filters[i].sharedMesh = mesh;
        }

        image.AddComponent<MeshAfterImageFader>().Setup(filters, imageData, this);
    }
}
