/*
 * Checks the DCWUtils helpers: the view-cone tests, the nearest mesh vertex in world space,
 * placing a point on the surface below, and looking up renderer bounds by tag.
 */
using UnityEngine;
using Xunit;

public class UtilityTests : World
{
	[Fact]
	public void FrustumTestsTakePointsAheadWithinTheirAngle()
	{
		Transform eye = Make("eye", Vector3.zero).transform;
		// A 90-degree yaw points the eye along +X.
		eye.Rotate(0, 90, 0);
		// Seen from +X, ahead lies about 8 degrees off the axis, wide about 35 degrees (7 over
		// 10), outside about 48 degrees (11 over 10), and behind lies opposite the view.
		Vector3 ahead = new Vector3(10, 1, 1), wide = new Vector3(10, 0, 7), outside = new Vector3(10, 0, 11), behind = new Vector3(-10, 0, 0);
		Assert.True(DCWUtils.isPointInSimpleFrustum45(eye, ahead));
		Assert.False(DCWUtils.isPointInSimpleFrustum45(eye, wide));
		Assert.False(DCWUtils.isPointInSimpleFrustum45(eye, behind));
		Assert.True(DCWUtils.isPointInSimpleFrustum90(eye, wide));
		Assert.False(DCWUtils.isPointInSimpleFrustum90(eye, outside));
		Assert.False(DCWUtils.isPointInSimpleFrustum90(eye, behind));
	}

	[Fact]
	public void NearestVertexIsReturnedInWorldSpace()
	{
		GameObject quad = Make("Quad", new Vector3(10, 0, 0));
		quad.AddComponent<MeshFilter>().mesh.vertices = new[] { new Vector3(-1, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 2, 0) };
		// The nearest local vertex is (1, 0, 0), which plus the quad's position (10, 0, 0) gives
		// (11, 0, 0).
		Near(new Vector3(11, 0, 0), DCWUtils.NearestVertexTo(quad.transform, new Vector3(12, 0.5f, 0)));
	}

	[Fact]
	public void PlaceObjectPutsThePointOnTheSurfaceBelowOrKeepsItOnAMiss()
	{
		Make("Ground").AddComponent<Collider>().bounds = new Bounds(new Vector3(0, -0.5f, 0), new Vector3(10, 1, 10));
		Vector3 placed;
		// The ray from (2, 5, 3) hits the ground's top at y=0.
		Assert.True(DCWUtils.PlaceObject(null, new Vector3(2, 5, 3), out placed));
		Near(new Vector3(2, 0, 3), placed);
		// x=20 is outside the ground, so the method returns false and the point is unchanged.
		Assert.False(DCWUtils.PlaceObject(null, new Vector3(20, 5, 3), out placed));
		Near(new Vector3(20, 5, 3), placed);
	}

	[Fact]
	public void RendererBoundsOfATaggedObjectOrZeroWhenNone()
	{
		// With no object tagged Terrain, the result is a zero bounds at the origin.
		Assert.Equal(new Bounds(Vector3.zero, Vector3.zero), DCWUtils.GetRendererBoundsOfObjectByTag("Terrain"));
		Bounds ground = new Bounds(new Vector3(1, 2, 3), new Vector3(4, 4, 4));
		Make("Ground", Vector3.zero, "Terrain").AddComponent<Renderer>().bounds = ground;
		Assert.Equal(ground, DCWUtils.GetRendererBoundsOfObjectByTag("Terrain"));
	}
}
