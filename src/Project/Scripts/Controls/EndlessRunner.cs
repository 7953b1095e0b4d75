/*
 * Moves the runner each frame: Update reads the controls, steers the velocity toward its target,
 * adds this frame's step to the distance and casts along that step for collisions. A lane change
 * starts from a buffered direction only when none is under way, then slides by Lerp over the
 * current settings' ground or air switch time.
 */
using UnityEngine;

public class EndlessRunner : FFEndlessRunnerBase<EndlessRunner>
{
	[SerializeField]
	protected int m_TrackLayer = 0;
	
	
	// Init
	public override void Start() {
		base.Start();
		
		m_CurrentControlSettings = m_ControlSettings[0];
		
		ResetVelocity();
		
		SwipeInterpreter.Instance.SwipeActive = true;
	}
	
	
	public virtual void Update() {
		
		UpdateControllerInput();
		
		Accelerate( TargetVelocity, m_Acceleration, m_Deceleration );
		
		m_OldDistance = m_Distance;
		m_Distance += CurrentVelocityDelta;
		
		CollisionsSystem( Physics.SphereCastAll( m_InterpolatedLanePosition, m_CurrentControlSettings.m_CC_Distance, Vector3.forward, CurrentVelocityDelta ), m_TrackLayer );
	}
	
	
	protected override void ControlsLaneChange() {
		
		if ( !m_LaneChanging && m_BufferedLaneSwitch != 0 ) {
			m_CurrentLaneChangeDirection = m_BufferedLaneSwitch;
			m_BufferedLaneSwitch = 0;
			
			m_NextLanePosition = m_CurrentLanePosition;
			m_NextLanePosition.x += m_CurrentLaneChangeDirection * LaneWidth;
			
			m_LaneSwitchingProgress = 0.0f;
			m_LaneChanging = true;
		}
		
		if ( m_LaneChanging ) {
			
			float lSwitchTime = m_OnGround ? m_CurrentControlSettings.SwitchLaneSpeedGround( NormalisedSpeed ) : m_CurrentControlSettings.SwitchLaneSpeedAir( NormalisedSpeed );
			
			// With a 0.3 s switch and 0.25 s frames, progress goes 5/6 and then 5/3, so the second
			// frame lands on the lane.
			m_LaneSwitchingProgress += Time.deltaTime / lSwitchTime;
			
			m_InterpolatedLanePosition = Vector3.Lerp( m_CurrentLanePosition, m_NextLanePosition, m_LaneSwitchingProgress );
			
			if ( m_LaneSwitchingProgress >= 1.0f ) {
				m_CurrentLanePosition = m_NextLanePosition;
				m_LaneChanging = false;
			}
		}
	}
}
