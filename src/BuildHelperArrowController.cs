/*
 * Draws a textured strip from one point to another with a texture that scrolls along it. Init
 * builds a unit quad once and then calls UpdateArrow. UpdateArrow can be called again whenever the
 * endpoints move, and Update shifts the texture every frame.
 */
using UnityEngine;

public class BuildHelperArrowController : MonoBehaviour
{
    #region Monobehaviour

    #endregion

    #region Commands

    public void Init(Vector3 startPoint, Vector3 endPoint)
    {
        CreatePlane();

        UpdateArrow(startPoint, endPoint);
    }

    public void UpdateArrow(Vector3 startPoint, Vector3 endPoint)
    {
        // The quad spans Z from 0 to 1, so the distance becomes the Z scale. For points 3 units
        // apart, the strip is 3 units long and the texture repeats 3 times, one repeat per world
        // unit.
        float scaleZ = Vector3.Distance(startPoint, endPoint);

        transform.localScale = new Vector3(1, 1, scaleZ);
        renderer.material.mainTextureScale = new Vector2(1, scaleZ);

        transform.position = startPoint;

        // Aiming local Z at the end point lays the strip from start to end. The back vector is
        // only the up hint that fixes roll about that axis.
        transform.LookAt(endPoint, Vector3.back);
    }

    private void Update()
    {
        renderer.material.mainTextureOffset = new Vector2(0, -Time.timeSinceLevelLoad % 1);
    }

    private void CreatePlane()
    {
        float width = 1f;

        float height = 1f;

        MeshFilter filter = GetComponent<MeshFilter>();

        Mesh m = new Mesh();

        filter.mesh = m;

        Vector3[] vertices = new Vector3[4];

        // The origin sits on one short edge, which is why placing the transform at the start point
        // anchors the strip there.
        vertices[0] = new Vector3(-width * 0.5f, 0, 0);

        vertices[1] = new Vector3(width * 0.5f, 0, 0);

        vertices[2] = new Vector3(-width * 0.5f, 0, height);

        vertices[3] = new Vector3(width * 0.5f, 0, height);

        m.vertices = vertices;

        int[] tri = new int[6];

        tri[0] = 0;

        tri[1] = 2;

        tri[2] = 1;

        tri[3] = 2;

        tri[4] = 3;

        tri[5] = 1;

        m.triangles = tri;

        Vector3[] normals = new Vector3[4];

        normals[0] = -Vector3.forward;

        normals[1] = -Vector3.forward;

        normals[2] = -Vector3.forward;

        normals[3] = -Vector3.forward;

        m.normals = normals;

        Vector2[] uv = new Vector2[4];

        uv[0] = new Vector2(0, 0);

        uv[1] = new Vector2(1, 0);

        uv[2] = new Vector2(0, 1);

        uv[3] = new Vector2(1, 1);

        m.uv = uv;
    }

    #endregion
}
