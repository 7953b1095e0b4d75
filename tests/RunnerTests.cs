/*
 * Tests that run the SpyRunner through input frames and check its lanes, velocity, distance, hooks
 * and collision enter and exit callbacks. Each frame runs the swipe interpreter before the runner
 * and advances time by 0.25 s.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunnerTests : SceneTest {
	
	void AssertLane( float lCurrent, float lPrimary, float lInterpolated ) {
		Assert.Equal( (lCurrent, lPrimary, lInterpolated), (m_Runner.CurrentLane, m_Runner.PrimaryLanePosition.x, m_Runner.InterpolatedLanePosition.x) );
	}
	
	[Fact]
	public void ASwipeMovesOneLaneOverTheSwitchTimeUnlessInvertedKnockedOrOff() {
		// at the start velocity the ground switch takes 0.3 s: a 0.25 s frame goes 5/6 of the way
		Frames( "mouse 500 500", "mouse 400 500" );
		// Lanes are 3 wide, so 5/6 of the way to -3 is -2.5; the current lane changes only when
		// the switch ends.
		AssertLane( 0.0f, -3.0f, -2.5f );
		Frames( "release 400 500" );
		// The release frame takes progress past 1 and snaps all three values to -3.
		AssertLane( -3.0f, -3.0f, -3.0f );
		Assert.Equal( -3.0f, m_Runner.CenterCameraLane() );
		Assert.Equal( -3.0f, m_Runner.LaneOffset );
		m_Runner.ControlState = FFEndlessRunnerBase<EndlessRunner>.eControlState.Invert;
		Frames( "mouse 500 500", "mouse 400 500", "release 400 500" );
		// When inverted, a left swipe moves one lane to the right, back to 0.
		AssertLane( 0.0f, 0.0f, 0.0f );
		m_Runner.KnockerActive = true;
		Frames( "mouse 500 500", "mouse 400 500", "release 400 500" );
		// With the knocker active, the swipe moves nothing.
		AssertLane( 0.0f, 0.0f, 0.0f );
		m_Runner.KnockerActive = false;
		m_Runner.ControlState = FFEndlessRunnerBase<EndlessRunner>.eControlState.Normal;
		Frames( "mouse 500 500", "mouse 600 500" );
		m_Runner.ControlState = FFEndlessRunnerBase<EndlessRunner>.eControlState.Off;
		Frames( "release 600 500", "mouse 500 500", "mouse 600 500", "release 600 500", "" );
		// The change begun before Off still finishes, but the swipe made while Off does not move
		// the runner.
		AssertLane( 3.0f, 3.0f, 3.0f );
	}
	
	[Fact]
	public void SwipesUpAndDownATapAndADoubleTapEachReachTheirHookOnce() {
		Frames( "mouse 500 500", "mouse 500 600", "release 500 600", "mouse 500 500", "mouse 500 400", "release 500 400" );
		Frames( "mouse 200 300", "release 200 300", "mouse 200 300", "release 200 300", "", "" );
		// Both taps reach ControlsTap, and the second also reaches ControlsDoubleTap.
		Assert.Equal( (1, 1, 2, 1), (m_Runner.m_Jumps, m_Runner.m_Ducks, m_Runner.m_Taps, m_Runner.m_DoubleTaps) );
	}
	
	[Fact]
	public void AColliderTheCastHitsIsEnteredOnceAndExitedWhenNoLongerHit() {
		Collider lRock = new Collider();
		Collider lCoin = new Collider();
		Physics.hits = new[] { new RaycastHit { collider = lRock } };
		// The rock is hit in two frames but is still entered only once.
		Frames( "", "" );
		Physics.hits = new[] { new RaycastHit { collider = lRock }, new RaycastHit { collider = lCoin } };
		Frames( "" );
		Assert.Equal( new[] { lRock, lCoin }, m_Runner.m_Entered );
		Physics.hits = new[] { new RaycastHit { collider = lCoin } };
		Frames( "" );
		Assert.Equal( new[] { lRock }, m_Runner.m_Exited );
		Physics.hits = new RaycastHit[0];
		Frames( "" );
		Assert.Equal( new[] { lRock, lCoin }, m_Runner.m_Exited );
	}
	
	[Fact]
	public void VelocityAcceleratesAndDeceleratesTowardTheTargetAndDistanceFollows() {
		Frames( "" );
		// Start velocity 7 plus 3 per second over a 0.25 s frame gives 7.75; the distance uses
		// this new velocity: 7.75 × 0.25.
		Assert.Equal( 7.0f + 3.0f * 0.25f, m_Runner.CurrentVelocity );
		Assert.Equal( 7.75f * 0.25f, m_Runner.Distance );
		Frames( Enumerable.Repeat( "", 20 ).ToArray() );
		// The velocity is capped at the target of 16, reached after 12 frames of 0.75, and 16 is
		// the bottom of the normalised range.
		Assert.Equal( 16.0f, m_Runner.CurrentVelocity );
		Assert.Equal( 0.0f, m_Runner.NormalisedSpeed );
		m_Runner.TargetVelocity = 10.0f;
		Frames( "" );
		// Slowing runs at 16 per second: 16 − 4 = 12.
		Assert.Equal( 16.0f - 16.0f * 0.25f, m_Runner.CurrentVelocity );
		m_Runner.TargetVelocity = 23.0f;
		// NormalisedSpeed follows the target, not the current 12: (23 − 16) / (30 − 16) = 0.5.
		Assert.Equal( 0.5f, m_Runner.NormalisedSpeed );
		m_Runner.DebugTopSpeed = true;
		m_Runner.TargetVelocity = 10.0f;
		m_Runner.ResetVelocity();
		// With DebugTopSpeed set, ResetVelocity puts both velocities at the top speed of 30.
		Assert.Equal( (30.0f, 30.0f, 1.0f), (m_Runner.TargetVelocity, m_Runner.CurrentVelocity, m_Runner.NormalisedSpeed) );
	}
	
	[Fact]
	public void ClearControlStatesDropsBufferedInputAndResetsTheSwipes() {
		m_Runner.m_Accept = false;
		Frames( "mouse 500 500", "mouse 500 600", "" );
		// A refused jump (the hook returns false) is offered again the next frame, so the hook ran
		// twice.
		Assert.Equal( 2, m_Runner.m_Jumps );
		m_Runner.ClearControlStates();
		Assert.Empty( m_Example.Activated() );
		Frames( "" );
		// After ClearControlStates, the refused jump is not offered again.
		Assert.Equal( 2, m_Runner.m_Jumps );
	}
}
