/*
 * Abstract singleton base for a lane-based runner. It reads one-frame input flags from the
 * InputController owned by SwipeInterpreter and holds each request in a buffered field. It then
 * passes the requests to virtual hooks that subclasses override. It also tracks forward speed and
 * turns per-frame raycast hits into enter and exit callbacks. Start must run before
 * UpdateControllerInput, because it fetches the input controller. The two collider lists carry
 * state from one collision pass to the next, and exits are found by comparing them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The self-referencing constraint hands the concrete subclass type to SingletonMonoBehaviour.
/// </summary>
public abstract class FFEndlessRunnerBase<V> :  SingletonMonoBehaviour<V>
													where V : FFEndlessRunnerBase<V>
{
	public enum eControlState {
		Off,
		Normal,
		Invert
	}
	
	
	[SerializeField]
	protected ControlSettings[] m_ControlSettings;
	
	protected InputController m_InputController;
	
	/// <summary>
	/// -1 requests a move left, +1 a move right, 0 nothing. This class sets it from input, but only
	/// ClearControlStates sets it back to 0.
	/// </summary>
	protected int m_BufferedLaneSwitch;
	protected bool m_BufferedJumping;
	protected bool m_BufferedDucking;
	protected bool m_BufferedTap;
	protected bool m_BufferedDoubleTap;
	
	protected Vector3 m_LaneSwipeDirection;
	
	protected Vector3 m_NextLanePosition;
	protected Vector3 m_CurrentLanePosition;
	
	protected Vector3 m_InterpolatedLanePosition;
	protected Quaternion m_InterpolatedLaneOrientation;
	
	protected int m_CurrentLaneChangeDirection;
	
	
	protected float m_Distance; /* keeps track of distance */
	protected float m_OldDistance; /* keeps track of distance */
	
	
	protected ControlSettings m_CurrentControlSettings = null;
	
	protected float m_LaneOffset = 0.0f;
	
	protected bool m_OnGround = true;
	
	protected eControlState m_ControlState = eControlState.Normal;
	
	protected bool m_KnockerActive = false;
	
	protected Vector3 m_LeanAngle = Vector3.zero ;
	protected float m_LeanProgress = 0.0f ;

	protected float m_Tilt = 0.0f;
	protected float m_TiltTime = 0.0f;
	
	
	
	
	
	
	/* movement vars */
	[SerializeField]
	protected float m_Mass = 3.36f;
	[SerializeField]
	protected float m_StartVelocity = 7.0f;
	[SerializeField]
	protected float m_MinVelocity = 16.0f;
	[SerializeField]
	protected float m_MaxVelocity = 30.0f; 
	[SerializeField]
	protected float m_Acceleration = 3.0f;
	[SerializeField]
	protected float m_Deceleration = 16.0f;
	
	private float m_Gravity = 9.8f;

	/// <summary>
	/// Set in Start as gravity times mass: with the defaults, 9.8 * 3.36 = 32.928.
	/// </summary>
	protected float m_GravityScale = 0.0f;

	protected float m_TargetVelocity = 0.0f; /* where the runner is trying to hit */
	protected float m_CurrentVelocity = 0.0f; /* current forward velocity */

	protected float m_LaneSwitchingProgress = 0.0f ;
	
	protected bool m_LaneChanging = false ;


	protected bool m_GroundSwipe = true;
	/// <summary>
	/// Colliders hit in the previous collision pass; CollisionsSystem compares them with
	/// m_NewCollider to find exits.
	/// </summary>
	protected List<Collider> m_LastCollider = new List<Collider>() ;
	protected List<Collider> m_NewCollider = new List<Collider>() ;
	
	protected bool m_TrackCollision = false;

	protected bool m_DebugTopSpeed = false;
	protected bool m_DebugAdvance = false;
	
	
	
	
	
	
	
	
	// Accessors
	public float Gravity {
		get { return m_Gravity; }
	}
	
	public eControlState ControlState {
		get { return m_ControlState; }
		set { m_ControlState = value; }
	}

	public float LaneOffset {
		get { return m_LaneOffset; }
	}
	
	public float LaneWidth {
		get { return m_CurrentControlSettings.m_LaneWidth; }
	}
	
	public bool OnGround {
		get { return m_OnGround; }
	}

	public float MaxVelocity {
		get { return m_MaxVelocity; }
	}

	public float MinVelocity {
		get { return m_MinVelocity; }
	}
	
	public float StartVelocity {
		get { return m_StartVelocity; }
	}
	
	public float CurrentVelocity {
		get { return m_CurrentVelocity; }
	}
	
	public float CurrentVelocityDelta {
		// Distance to advance this frame: at 20 units/s and a 0.016 s frame that is 0.32. It is 0
		// while m_DebugAdvance is set.
		get { return (!m_DebugAdvance) ? m_CurrentVelocity * Time.deltaTime : 0.0f ; }
	}

	public float NormalisedSpeed {
		// Maps target speed into 0..1 between min and max. With 16 and 30, a target of 23 gives 1
		// - 7/14 = 0.5; a target below the minimum clamps to 0.
		get { return Mathf.Clamp01(1.0f - ((m_MaxVelocity-m_TargetVelocity)/(m_MaxVelocity-m_MinVelocity))); }
	}

	public float TargetVelocity  {
		get { return m_TargetVelocity; }
		// While m_DebugTopSpeed is set, any assigned value is ignored and the target is pinned to
		// the maximum.
		set { 
			if ( m_DebugTopSpeed ) {
				m_TargetVelocity = m_MaxVelocity;
			} else {
				m_TargetVelocity = value; 
			}
		}
	}
	
	
	public Vector3 PrimaryLanePosition {
		get { return m_NextLanePosition; }
	}
	
	public float CurrentLane {
		get { return m_CurrentLanePosition.x; }
	}
	
	
	
	
	
	public Vector3 InterpolatedLanePosition {
		get { return m_InterpolatedLanePosition; }
	}
	public Quaternion InterpolatedLaneOrientation {
		get { return m_InterpolatedLaneOrientation; }
	}
	
	
	
	
	public float Distance { 
		get { return m_Distance; }
	}
	
	
	
	
	
	
	
	
	
	
	
	
	// Init
	public virtual void Start() {
		// SwipeInterpreter creates its controller in Awake, and Unity runs Awake for scene objects
		// before any Start, so the reference is ready here.
		m_InputController = SwipeInterpreter.Instance.InputController;
		
		m_GravityScale = m_Gravity * m_Mass;
		
	}
	
	
	
	
	// update the control inputs
	protected virtual void UpdateControllerInput () {

		// When Off, no input is read and tilt is zeroed, but ControlsLaneChange still runs. Left
		// wins over Right in one call. An active knocker blocks both lane directions, and Invert
		// swaps them.
		if ( m_ControlState != eControlState.Off ) {
			
			ControlsTilt();
			
			
			if( !m_KnockerActive && m_InputController.WasActivated(InputController.State.Left) ){
				
				if ( m_ControlState == eControlState.Invert ) {
					m_BufferedLaneSwitch = 1;
					
				} else {
				
					m_BufferedLaneSwitch = -1;
				}
			}
			
			else if( !m_KnockerActive && m_InputController.WasActivated(InputController.State.Right) ){
				
				if ( m_ControlState == eControlState.Invert ) {
					
					m_BufferedLaneSwitch = -1;
				} else {
				
					m_BufferedLaneSwitch = 1;
				}
			}
			

			if( m_InputController.WasActivated(InputController.State.Up) ){
				
				m_BufferedJumping = true;
			}
			
			if( m_InputController.WasActivated(InputController.State.Down) ){
				
				m_BufferedDucking = true;
			}
			
			
			if( m_InputController.WasActivated(InputController.State.DoubleTap) ){
	
				m_BufferedDoubleTap = true;
			}
			
			if( m_InputController.WasActivated(InputController.State.Tap) ){

				m_BufferedTap = true;
			}
			
			
			// Lane change is handled before the jump, duck and tap hooks in each call.
			ControlsLaneChange();
			
			// A buffer is cleared only when its hook returns true, so a refused action is retried
			// on later calls. The base hooks return true, so they clear at once unless overridden.
			if( m_BufferedJumping && ControlsJump() ){
				m_BufferedJumping = false;
			}
			
			if( m_BufferedDucking && ControlsDuck() ){
				m_BufferedDucking = false;
			}
			
			
			if( m_BufferedTap && ControlsTap() ){
				m_BufferedTap = false;
			}
			
			if( m_BufferedDoubleTap && ControlsDoubleTap() ){
				m_BufferedDoubleTap = false;
			}
			
			
			
			
		} else {
			
			ControlsLaneChange();
			
			m_Tilt = 0.0f;
		}
		
		
		
		
	
	}
	
	protected virtual void ControlsTilt() {
		
	}
	
	protected virtual void ControlsLaneChange() {
		
	}
	
	protected virtual bool ControlsJump() {
		
		return true;
	}
	
	protected virtual bool ControlsDuck() {

		
		return true;
	}
	
	protected virtual bool ControlsTap() {
		
		return true;
	}
	
	protected virtual bool ControlsDoubleTap() {

		return true;
	}
	
	
	
	
	
	
	
	
	
	
	
	
	/// <summary>
	/// Resets the swipe interpreter, which also clears its InputController flags, together with
	/// every buffered request.
	/// </summary>
	public virtual void ClearControlStates() {
		
		SwipeInterpreter.Instance.Reset();
		
		m_BufferedJumping = false;
		m_BufferedDucking = false;
		m_BufferedDoubleTap = false;
		m_BufferedTap = false;
		m_BufferedLaneSwitch = 0;
	}
	
	
	
	
	/// <summary>
	/// Each call fires enter for newly hit colliders and exit for colliders no longer hit, then
	/// replaces last with new. On a null or empty array, every collider from the previous pass gets
	/// an exit, and m_TrackCollision keeps its previous value.
	/// </summary>
	protected virtual void CollisionsSystem( RaycastHit[] lColliderList, int lTrackLayer ) {
		
		if ( lColliderList != null && lColliderList.Length > 0 ) {
			
			m_NewCollider.Clear() ;
			
			m_TrackCollision = false ;
			
			CheckCollisions( lColliderList, lTrackLayer );
			

			CheckForColliderExit() ;
			
			m_LastCollider.Clear() ;
			m_LastCollider.AddRange( m_NewCollider ) ;
			
		} else {
			
			m_NewCollider.Clear() ;
			
			CheckForColliderExit() ;
			
			m_LastCollider.Clear() ;
		}
	}
	
	/// <summary>
	/// lTrackLayer is compared with gameObject.layer, so it is a layer index, not a mask. The
	/// second loop fires enter only for colliders absent from the last pass. A collider hit twice
	/// in one array fires once and is stored once.
	/// </summary>
	protected virtual void CheckCollisions( RaycastHit[] lColliderList, int lTrackLayer ) {
		
		if ( null != lColliderList ) {
			
			int collIndex;
			
			for ( collIndex = 0; collIndex < lColliderList.Length; ++collIndex ) {
				
				if ( lColliderList[collIndex].collider.gameObject.layer == lTrackLayer ) {
					m_TrackCollision = true ;
					break;
				}
			}
			
			
			Collider currentCollider = null;
			for ( collIndex = 0; collIndex < lColliderList.Length; ++collIndex ) {
				
				currentCollider = lColliderList[collIndex].collider;
				
				if ( !m_LastCollider.Contains( currentCollider ) ) {
					if ( !m_NewCollider.Contains( currentCollider ) ) {
						OnTriggerEnterInternal( lColliderList[collIndex].collider );
						m_NewCollider.Add( currentCollider );
					}
				} else {
					if ( !m_NewCollider.Contains( currentCollider ) ) {
						m_NewCollider.Add( currentCollider );
					}
				}
			}
		}
	}
	
	public virtual void OnTriggerEnterInternal(Collider lCollider) {
		// do nothing
	}
	
	protected virtual void CheckForColliderExit() {
		
		for ( int index = 0; index < m_LastCollider.Count; ++index ) {
			if ( !m_NewCollider.Contains( m_LastCollider[index] ) ) {
				OnTriggerExitInternal(m_LastCollider[index]) ;
			}
		}
	}
	
	public virtual void OnTriggerExitInternal(Collider lCollider){
		// do nothing
	}
	
	/// <summary>
	/// Moves m_CurrentVelocity toward lNewSpeed at the given rates per second. Rising from 15
	/// toward 16 at 3/s over 0.5 s would give 16.5, so it is capped at 16.
	/// </summary>
	protected void Accelerate( float lNewSpeed, float lAcceleration, float lDeceleration ) {
		
		if ( m_CurrentVelocity < lNewSpeed ) {
			m_CurrentVelocity += lAcceleration*Time.deltaTime;
			if ( m_CurrentVelocity >= lNewSpeed ) {
				m_CurrentVelocity = lNewSpeed;
			}
			
		} else if ( m_CurrentVelocity > lNewSpeed ) {
			
			m_CurrentVelocity -= lDeceleration*Time.deltaTime;
		}
	}
	
	/// <summary>
	/// The start velocity of 7 sits below the minimum target of 16, so Accelerate ramps the runner
	/// up from there.
	/// </summary>
	public virtual void ResetVelocity() {
		m_TargetVelocity = m_MinVelocity;
		m_CurrentVelocity = m_StartVelocity;

		if ( m_DebugTopSpeed ) {
			m_TargetVelocity = m_MaxVelocity;
			m_CurrentVelocity = m_MaxVelocity;
		}
		
	}
	

	/// <summary>
	/// Stores the offset and returns it unchanged. The overload without arguments uses the current
	/// lane's x.
	/// </summary>
	public float CenterCameraLane( float lOffset ) {
		m_LaneOffset = lOffset;
		return (m_LaneOffset);
	}
	
	public float CenterCameraLane() {
		return CenterCameraLane( m_CurrentLanePosition.x );
	}
}
