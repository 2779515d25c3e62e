using UnityEngine;
using Xunit;

public class UtilityTests : World
{
	[Fact]
	public void FrustumTestsTakePointsAheadWithinTheirAngle()
	{
		Transform eye = Make("eye", Vector3.zero).transform;
		eye.Rotate(0, 90, 0);
		Vector3 ahead = new Vector3(10, 1, 1), wide = new Vector3(10, 0, 7), outside = new Vector3(10, 0, 11), behind = new Vector3(-10, 0, 0);
		Assert.True(DCWUtils.isPointInSimpleFrustum45(eye, ahead));
		Assert.False(DCWUtils.isPointInSimpleFrustum45(eye, wide));
		Assert.False(DCWUtils.isPointInSimpleFrustum45(eye, behind));
		Assert.True(DCWUtils.isPointInSimpleFrustum90(eye, wide));
		Assert.False(DCWUtils.isPointInSimpleFrustum90(eye, outside));
		Assert.False(DCWUtils.isPointInSimpleFrustum90(eye, behind));
	}
}
