/*
 * Wobbles this camera by adding sine terms to two off-diagonal projection entries while on, and
 * restores the projection captured in Awake while off.
 */
using UnityEngine;

public class WobbleCamera : MonoBehaviour
{
       private Matrix4x4 originalProjection;
       public float strength = 0.01f;
       public float xSpeed = 1.2f;
       public float ySpeed = 1.5f;
       public bool on;

       void Update()
       {
               if (on)
               {
                       // Starts each frame from the captured matrix so offsets never build up; m01
                       // and m10 swing by plus or minus strength at xSpeed and ySpeed radians per
                       // second.
                       Matrix4x4 newProj = originalProjection;
                       newProj.m01 += Mathf.Sin(Time.time * xSpeed) * strength;
                       newProj.m10 += Mathf.Sin(Time.time * ySpeed) * strength;
                       camera.projectionMatrix = newProj;
               }
               else
               {
                       camera.projectionMatrix = originalProjection;
               }
       }

       public void Awake()
       {
               // Captured in Awake, before any Update changes the projection.
               originalProjection = camera.projectionMatrix;
       }
}
