/*
 * Static geometry helpers: rough view-cone tests in a transform's local space, nearest mesh vertex
 * lookup, downward ray placement and renderer bounds of a tagged object.
 */
using UnityEngine;
using EasyRoads3D;

public class DCWUtils : MonoBehaviour {


	/// <summary>
	/// Inside when local |x| and |y| are each at most half of z, about 26.6 degrees either side of
	/// forward; points behind the transform fail.
	/// </summary>
	public static bool isPointInSimpleFrustum45(Transform xform, Vector3 point)
	{
		Vector3 localPoint = xform.InverseTransformPoint(point);
		if (Mathf.Abs(localPoint.x) > localPoint.z / 2)
		{
			return false;
		}
		if (Mathf.Abs(localPoint.y) > localPoint.z / 2)
		{
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Same test with |x| and |y| at most z, which is 45 degrees either side.
	/// </summary>
	public static bool isPointInSimpleFrustum90(Transform xform, Vector3 point)
	{
		Vector3 localPoint = xform.InverseTransformPoint(point);
		if (Mathf.Abs(localPoint.x) > localPoint.z)
		{
			return false;
		}
		if (Mathf.Abs(localPoint.y) > localPoint.z)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Compares in local space so mesh vertices need no conversion; returns the closest vertex in
	/// world space, or the transform's position for a mesh with no vertices.
	/// </summary>
	public static Vector3 NearestVertexTo(Transform xform, Vector3 point) {
		point = xform.InverseTransformPoint(point);
		Mesh mesh = xform.gameObject.GetComponent<MeshFilter>().mesh;
					
		float minDistanceSqr = Mathf.Infinity;
		Vector3 nearestVertex = Vector3.zero;
		foreach (Vector3 vertex in mesh.vertices) {
			Vector3 diff = point - vertex;
			float distSqr = diff.sqrMagnitude;
			if ( distSqr < minDistanceSqr) {
				minDistanceSqr = distSqr;
				nearestVertex = vertex;
			}
		}
		return xform.TransformPoint(nearestVertex);
	}

   	/// <summary>
   	/// Casts down from height 10000 at pt's x and z; on a hit outPt is the hit point and true is
   	/// returned, otherwise outPt stays pt and false is returned.
   	/// </summary>
   	public static bool PlaceObject(GameObject dest, Vector3 pt, out Vector3 outPt)
   	{
		outPt = pt;
		pt.y = 10000;
		RaycastHit hit;
		if (Physics.Raycast(pt, -Vector3.up, out hit))
		{
			outPt = hit.point;
			return true;
		}
		return false;
   	}
   	
    /// <summary>
    /// Uses the first object found with the tag; without one the result is a zero-sized box at the
    /// origin.
    /// </summary>
    public static Bounds GetRendererBoundsOfObjectByTag(string tagName)
    {
		Bounds bounds = new Bounds(Vector3.zero, Vector3.zero);
		Debug.Log ("Finding bounds of : " + tagName);
		GameObject go = GameObject.FindGameObjectWithTag (tagName);
		if (go != null) {
			Debug.Log ("Bounds = " + go.renderer.bounds);
			bounds = go.renderer.bounds;
			Debug.Log ("min = " + bounds.min);
			Debug.Log ("max = " + bounds.max);
		} else {
			Debug.Log("Could not find object with tag " + tagName);
		}
			
		return bounds;
    }
}
