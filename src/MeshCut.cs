using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Cuts a mesh in two along a plane: the victim keeps the side the normal points away from, a new
/// child of it at the same pose gets the other, and both cut faces are closed with the cap material.
/// </summary>
public static class MeshCut
{
    public static GameObject[] Cut(GameObject victim, Vector3 anchorPoint, Vector3 normalDirection, Material capMaterial)
    {
        // The plane is taken into the victim's local space, where its vertices are.
        Quaternion toLocal = Quaternion.Inverse(victim.transform.rotation);
        Vector3 normal = (toLocal * normalDirection).normalized;
        Vector3 point = toLocal * (anchorPoint - victim.transform.position);

        MeshFilter filter = victim.GetComponent<MeshFilter>();
        Mesh mesh = filter.mesh;
        Vector3[] vertices = mesh.vertices;
        int subMeshes = mesh.subMeshCount;
        Side left = new Side(subMeshes + 1);
        Side right = new Side(subMeshes + 1);
        List<Vector3> cutPoints = new List<Vector3>();

        for (int sub = 0; sub < subMeshes; sub++)
        {
            int[] tris = mesh.GetTriangles(sub);
            for (int i = 0; i < tris.Length; i += 3)
            {
                Vector3[] v = { vertices[tris[i]], vertices[tris[i + 1]], vertices[tris[i + 2]] };
                bool[] onRight = new bool[3];
                int rightCount = 0;
                for (int k = 0; k < 3; k++)
                {
                    onRight[k] = Vector3.Dot(v[k] - point, normal) > 0;
                    rightCount += onRight[k] ? 1 : 0;
                }

                if (rightCount == 0 || rightCount == 3)
                {
                    (rightCount == 3 ? right : left).Add(sub, v[0], v[1], v[2]);
                    continue;
                }

                // One vertex stands alone on its side; rotate the triangle so it comes first,
                // keeping the winding.
                int lone = onRight[0] != onRight[1] && onRight[0] != onRight[2] ? 0 : onRight[1] != onRight[0] ? 1 : 2;
                Vector3 a = v[lone], b = v[(lone + 1) % 3], c = v[(lone + 2) % 3];
                Vector3 ab = Intersect(a, b, point, normal);
                Vector3 ac = Intersect(a, c, point, normal);
                Side loneSide = onRight[lone] ? right : left;
                Side pairSide = onRight[lone] ? left : right;
                loneSide.Add(sub, a, ab, ac);
                pairSide.Add(sub, ab, b, c);
                pairSide.Add(sub, ab, c, ac);
                cutPoints.Add(ab);
                cutPoints.Add(ac);
            }
        }

        // Each cut segment is closed by a triangle to the centre of all cut points, facing out of
        // its own half.
        if (cutPoints.Count > 0)
        {
            Vector3 centre = Vector3.zero;
            foreach (Vector3 p in cutPoints)
            {
                centre += p;
            }
            centre = centre / cutPoints.Count;

            for (int i = 0; i < cutPoints.Count; i += 2)
            {
                Vector3 p1 = cutPoints[i], p2 = cutPoints[i + 1];
                bool facesNormal = Vector3.Dot(Vector3.Cross(p1 - centre, p2 - centre), normal) > 0;
                left.Add(subMeshes, centre, facesNormal ? p1 : p2, facesNormal ? p2 : p1);
                right.Add(subMeshes, centre, facesNormal ? p2 : p1, facesNormal ? p1 : p2);
            }
        }

        Material[] materials = victim.GetComponent<MeshRenderer>().materials;
        Material[] withCap = new Material[materials.Length + 1];
        materials.CopyTo(withCap, 0);
        withCap[materials.Length] = capMaterial;

        filter.mesh = left.ToMesh();
        victim.GetComponent<MeshRenderer>().materials = withCap;

        // The far half is a child at the victim's pose, so it moves and is removed with the victim.
        GameObject other = new GameObject(victim.name);
        other.transform.SetParent(victim.transform, false);
        other.AddComponent<MeshFilter>().mesh = right.ToMesh();
        other.AddComponent<MeshRenderer>().materials = withCap;

        return new[] { victim, other };
    }

    static Vector3 Intersect(Vector3 from, Vector3 to, Vector3 point, Vector3 normal)
    {
        float t = Vector3.Dot(point - from, normal) / Vector3.Dot(to - from, normal);
        return Vector3.Lerp(from, to, t);
    }

    /// <summary>The vertices and per-sub-mesh triangles of one half.</summary>
    class Side
    {
        readonly List<Vector3> vertices = new List<Vector3>();
        readonly List<int>[] triangles;

        public Side(int subMeshes)
        {
            triangles = new List<int>[subMeshes];
            for (int i = 0; i < subMeshes; i++)
            {
                triangles[i] = new List<int>();
            }
        }

        public void Add(int sub, Vector3 a, Vector3 b, Vector3 c)
        {
            foreach (Vector3 v in new[] { a, b, c })
            {
                triangles[sub].Add(vertices.Count);
                vertices.Add(v);
            }
        }

        public Mesh ToMesh()
        {
            Mesh mesh = new Mesh();
            mesh.vertices = vertices.ToArray();
            mesh.subMeshCount = triangles.Length;
            for (int i = 0; i < triangles.Length; i++)
            {
                mesh.SetTriangles(triangles[i].ToArray(), i);
            }
            return mesh;
        }
    }
}
