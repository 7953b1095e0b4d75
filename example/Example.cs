// Stands in for the Unity engine's scene and frame loop: builds the scene as Unity would, then runs one frame
// for each line of standard input, with that line's input, and prints what the frame did.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class Example {
	
	public SwipeInterpreter m_SwipeInterpreter = new SwipeInterpreter();
	public EndlessRunner m_Runner;
	
	// the components, the inspector's settings, every Awake, then every Start
	public Example( EndlessRunner lRunner ) {
		// float.Parse and the printed numbers then use '.' whatever the machine's locale
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Screen.width = 1920;
		Screen.height = 1080;
		// every frame is a quarter second; Frame adds it to the level time at its end
		Time.deltaTime = 0.25f;
		
		m_Runner = lRunner;
		ControlSettings lSettings = new ControlSettings();
		lSettings.m_SwitchLaneVelocityCurve = new AnimationCurve( new Keyframe( 0.0f, 0.0f ), new Keyframe( 1.0f, 1.0f ) );
		// the field is non-public on the base, so it is set by reflection; Start takes its first
		// entry, so it must be filled before Start
		typeof( FFEndlessRunnerBase<EndlessRunner> ).GetField( "m_ControlSettings", BindingFlags.NonPublic | BindingFlags.Instance ).SetValue( m_Runner, new[] { lSettings } );
		
		// not kept: its Awake only registers it as AspectControl.Instance
		AspectControl lAspectControl = new AspectControl();
		lAspectControl.Awake();
		m_SwipeInterpreter.Awake();
		m_Runner.Awake();
		m_SwipeInterpreter.Start();
		m_Runner.Start();
	}
	
	public InputController.State[] Activated() {
		// states come out in enum order, not in the order they happened
		return Enumerable.Range( 0, (int)InputController.State._Count ).Select( i => (InputController.State)i ).Where( m_SwipeInterpreter.InputController.WasActivated ).ToArray();
	}
	
	// one frame: this line's input, the scripts' Update, then the time moves on
	public string Frame( string lLine ) {
		string[] lWords = lLine.Split( ' ', StringSplitOptions.RemoveEmptyEntries );
		// a touch lasts one line; the mouse button and position hold until the next mouse or
		// release line
		Input.touches = new Touch[0];
		switch ( lWords.Length > 0 ? lWords[0] : "" ) {
			case "":
				break;
			case "mouse":
			case "release":
				Input.mouseButtons[0] = lWords[0] == "mouse";
				Input.mousePosition = new Vector3( float.Parse( lWords[1] ), float.Parse( lWords[2] ), 0.0f );
				break;
			case "touch":
				Application.isMobilePlatform = true;
				Input.touches = new[] { new Touch { phase = Enum.Parse<TouchPhase>( lWords[1] ), position = new Vector2( float.Parse( lWords[2] ), float.Parse( lWords[3] ) ) } };
				break;
			case "axis":
				Input.axes[lWords[1]] = float.Parse( lWords[2] );
				break;
			case "accel":
				Input.acceleration = new Vector3( float.Parse( lWords[1] ), 0.0f, 0.0f );
				break;
			default:
				Console.Error.WriteLine( "unknown input: " + lWords[0] );
				break;
		}
		
		// interpreter first, so the runner acts on a swipe in the frame it is read
		m_SwipeInterpreter.Update();
		m_Runner.Update();
		
		// printed before the time advances: t is when this frame began
		string lPrinted = string.Format( "t={0:0.00} [{1}] tilt={2:0.00} lane={3:0.00} x={4:0.00} v={5:0.00} d={6:0.00}", Time.timeSinceLevelLoad, string.Join( " ", Activated() ),
			m_SwipeInterpreter.InputController.m_Tilt, m_Runner.CurrentLane, m_Runner.InterpolatedLanePosition.x, m_Runner.CurrentVelocity, m_Runner.Distance );
		Time.timeSinceLevelLoad += Time.deltaTime;
		return lPrinted;
	}
	
	static void Main() {
		Example lExample = new Example( new EndlessRunner() );
		string lLine;
		while ( ( lLine = Console.ReadLine() ) != null ) {
			Console.WriteLine( lExample.Frame( lLine ) );
		}
	}
}
