/*
 * Holds one flag per State for this frame and the previous one. Update moves current flags into
 * last and clears them, SetState raises a flag, and WasActivated reports only a rising edge.
 */
using UnityEngine;


public class InputController {
	
	public enum State
	{
		Left,
		Right,
		Up,
		Down,
		Tap,
		DoubleTap,
		_Count,
	}
	
	
	public Vector3 m_TapPosition = Vector3.zero ;
	public float m_Tilt = 0.0f ;
	
	
	protected bool[] states = new bool[(int)State._Count];
	protected bool[] statesLast = new bool[(int)State._Count];

	public InputController() {
		
	}
	
	public void Update() {
		for(int i=0; i < states.Length; i++) {
			statesLast[i] = states[i];
			states[i] = false;
		}
	}
	
	/// <summary>
	/// A state set in two consecutive frames returns true only in the first.
	/// </summary>
	public bool WasActivated(State state) {
		int s = (int)state;
		return states[s] && !statesLast[s];
	}
	
	public void SetState(State state, bool active) {
		if ( ( int )state < (int)State._Count ) {
			states[(int)state] = active;
		}
	}
	
	public void Reset() {
		for(int i=0; i < states.Length; i++) {
			statesLast[i] = false;
			states[i] = false;
		}
		
		
	}

}
