/*
 * xUnit tests that feed the scene one input line per frame and check which InputController states
 * fired in the last frame, along with the tap position and the tilt. They cover mouse drags,
 * screen aspect, taps and double taps, touch and accelerometer, joystick axes, inactive or paused
 * input, Reset, and the lane-switch times.
 */
using UnityEngine;
using Xunit;

public class InputTests : SceneTest {
	
	/// <summary>
	/// Presses at (200, 300) and releases 5 pixels to the right one 0.25 s frame later.
	/// </summary>
	void Tap() {
		Frames( "mouse 200 300", "release 205 300" );
	}
	
	[Theory]
	[InlineData( -100.0f, 0.0f, InputController.State.Left )]
	[InlineData( 100.0f, 30.0f, InputController.State.Right )]
	[InlineData( 30.0f, 100.0f, InputController.State.Up )]
	[InlineData( 0.0f, -100.0f, InputController.State.Down )]
	public void MouseDragPastTheMinimumActivatesItsDirectionOnce( float lDX, float lDY, InputController.State lState ) {
		Vector3 lStart = Vector3.zero;
		Vector3 lSeen = Vector3.zero;
		m_Swipe.Debug_StartCallback = p => { lStart = p; return true; };
		m_Swipe.Debug_PressCallback = p => { lSeen = p; return true; };
		// A quarter of the offset (25 pixels at most) fires nothing; the data show the larger
		// component picking the direction, as (100, 30) gives Right.
		Frames( "mouse 500 500", $"mouse {500 + lDX / 4} {500 + lDY / 4}" );
		Assert.Empty( m_Example.Activated() );
		Frames( $"mouse {500 + lDX} {500 + lDY}" );
		Assert.Equal( new[] { lState }, m_Example.Activated() );
		// Dragging on to twice the offset adds nothing, so a held drag fires once.
		Frames( $"mouse {500 + 2 * lDX} {500 + 2 * lDY}" );
		Assert.Empty( m_Example.Activated() );
		// The start callback saw the press point, and the press callback saw the point that fired.
		Assert.Equal( 500.0f, lStart.x );
		Assert.Equal( (500.0f + lDX, 500.0f + lDY), (lSeen.x, lSeen.y) );
	}
	
	[Fact]
	public void TheSwipeDeltaFollowsTheScreensAspectInEitherOrientation() {
		m_Swipe.m_SwipeDelta_4_3 = 0.2f;
		Screen.width = 768;
		Screen.height = 1024;
		// 768x1024 is 4:3, so AspectControl gives 0; Start runs again after the screen and the
		// delta change.
		m_Swipe.Start();
		Frames( "mouse 500 500", "mouse 600 530" );
		Assert.Equal( new[] { InputController.State.Up }, m_Example.Activated() );
		Screen.width = 1920;
		Screen.height = 1080;
		m_Swipe.m_SwipeDelta_16_9 = 0.2f;
		m_Swipe.m_SwipeDelta_4_3 = 0.6f;
		m_Swipe.Start();
		// The release ends the held drag so that the next press starts a new one; on 1920x1080
		// AspectControl gives 1.
		Frames( "release 600 530", "mouse 500 500", "mouse 600 530" );
		Assert.Equal( new[] { InputController.State.Up }, m_Example.Activated() );
	}
	
	[Fact]
	public void PressAndReleaseIsATapAndASecondWithinToleranceADoubleTap() {
		Tap();
		Assert.Equal( new[] { InputController.State.Tap }, m_Example.Activated() );
		Assert.Equal( (200.0f, 300.0f), (m_Swipe.InputController.m_TapPosition.x, m_Swipe.InputController.m_TapPosition.y) );
		// The second release comes 0.5 s after the first and fires both states.
		Tap();
		Assert.Equal( new[] { InputController.State.Tap, InputController.State.DoubleTap }, m_Example.Activated() );
		// A tap right after a double tap counts as a single tap again.
		Tap();
		Assert.Equal( new[] { InputController.State.Tap }, m_Example.Activated() );
	}
	
	[Fact]
	public void OnAPhoneATouchSwipesAndTheAccelerometerIsDampenedIntoTheTilt() {
		Input.acceleration = new Vector3( 1.0f, 0.0f, 0.0f );
		Frames( "touch Began 100 100" );
		// The values 0.7 and then 0.91 fit a tilt that closes 70% of its gap to the acceleration
		// each frame: 0.7 + 0.7 × 0.3.
		Assert.Equal( 0.7f, m_Swipe.InputController.m_Tilt, 4 );
		Frames( "touch Moved 100 300" );
		Assert.Equal( new[] { InputController.State.Up }, m_Example.Activated() );
		Assert.Equal( 0.91f, m_Swipe.InputController.m_Tilt, 4 );
	}
	
	[Fact]
	public void WithNoSwipeJoystickAxesActivateTheirDirectionsAndTiltIsClamped() {
		Input.axes["Horizontal"] = 0.6f;
		Input.axes["Vertical"] = -0.6f;
		Input.axes["Tilt"] = 0.8f;
		Input.acceleration = new Vector3( 0.5f, 0.0f, 0.0f );
		Frames( "" );
		// At ±0.6 both axes fire in the same frame, and a Tilt of 0.8 with an acceleration of 0.5
		// is held at 1.
		Assert.Equal( new[] { InputController.State.Right, InputController.State.Down }, m_Example.Activated() );
		Assert.Equal( 1.0f, m_Swipe.InputController.m_Tilt );
		Frames( "" );
		// Holding the same axes fires nothing more.
		Assert.Empty( m_Example.Activated() );
		Input.axes["Horizontal"] = -0.6f;
		Input.axes["Vertical"] = 0.6f;
		Input.axes["Tilt"] = -0.8f;
		Input.acceleration = new Vector3( -0.5f, 0.0f, 0.0f );
		Frames( "" );
		Assert.Equal( new[] { InputController.State.Left, InputController.State.Up }, m_Example.Activated() );
		Assert.Equal( -1.0f, m_Swipe.InputController.m_Tilt );
		Input.axes["Horizontal"] = 0.4f;
		Input.axes["Vertical"] = 0.4f;
		Frames( "" );
		// At 0.4 neither axis fires.
		Assert.Empty( m_Example.Activated() );
		Input.axes["Horizontal"] = 0.6f;
		Frames( "mouse 500 500" );
		// While the mouse is held, the axes fire nothing.
		Assert.Empty( m_Example.Activated() );
	}
	
	[Fact]
	public void NothingIsReadWhileInactiveOrPausedAndResetClearsWhatWasHeld() {
		m_Swipe.SwipeActive = false;
		Tap();
		Assert.Empty( m_Example.Activated() );
		m_Swipe.SwipeActive = true;
		Time.timeScale = 0.0f;
		Tap();
		Assert.Empty( m_Example.Activated() );
		Time.timeScale = 1.0f;
		Frames( "mouse 500 500", "mouse 400 500" );
		Assert.Equal( new[] { InputController.State.Left }, m_Example.Activated() );
		m_Swipe.Reset();
		Assert.Empty( m_Example.Activated() );
		// A Reset between press and release leaves the release with no tap.
		Frames( "mouse 200 300" );
		m_Swipe.Reset();
		Frames( "release 200 300" );
		Assert.Empty( m_Example.Activated() );
	}
	
	[Fact]
	public void LaneSwitchTimesFollowTheVelocityCurveBetweenMinAndMax() {
		ControlSettings lSettings = new ControlSettings();
		lSettings.m_SwitchLaneVelocityCurve = new AnimationCurve( new Keyframe( 0.0f, 0.0f ), new Keyframe( 0.5f, 1.0f ), new Keyframe( 1.0f, 1.0f ) );
		// The curve is 0.5 at 0.25 and 1 at 0.75; the asserted times fit a ground time that falls
		// from 0.3 at curve 0 to 0.2 at curve 1.
		Assert.Equal( 0.25f, lSettings.SwitchLaneSpeedGround( 0.25f ), 4 );
		Assert.Equal( 0.2f, lSettings.SwitchLaneSpeedGround( 0.75f ), 4 );
		Assert.Equal( 0.2f, lSettings.SwitchLaneSpeedAir( 0.0f ), 4 );
	}
}
