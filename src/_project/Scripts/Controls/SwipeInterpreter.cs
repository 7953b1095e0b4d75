/*
 * Singleton that turns touch, mouse and axis input into InputController flags each frame while
 * SwipeActive is set and time is running. A press records a start point. Once movement passes a
 * minimum distance, it is classed once per press as a left, right, up or down swipe. A release
 * without a swipe becomes a Tap, and a second tap within m_TapTolerance seconds also raises
 * DoubleTap. Axes are polled only when no pointer event was handled that frame.
 */
using System;
using UnityEngine;


public class SwipeInterpreter : SingletonMonoBehaviour<SwipeInterpreter> {
	protected enum SwipeState {
		Begin,
		Moving,
		End,
		Cancel
	}
	
	public delegate bool ProcessPointCallback(Vector3 position);

	public float m_TapTolerance = 1.0f;

	/// <summary>
	/// Blended by screen aspect in Start into m_Aspect. That is the largest normalised |y| a swipe
	/// may have to count as horizontal: 0.6 allows about 37 degrees from horizontal.
	/// </summary>
	public float m_SwipeDelta_4_3 = 0.6f;
	public float m_SwipeDelta_16_9 = 0.6f;
	
	public float m_DampenerValue = 0.3f;
	

	[SerializeField]
	float m_Aspect = 0.6f;

	
	bool m_IsDown;
	Vector3 m_DownAt;
	/// <summary>
	/// Replaced in Start by 4% of screen height, e.g. 43.2 pixels at 1080.
	/// </summary>
	float m_SwipeMinDist = 40f;
	
	bool m_Detected;

	private ProcessPointCallback m_Debug_StartCallback = null;
	private ProcessPointCallback m_Debug_PressCallback = null;
	
	
	InputController m_InputController;

	public InputController InputController {
		get { return m_InputController; }
	}
	
	public ProcessPointCallback Debug_StartCallback {
		get { return m_Debug_StartCallback; }
		set { m_Debug_StartCallback = value; }
	}
	
	public ProcessPointCallback Debug_PressCallback {
		get { return m_Debug_PressCallback; }
		set { m_Debug_PressCallback = value; }
	}
	
	

	float m_TapTime = 0.0f;
	
	
	
	bool m_Active = false ;
	
	
	public bool SwipeActive {
		get { return m_Active ; }
		set { m_Active = value ; }
	}
	
	public override void Awake() {
		
		base.Awake();
		m_InputController = new InputController();
	}
	
	public virtual void Start() {
		m_SwipeMinDist = Screen.height * 0.04f;
		
		m_Aspect = Mathf.Lerp( m_SwipeDelta_4_3, m_SwipeDelta_16_9, AspectControl.Instance.AspectDelta );
		
	}
	
	
	public virtual void Update() {
		
		if ( m_Active && Time.timeScale > 0.0f ) {
			
			bool detected = false;
			
			
			// Clears last frame's flags before new input is read, so each flag lives for a single
			// frame.
			m_InputController.Update();
			
			
			if( Application.isMobilePlatform ) {
				if( Input.touches.Length > 0 ) {
					// Only the first touch is considered.
					detected = ProcessSwipeFromTouch(Input.touches[0]);
				}
				
				// Smooths tilt: with a dampener of 0.3, a previous value of 0 and an acceleration
				// of 1 give 0.7. When no touch is handled, the axis pass below replaces this
				// value.
				m_InputController.m_Tilt = m_InputController.m_Tilt * m_DampenerValue + (1.0f - m_DampenerValue) * Input.acceleration.x ;
			} else {
				
				detected = ProcessSwipeFromMouse();
			}
			
			
			if( !detected ) {
				ProcessSwipeFromJoystick();
				
			}
			
		}
	}
	
	/// <summary>
	/// Stationary touches return false, which lets the axis pass run.
	/// </summary>
	protected virtual bool ProcessSwipeFromTouch(Touch touch) {
		switch (touch.phase) {
			case TouchPhase.Began:
				ProcessSwipe(SwipeState.Begin, touch.position);
				return true;
			case TouchPhase.Moved:
				ProcessSwipe(SwipeState.Moving, touch.position);
				return true;
			case TouchPhase.Ended:
				ProcessSwipe(SwipeState.End, touch.position);
				return true;
			case TouchPhase.Canceled:
				ProcessSwipe(SwipeState.Cancel, touch.position);
				return true;
			default:
				break;
		}
		return false;
	}
	
	/// <summary>
	/// Returns false only when the button is up and no press is being tracked. m_IsDown is changed
	/// by StartPoint and ProcessSwipe, not here.
	/// </summary>
	protected virtual bool ProcessSwipeFromMouse() {
		
		
		bool isDown = Input.GetMouseButton(0);
		
		if( isDown && !m_IsDown ) {
			
			ProcessSwipe(SwipeState.Begin, Input.mousePosition);
			return true;
			
		} else if( !isDown && m_IsDown ) {
			
			ProcessSwipe(SwipeState.End, Input.mousePosition);
			return true;
		} else if( isDown && m_IsDown ) { 
			
			ProcessSwipe(SwipeState.Moving, Input.mousePosition);
			return true;
		}
		
		return false;
	}
	
	
	/// <summary>
	/// Horizontal and vertical are read separately, so a diagonal past 0.5 sets two states. Setting
	/// m_Detected also stops a current press from later counting as a swipe or tap. Tilt is
	/// clamped: 0.8 on the axis plus 0.5 acceleration gives 1.
	/// </summary>
	protected virtual void ProcessSwipeFromJoystick() {
		
		if(Input.GetAxis("Horizontal") > 0.5f) {
			m_InputController.SetState(InputController.State.Right, true);
			m_Detected = true;
		} else
		if(Input.GetAxis("Horizontal") < -0.5f) {
			m_InputController.SetState(InputController.State.Left, true);
			m_Detected = true;
		}
		
		if(Input.GetAxis("Vertical") > 0.5f) {
			
			m_InputController.SetState(InputController.State.Up, true);
			m_Detected = true;
		} else
		if(Input.GetAxis("Vertical") < -0.5f) {
			
			m_InputController.SetState(InputController.State.Down, true);
			m_Detected = true;
		}
		
		m_InputController.m_Tilt = Input.GetAxis("Tilt");
		m_InputController.m_Tilt += Input.acceleration.x;
		m_InputController.m_Tilt = Mathf.Clamp( m_InputController.m_Tilt, -1.0f, 1.0f );
	}
	
	
	/// <summary>
	/// Moving without a prior Begin starts the press at that point. At End the release point gets
	/// one more swipe check before counting as a tap. Example: a first tap at 5.0 s stores 5.0. A
	/// second at 5.6 s with a tolerance of 1 sets DoubleTap and Tap and clears the stored time.
	/// </summary>
	protected virtual void ProcessSwipe(SwipeState state, Vector3 position) {
		switch (state) {
			
			case SwipeState.Begin:
				if(!m_IsDown) {
					StartPoint(position);
					
					m_Detected = false;
				}
				break;

			case SwipeState.Moving:
				if(!m_Detected) {
					if(!m_IsDown) {
						StartPoint(position);
					}
					m_Detected = ProcessPoint(position);
				}
				break;
				
				
			case SwipeState.End:
				if(m_IsDown) {
					if(!m_Detected) {
						m_Detected = ProcessPoint(position);
					}
					
					if(!m_Detected) {
						if ( Time.timeSinceLevelLoad - m_TapTime < m_TapTolerance ) {
							m_InputController.SetState(InputController.State.DoubleTap, true);
							
							m_TapTime = 0.0f;
						} else {
							m_TapTime = Time.timeSinceLevelLoad;
						}
						
						
						m_InputController.SetState(InputController.State.Tap, true);
						
						// The tap position is where the press began, not where it ended.
						InputController.m_TapPosition = m_DownAt;
						
						
						
					} else {
						if ( m_Debug_PressCallback != null ) {
							m_Debug_PressCallback(position);
						}
					}
				}
				
				m_IsDown = false;
				
				break;
				
				
			case SwipeState.Cancel:
				m_IsDown = false;
				break;
		}
	}
	
	

	
	
	private void StartPoint(Vector3 position) {
		m_IsDown = true;
		m_DownAt = position;
		
		if ( m_Debug_StartCallback != null ) {
			m_Debug_StartCallback(position);
		}
	}
	
	/// <summary>
	/// Distance and direction use only x and y. With m_Aspect 0.6, a direction of (-0.8, 0.6) is
	/// Left and (-0.6, 0.8) is Up.
	/// </summary>
	private bool ProcessPoint(Vector3 position) {
		
		float dist = Vector2.Distance(position, m_DownAt);
		
		if(dist > m_SwipeMinDist){

			Vector2 dir = position - m_DownAt;
			dir.Normalize();
			
			if(dir.x < 0.0f && (dir.y >= -m_Aspect && dir.y <= m_Aspect ) ) {
				m_InputController.SetState(InputController.State.Left, true);
			}
			else if(dir.x > 0.0f && (dir.y >= -m_Aspect && dir.y <= m_Aspect ) ) {
				m_InputController.SetState(InputController.State.Right, true);
			}
			else if(dir.y > 0.0f) {
				m_InputController.SetState(InputController.State.Up, true);
			}
			else if(dir.y < 0.0f) {
				m_InputController.SetState(InputController.State.Down, true);

			} else {
				
				return false;
			}
			
			if ( m_Debug_PressCallback != null ) {
				m_Debug_PressCallback(position);
			}
			
			return true;
		}
		
		
		return false;
	}
	
	
	/// <summary>
	/// Needs twice the minimum distance. With a 0.25 margin, both axes can fire together, e.g.
	/// (0.7, 0.7) sets Up and Right.
	/// </summary>
	private bool ProcessPointSquare(Vector3 position) {
		
		float dist = Vector2.Distance(position, m_DownAt);
		
		if(dist > m_SwipeMinDist * 2.0f){

			
			Vector2 dir = position - m_DownAt;
			dir.Normalize();
			
			float swipeMargin = 0.25f ;
			
			if ( dir.y > swipeMargin ) {
				
				m_InputController.SetState(InputController.State.Up, true);
				
			} else if ( dir.y < -swipeMargin ) {
				
				m_InputController.SetState(InputController.State.Down, true);
			}
			
			if ( dir.x < -swipeMargin ) {
				
				m_InputController.SetState(InputController.State.Left, true);
				
			} else if ( dir.x > swipeMargin ) {
				
				m_InputController.SetState(InputController.State.Right, true);
			}
			
			
			
			if ( m_Debug_PressCallback != null ) {
				m_Debug_PressCallback(position);
			}
			
			return true;
		}
		
		
		return false;
	}
	
	
	
	/// <summary>
	/// Clears flags and press tracking; SwipeActive is left as it is.
	/// </summary>
	public void Reset() {
		m_InputController.Reset();
		m_Detected = false;
		m_IsDown = false;
		m_DownAt = Vector3.zero;
		m_TapTime = 0.0f;
	}
}
