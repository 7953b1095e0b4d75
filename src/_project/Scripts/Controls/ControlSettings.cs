/*
 * Serializable tuning for one control scheme, edited in the inspector and held in the runner's
 * m_ControlSettings array. The runner's LaneWidth reads it through m_CurrentControlSettings. It
 * groups collision and ground-cast sizes, lane-change rotation and position curves, lane-switch
 * timings and audio clips.
 */
using UnityEngine;

[System.Serializable]
public class ControlSettings {
	public string m_ControlName = "";
	
	public float m_LeanAngleMax = 30.0f;

	public float m_SwipeJumpForce = 30.0f;
	
	
	[Header("~ Collision ~")]
	public float m_CC_Distance = 0.25f;
	
	
	[Header("~ Walking Cast ~")]
	public float m_WalkableSphereRadius = 0.28f;
	
	public float m_WalkableLenght = 0.01f;
	
	
	[Header("~ LaneChange ~")]
	public float m_LaneWidth = 3.0f;
	
	public float m_LaneChangeYRotationAirMax = 85.0f;
	public float m_LaneChangeYRotationGroundMax = 85.0f;
	public AnimationCurve m_LaneChangeYRotationCurve;
	
	public float m_LaneChangeZRotationAirMax = 25.0f;
	public float m_LaneChangeZRotationGroundMax = 25.0f;
	public AnimationCurve m_LaneChangeZRotationCurve;
	
	public float m_LaneChangeRadius = 0.3f;
	public float m_LaneChangeLength = 3.0f;
	public float m_LaneChangeSize = 0.35f;

	public Vector3 m_LaneChangePosition = new Vector3(0.0f, 0.75f, 0.5f);
	
	
	public AnimationCurve m_LaneChangePositionCurve;
	
	public float m_SwitchLaneSpeedGroundMin = 0.3f;
	public float m_SwitchLaneSpeedGroundMax = 0.2f;
	
	public float m_SwitchLaneSpeedAirMin = 0.2f;
	public float m_SwitchLaneSpeedAirMax = 0.125f;
	
	public AnimationCurve m_SwitchLaneVelocityCurve;
	
	
	[Header("~ Audio ~")]
    public AudioPoolClip	m_AudioMove = null;
    public AudioPoolRandomClip	m_AudioJump = null;
    public AudioPoolRandomClip	m_AudioLand = null;
    public AudioPoolRandomClip	m_AudioSlam = null;
    public AudioPoolClip	m_AudioDuck = null;
    public AudioPoolClip	m_AudioDoubleJump = null;
    public AudioPoolRandomClip	m_AudioLaneSwap = null;
	
	
	/// <summary>
	/// Blends from Min to Max by the curve value at lProgress. Max is smaller than Min, so higher
	/// curve values give smaller results: air with a curve value of 0.5 gives 0.1625, ground gives
	/// 0.25. m_SwitchLaneVelocityCurve must be assigned.
	/// </summary>
	public float SwitchLaneSpeedAir ( float lProgress ) {
		return Mathf.Lerp(m_SwitchLaneSpeedAirMin, m_SwitchLaneSpeedAirMax, m_SwitchLaneVelocityCurve.Evaluate(lProgress));
	}

	public float SwitchLaneSpeedGround ( float lProgress ) {
		return Mathf.Lerp(m_SwitchLaneSpeedGroundMin, m_SwitchLaneSpeedGroundMax, m_SwitchLaneVelocityCurve.Evaluate(lProgress));
	}
}
