/*
 * Flickering static effect: Start colours every vertex white at 0.9 alpha, and while on, each
 * frame either shows the renderer with a random horizontal texture offset or hides it.
 */
using UnityEngine;

public class StaticTexture : MonoBehaviour
{

    private Vector2 offset;
    public float intensity = 0.5f;
    public bool on;


    void Start()
    {
        Mesh mesh = GetComponent<MeshFilter>().mesh;
        Vector3[] vertices = mesh.vertices;

        Color[] colors = new Color[vertices.Length];
        for (int i = 0; i < vertices.Length; i++)
        {
            colors[i] = new Color(1.0f, 1.0f, 1.0f, .9f);
        }

        mesh.colors = colors;
    }

    void Update()
    {
        if (on)
        {
            // intensity is the chance per frame of showing, e.g. 0.5 shows about half the frames
            // and 0 hides every frame; turning on off leaves the renderer in its last state.
            if (UnityEngine.Random.Range(0.0f, 1.0f) < intensity)
            {
                offset.x = UnityEngine.Random.Range(0.0f, 1.0f);
                offset.y = 0.0f;
                renderer.material.SetTextureOffset("_MainTex", offset);

                renderer.enabled = true;
            }
            else
            {
                renderer.enabled = false;
            }        
        }
    }
}
