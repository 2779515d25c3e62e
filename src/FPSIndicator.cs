/*
 * Averages per-frame rates over windows of about one second and shows the last window's
 * whole-number average in a box near the bottom-left of the screen.
 */
using UnityEngine;

public class FPSIndicator : MonoBehaviour
{
    public string fpsString = "FPS:";
    public float fps;
    public int frameCounter;
    private float updateInterval = 1.0f;

    private float timeleft;
    private float accum;



    void Start()
    {
        timeleft = updateInterval;
    }


    void OnGUI()
    {
        Rect labelRect = new Rect(10, Screen.height - 50, 100, 50);
        GUILayout.BeginArea(labelRect);
        GUILayout.Box(fpsString);
        GUILayout.EndArea();
    }

    void Update()
    {

        timeleft -= Time.deltaTime;
        // Each frame adds its own rate, so a 0.02-second frame at time scale 1 adds 50, and fps is
        // the mean of these.
        accum += Time.timeScale / Time.deltaTime;
        ++frameCounter;
        
        fps = accum / frameCounter;
        
        if (timeleft <= 0.0)
        {
            fpsString = "FPS: " + ((int)fps).ToString();

            timeleft = updateInterval;
            accum = 0.0f;
            frameCounter = 0;
        }
    }
    
    
        
}
