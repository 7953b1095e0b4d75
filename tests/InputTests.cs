using System.Linq;
using UnityEngine;
using Xunit;

// the engine stand-in is static state: one test at a time
[assembly: CollectionBehavior( DisableTestParallelization = true )]

public class InputTests {
	SwipeInterpreter m_Swipe;
	
	// the engine's part: a fresh device, then Awake and Start
	public InputTests() {
		Screen.width = 1920;
		Screen.height = 1080;
		Time.timeScale = 1.0f;
		Time.timeSinceLevelLoad = 5.0f;
		Time.deltaTime = 0.1f;
		Application.isMobilePlatform = false;
		Input.touches = new Touch[0];
		Input.acceleration = Vector3.zero;
		Input.mouseButtons[0] = false;
		Input.axes.Clear();
		new AspectControl().Awake();
		m_Swipe = new SwipeInterpreter();
		m_Swipe.Awake();
		m_Swipe.Start();
		m_Swipe.SwipeActive = true;
	}
	
	void Frame() {
		m_Swipe.Update();
		Time.timeSinceLevelLoad += Time.deltaTime;
	}
	
	void Mouse( bool lDown, float lX, float lY ) {
		Input.mouseButtons[0] = lDown;
		Input.mousePosition = new Vector3( lX, lY, 0.0f );
		Frame();
	}
	
	void Tap() {
		Mouse( true, 200.0f, 300.0f );
		Mouse( false, 205.0f, 300.0f );
	}
	
	InputController.State[] Activated() {
		return Enumerable.Range( 0, (int)InputController.State._Count ).Select( i => (InputController.State)i ).Where( m_Swipe.InputController.WasActivated ).ToArray();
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
		Mouse( true, 500.0f, 500.0f );
		Mouse( true, 500.0f + lDX / 4, 500.0f + lDY / 4 );
		Assert.Empty( Activated() );
		Mouse( true, 500.0f + lDX, 500.0f + lDY );
		Assert.Equal( new[] { lState }, Activated() );
		Mouse( true, 500.0f + 2 * lDX, 500.0f + 2 * lDY );
		Assert.Empty( Activated() );
		Assert.Equal( 500.0f, lStart.x );
		Assert.Equal( (500.0f + lDX, 500.0f + lDY), (lSeen.x, lSeen.y) );
	}
	
	[Fact]
	public void OnAPortrait4To3ScreenTheSwipeDeltaIsThe4To3One() {
		m_Swipe.m_SwipeDelta_4_3 = 0.2f;
		Screen.width = 768;
		Screen.height = 1024;
		m_Swipe.Start();
		Mouse( true, 500.0f, 500.0f );
		Mouse( true, 600.0f, 530.0f );
		Assert.Equal( new[] { InputController.State.Up }, Activated() );
	}
	
	[Fact]
	public void PressAndReleaseIsATapAndASecondWithinToleranceADoubleTap() {
		Tap();
		Assert.Equal( new[] { InputController.State.Tap }, Activated() );
		Assert.Equal( (200.0f, 300.0f), (m_Swipe.InputController.m_TapPosition.x, m_Swipe.InputController.m_TapPosition.y) );
		Tap();
		Assert.Equal( new[] { InputController.State.Tap, InputController.State.DoubleTap }, Activated() );
		Tap();
		Assert.Equal( new[] { InputController.State.Tap }, Activated() );
	}
	
	[Fact]
	public void OnAPhoneATouchSwipesAndTheAccelerometerIsDampenedIntoTheTilt() {
		Application.isMobilePlatform = true;
		Input.acceleration = new Vector3( 1.0f, 0.0f, 0.0f );
		Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2( 100.0f, 100.0f ) } };
		Frame();
		Assert.Equal( 0.7f, m_Swipe.InputController.m_Tilt, 4 );
		Input.touches = new[] { new Touch { phase = TouchPhase.Moved, position = new Vector2( 100.0f, 300.0f ) } };
		Frame();
		Assert.Equal( new[] { InputController.State.Up }, Activated() );
		Assert.Equal( 0.91f, m_Swipe.InputController.m_Tilt, 4 );
	}
	
	[Fact]
	public void WithNoSwipeJoystickAxesActivateTheirDirectionsAndTiltIsClamped() {
		Input.axes["Horizontal"] = 0.6f;
		Input.axes["Vertical"] = -0.6f;
		Input.axes["Tilt"] = 0.8f;
		Input.acceleration = new Vector3( 0.5f, 0.0f, 0.0f );
		Frame();
		Assert.Equal( new[] { InputController.State.Right, InputController.State.Down }, Activated() );
		Assert.Equal( 1.0f, m_Swipe.InputController.m_Tilt );
		Frame();
		Assert.Empty( Activated() );
		Input.axes["Horizontal"] = -0.6f;
		Input.axes["Vertical"] = 0.6f;
		Input.axes["Tilt"] = -0.8f;
		Input.acceleration = new Vector3( -0.5f, 0.0f, 0.0f );
		Frame();
		Assert.Equal( new[] { InputController.State.Left, InputController.State.Up }, Activated() );
		Assert.Equal( -1.0f, m_Swipe.InputController.m_Tilt );
		Input.axes["Horizontal"] = 0.4f;
		Input.axes["Vertical"] = 0.4f;
		Frame();
		Assert.Empty( Activated() );
		Input.axes["Horizontal"] = 0.6f;
		Mouse( true, 500.0f, 500.0f );
		Assert.Empty( Activated() );
	}
	
	[Fact]
	public void NothingIsReadWhileInactiveOrPausedAndResetClearsWhatWasHeld() {
		m_Swipe.SwipeActive = false;
		Tap();
		Assert.Empty( Activated() );
		m_Swipe.SwipeActive = true;
		Time.timeScale = 0.0f;
		Tap();
		Assert.Empty( Activated() );
		Time.timeScale = 1.0f;
		Tap();
		Mouse( true, 500.0f, 500.0f );
		Mouse( true, 400.0f, 500.0f );
		Assert.Equal( new[] { InputController.State.Left }, Activated() );
		m_Swipe.Reset();
		Assert.Empty( Activated() );
		Mouse( false, 400.0f, 500.0f );
		Assert.Empty( Activated() );
		Tap();
		Assert.Equal( new[] { InputController.State.Tap }, Activated() );
	}
	
	[Fact]
	public void LaneSwitchTimesFollowTheVelocityCurveBetweenMinAndMax() {
		ControlSettings lSettings = new ControlSettings();
		lSettings.m_SwitchLaneVelocityCurve = new AnimationCurve( new Keyframe( 0.0f, 0.0f ), new Keyframe( 0.5f, 1.0f ), new Keyframe( 1.0f, 1.0f ) );
		Assert.Equal( 0.3f, lSettings.SwitchLaneSpeedGround( 0.0f ), 4 );
		Assert.Equal( 0.25f, lSettings.SwitchLaneSpeedGround( 0.25f ), 4 );
		Assert.Equal( 0.2f, lSettings.SwitchLaneSpeedGround( 0.75f ), 4 );
		Assert.Equal( 0.2f, lSettings.SwitchLaneSpeedAir( 0.0f ), 4 );
		Assert.Equal( 0.125f, lSettings.SwitchLaneSpeedAir( 1.0f ), 4 );
	}
}
