/*
 * Checks the visual effects over simulated frames: the GL static overlay's texture offset, the
 * colours and visibility of a static-texture mesh, the swing of a wobbling camera's projection,
 * and the FPS text.
 */
using UnityEngine;
using Xunit;

public class EffectTests : World
{
	[Fact]
	public void StaticOverlaySetsANewOffsetOnEachDrawnFrameOnly()
	{
		GameObject camera = Make("Camera");
		camera.AddComponent<Camera>();
		GLEffects effects = camera.AddComponent<GLEffects>();
		effects.mat = new Material();
		effects.intensity = 1;
		// This first frame runs with the effect still off.
		Engine.Frame(0.1f);
		effects.on = true;
		effects.intensity = 0;
		// With intensity 0 the offset stays at 0 even though the effect is on.
		Engine.Frame(0.1f);
		Assert.Equal(0f, effects.mat.GetTextureOffset("_Texture0").x);
		effects.intensity = 1;
		Engine.Frame(0.1f);
		float first = effects.mat.GetTextureOffset("_Texture0").x;
		Engine.Frame(0.1f);
		Assert.NotEqual(0f, first);
		// Each drawn frame at intensity 1 sets a new, non-zero offset.
		Assert.NotEqual(first, effects.mat.GetTextureOffset("_Texture0").x);
	}

	[Fact]
	public void StaticTextureColoursItsVerticesAndShowsWithIntensity()
	{
		GameObject quad = Make("Quad");
		Mesh mesh = quad.AddComponent<MeshFilter>().mesh;
		mesh.vertices = new Vector3[4];
		quad.AddComponent<Renderer>();
		StaticTexture effect = quad.AddComponent<StaticTexture>();
		effect.on = true;
		effect.intensity = 0;
		Engine.Frame(0.1f);
		// All four vertices are coloured white with alpha 0.9, and intensity 0 keeps the renderer
		// hidden.
		Assert.Equal(new[] { new Color(1, 1, 1, 0.9f), new Color(1, 1, 1, 0.9f), new Color(1, 1, 1, 0.9f), new Color(1, 1, 1, 0.9f) }, mesh.colors);
		Assert.False(quad.renderer.enabled);
		effect.intensity = 1;
		Engine.Frame(0.1f);
		Assert.True(quad.renderer.enabled);
	}

	[Fact]
	public void CameraWobbleSwingsWithinStrengthOfTheSavedProjection()
	{
		Camera camera = Make("Camera").AddComponent<Camera>();
		// This is the saved projection value that the wobble is measured against.
		camera.projectionMatrix.m01 = 0.5f;
		camera.gameObject.AddComponent<WobbleCamera>().on = true;
		float low = 1, high = 0;
		for (int i = 0; i < 40; i++)
		{
			Engine.Frame(0.1f);
			// low starts at 1 and high at 0, so the clamps keep the smallest and largest m01 seen
			// in 40 frames, which is 4 seconds.
			low = Mathf.Clamp(low, 0, camera.projectionMatrix.m01);
			high = Mathf.Clamp(high, camera.projectionMatrix.m01, 1);
		}
		// The wobble must move both below and above 0.5 while staying within 0.01 of it.
		Assert.InRange(low, 0.49f, 0.499f);
		Assert.InRange(high, 0.501f, 0.51f);
	}

	[Fact]
	public void FpsIndicatorShowsTheRateAfterOneSecond()
	{
		FPSIndicator indicator = Make("Camera").AddComponent<FPSIndicator>();
		// Sixteen frames of 0.0625 seconds add up to exactly 1 second, giving a rate of 16.
		for (int i = 0; i < 16; i++)
		{
			Engine.Frame(0.0625f);
		}
		Assert.Equal("FPS: 16", indicator.fpsString);
	}
}
