/*
 * Draws one texture on a quad mesh centered on the object's origin. BuildQuad creates the mesh,
 * filter, renderer and material on its first call and reuses them afterwards, so later calls only
 * swap the texture and rebuild the vertices. OnVisibilityChanged toggles the renderer once it
 * exists.
 */
using UnityEngine;

[System.Serializable]
public class JDynamicSprite : JObject
{
    private Mesh mesh;
    private MeshRenderer renderer;
    private MeshFilter filter;
    private Material material;
    
    public JDynamicSprite()
    {}

    public override void OnVisibilityChanged(bool visible)
    {
        // The renderer exists only after the first BuildQuad, so visibility changes before then
        // are ignored.
        if (renderer != null)
            renderer.enabled = visible;
    }

    public virtual void BuildQuad(Texture next_texture, Vector2 cameraArea)
    {
        if (mesh == null) {
            Mesh new_mesh = new Mesh();
            MeshFilter temp0 = this.gameObject.AddComponent<MeshFilter>();
            MeshRenderer temp1 = this.gameObject.AddComponent<MeshRenderer>();
                
            temp0.mesh = new_mesh;
            temp1.enabled = IsActiveAndVisible();
                
            mesh = new_mesh;
            renderer = temp1;
            filter = temp0;
                
            material = new Material(Shader.Find("Mobile/Particles/Alpha Blended"));
            renderer.material = material;
        }
            
        material.SetTexture("_MainTex", next_texture);
            
        float x_ = - next_texture.width / 2f;
        float y_ = - next_texture.height / 2f;
        float w_ = next_texture.width;
        float h_ = next_texture.height;
            
        // Shrinks the quad to fit cameraArea but never enlarges it, and a zero or negative area
        // keeps the pixel size. Example: a 200x100 texture in a 100x100 area gives ratio min(0.5,
        // 1) = 0.5, so the quad is 100x50 starting at (-50, -25).
        float ratio = 1;
        if (cameraArea.x * cameraArea.y > 0) {
            ratio = Mathf.Min(cameraArea.x / next_texture.width, cameraArea.y / next_texture.height);
            if (ratio > 1) ratio = 1;
        }
            
        //比で調整
        x_ *= ratio;
        y_ *= ratio;
        w_ *= ratio;
        h_ *= ratio;
            
        Vector3[] vertices = new Vector3[4];
        Vector2[] uvs = new Vector2[4];
        Color[] colors = new Color[4];
        // UVs follow the vertex order, counter-clockwise from the lower-left corner, so the whole
        // texture spans the quad.
        uvs[0] = new Vector2(0.0f, 0.0f);
        uvs[1] = new Vector2(1.0f, 0.0f);
        uvs[2] = new Vector2(1.0f, 1.0f);
        uvs[3] = new Vector2(0.0f, 1.0f);
        colors[0] = new Color(1, 1, 1, 1);
        colors[1] = new Color(1, 1, 1, 1);
        colors[2] = new Color(1, 1, 1, 1);
        colors[3] = new Color(1, 1, 1, 1);
        vertices[0] = new Vector3(x_, y_, 0.0f);
        vertices[1] = new Vector3(x_ + w_, y_, 0.0f);
        vertices[2] = new Vector3(x_ + w_, y_ + h_, 0.0f);
        vertices[3] = new Vector3(x_, y_ + h_, 0.0f);
            
        mesh.vertices = vertices;
        mesh.triangles = new int[] {0, 1, 2, 0, 2, 3};
        mesh.uv = uvs;
            
        mesh.Optimize();
    }
}
