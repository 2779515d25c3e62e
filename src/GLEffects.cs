/*
 * Draws a full-screen textured quad after the camera renders as a random flicker. Each frame it
 * draws with chance about intensity, using a random horizontal texture offset and alpha set to
 * intensity. A volume value rises by volumeSlew on drawn frames and falls on skipped ones, held
 * between zero and intensity.
 */
using UnityEngine;
 
public class GLEffects : MonoBehaviour {
	public bool on;
	public float intensity;
	public Material mat;
	public AudioClip staticSound;
	private Vector2 offset;
    private float lowerLimit;
    private float texCoordWidth;
    private float volume;
    private float scanLine;
    private float range = 0.4f;
    private float volumeSlew = 0.1f;
	
	void Start(){
		Debug.Log("OnStart");
	
		// The aspect ratio becomes the right-hand texture coordinate so the texture tiles without
		// stretching; for example, 1920x1080 gives about 1.78.
		texCoordWidth = (float)Screen.width / Screen.height;
		volume = 0.0f;		
	}
	
	void OnPostRender(){
		
		// Disable effect.
		if(!on){
			return;
		}
		if (!mat){
			Debug.LogError("Please Assign a material on the inspector");
			return;
		}
		 
		if (Random.Range(0.0f, 1.0f) > intensity) {

            volume -= volumeSlew;

            if (volume < 0)
            {
                volume = 0;
            }

			return;
		}
		
		if (intensity > 1.0f){
			intensity = 1.0f;
        }

        volume += volumeSlew;

        if (volume > intensity)
        {
            volume = intensity;
        }
		
		GL.PushMatrix();	
		offset.x = Random.Range(0.0f, 1.0f);
		offset.y = scanLine;
		
		mat.SetTextureOffset("_Texture0", offset);
		mat.SetPass(0);
			
		// Ortho space spans 0 to 1, so these vertices cover the whole viewport.
		GL.LoadOrtho();
		GL.Begin(GL.QUADS);
        lowerLimit = intensity - range;

        if (lowerLimit < 0)
            lowerLimit = 0;
            
        GL.Color(new Color(1.0f, 1.0f, 1.0f, intensity));
		GL.TexCoord2(0.0f, 0.0f);
		GL.Vertex3(0.0f, 0.0f, 0.0f);
		
		GL.TexCoord2(0.0f, 1.0f);
		GL.Vertex3(0.0f, 1.0f, 0.0f);
	
		GL.TexCoord2(texCoordWidth, 1.0f); 
		GL.Vertex3(1.0f, 1.0f, 0.0f);

		GL.TexCoord2(texCoordWidth, 0.0f);
		GL.Vertex3(1.0f, 0.0f, 0.0f);
		
		GL.End();
		GL.PopMatrix();
	}
}
