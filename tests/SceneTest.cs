using System.Collections.Generic;
using UnityEngine;
using Xunit;

// the engine stand-in is static state: one test at a time
[assembly: CollectionBehavior( DisableTestParallelization = true )]

// a runner that counts the base's hooks and opens what the inspector or the game would set
public class SpyRunner : EndlessRunner {
	public int m_Jumps, m_Ducks, m_Taps, m_DoubleTaps;
	/// <summary>
	/// false refuses the hook's input, which is then offered again the next frame
	/// </summary>
	public bool m_Accept = true;
	public List<Collider> m_Entered = new List<Collider>();
	public List<Collider> m_Exited = new List<Collider>();
	
	public bool KnockerActive {
		set { m_KnockerActive = value; }
	}
	
	public bool DebugTopSpeed {
		set { m_DebugTopSpeed = value; }
	}
	
	protected override bool ControlsJump() { m_Jumps++; return m_Accept; }
	protected override bool ControlsDuck() { m_Ducks++; return m_Accept; }
	protected override bool ControlsTap() { m_Taps++; return m_Accept; }
	protected override bool ControlsDoubleTap() { m_DoubleTaps++; return m_Accept; }
	public override void OnTriggerEnterInternal( Collider lCollider ) { m_Entered.Add( lCollider ); }
	public override void OnTriggerExitInternal( Collider lCollider ) { m_Exited.Add( lCollider ); }
}

// a fresh device, then the example's scene; the level has run a while, so a first tap is not a double tap
public abstract class SceneTest {
	protected Example m_Example;
	protected SpyRunner m_Runner = new SpyRunner();
	protected SwipeInterpreter m_Swipe;
	
	protected SceneTest() {
		// xUnit builds a new instance per test; the static engine state is reset here, before the
		// scene is built
		Time.timeScale = 1.0f;
		Time.timeSinceLevelLoad = 5.0f;
		Application.isMobilePlatform = false;
		Input.acceleration = Vector3.zero;
		// only button 0; the pointer position carries over
		Input.mouseButtons[0] = false;
		Input.axes.Clear();
		Physics.hits = new RaycastHit[0];
		// this also sets the screen back to 1920x1080 and the frame to 0.25 s
		m_Example = new Example( m_Runner );
		m_Swipe = m_Example.m_SwipeInterpreter;
	}
	
	protected void Frames( params string[] lLines ) {
		foreach ( string lLine in lLines ) {
			m_Example.Frame( lLine );
		}
	}
}
