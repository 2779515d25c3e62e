/*
 * Drives DCWController in a loaded Level1 on the 800x480 screen, using one touch per 0.1-second
 * frame. The tests show four touch areas: a left-side joystick, a right-side look drag, an action
 * button at (580, 60), and a top strip where touches are ignored. Results are read from the
 * player's transform, the main camera's pitch, the joystick background texture and the log.
 */
using UnityEngine;
using Xunit;

public class ControllerTests : World
{
	/// <summary>
	/// Every test starts with Level1 built and its first frame already run.
	/// </summary>
	public ControllerTests() => LoadLevel();

	[Fact]
	public void JoystickDragMovesThePlayerInItsYawedSpaceWithTheStickHeldAtMaxDistance()
	{
		// After a 90-degree yaw the player's forward direction is +X, so a 200-pixel upward drag
		// moves it from (0, 1, 0) to (1, 1, 0) in one frame.
		player.transform.Rotate(0, 90, 0, Space.World);
		Touch(0, TouchPhase.Began, 100, 100);
		Assert.True(controller.vjsBackgroundGUITexture.enabled);
		Touch(0, TouchPhase.Moved, 100, 300);
		Near(new Vector3(1, 1, 0), player.transform.position);
		Touch(0, TouchPhase.Ended, 100, 300);
		Assert.False(controller.vjsBackgroundGUITexture.enabled);
	}

	[Fact]
	public void JoystickIgnoresTheTopQuarterHidesWhilePausedAndLetsGoOfAFingerLiftedThen()
	{
		// y=400 lies above 360, which is three quarters of 480, so the joystick does not appear.
		Touch(0, TouchPhase.Began, 100, 400);
		Assert.False(controller.vjsBackgroundGUITexture.enabled);
		Touch(1, TouchPhase.Began, 100, 100);
		Time.timeScale = 0;
		Touch(1, TouchPhase.Stationary, 100, 100);
		Assert.False(controller.vjsBackgroundGUITexture.enabled);
		Time.timeScale = 1;
		controller.gameManager.currentMode = GameManager.GameMode.Paused;
		Touch(1, TouchPhase.Moved, 100, 300);
		Assert.False(controller.vjsBackgroundGUITexture.enabled);
		// Because the game was paused during the drag, the player has not moved from its start at
		// (0, 1, 0).
		Near(new Vector3(0, 1, 0), player.transform.position);
		Touch(1, TouchPhase.Ended, 100, 300);
		controller.gameManager.currentMode = GameManager.GameMode.Running;
		Touch(1, TouchPhase.Began, 600, 300);
		// A horizontal delta of 2.5 gives 30 degrees of yaw once the mode is back to Running.
		Touch(1, TouchPhase.Moved, 600, 300, 2.5f, 0);
		Assert.Equal(30f, player.transform.rotation.eulerAngles.y, 3);
	}

	[Fact]
	public void LookDragYawsThePlayerAndPitchStopsAtTheMaxLimit()
	{
		Touch(1, TouchPhase.Began, 600, 300);
		// A delta of -5 in y pitches the camera to 10 degrees.
		Touch(1, TouchPhase.Moved, 600, 300, 2.5f, -5);
		Assert.Equal(30f, player.transform.rotation.eulerAngles.y, 3);
		Assert.Equal(10f, Camera.main.transform.localEulerAngles.x, 3);
		for (int i = 0; i < 4; i++)
		{
			Touch(1, TouchPhase.Moved, 600, 300, 0, -5);
		}
		// Four more drags would reach 10 + 4 × 10 = 50 degrees, but the pitch stops at max=40, as
		// set in BuildLevel.
		Assert.Equal(40f, Camera.main.transform.localEulerAngles.x, 3);
	}

	[Fact]
	public void ActionButtonHoldsTheCentredThrowableAndLiftingThrowsIt()
	{
		GameObject ball = Make("Ball", new Vector3(3, 1.5f, 5), "Throwable");
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<Renderer>();
		// The ball at x=3 is off the centre of the view, so this tap picks nothing up.
		Touch(1, TouchPhase.Began, 580, 60);
		Touch(1, TouchPhase.Ended, 580, 60);
		Assert.Contains("No object picked up", Log);
		ball.transform.position = new Vector3(0, 1.5f, 5);
		Touch(1, TouchPhase.Began, 580, 60);
		Assert.True(ball.rigidbody.isKinematic);
		// The held ball is made kinematic and moved to (0, 2.5, 2).
		Near(new Vector3(0, 2.5f, 2), ball.transform.position);
		Touch(1, TouchPhase.Ended, 580, 60);
		Assert.False(ball.rigidbody.isKinematic);
		Assert.True(ball.rigidbody.velocity.z > 0);
	}

	[Fact]
	public void FallingBelowTheTerrainsBottomPutsThePlayerBackOnTheGround()
	{
		// At y=-1.2 the player is 0.2 below the terrain's bottom at -1, yet this position is kept.
		player.transform.position = new Vector3(3, -1.2f, 4);
		Engine.Frame(0.1f);
		Near(new Vector3(3, -1.2f, 4), player.transform.position);
		player.transform.position = new Vector3(3, -5, 4);
		Engine.Frame(0.1f);
		// At y=-5 the player is put back at (3, 1, 5).
		Near(new Vector3(3, 1, 5), player.transform.position);
	}
}
