/*
 * xUnit tests that drive the traffic car through text commands passed to Run, let time pass with
 * "wait", then check the car's target waypoint and its wheel colliders' steering, motor torque and
 * brake torque. Most tests start from Mission(); the first test boots the player loop itself.
 */
using UnityEngine;
using Xunit;

public class TrafficTests : GameTest
{
	/// <summary>
	/// Read through Get on every access rather than cached in a field.
	/// </summary>
	private static VehicleAI Car => Get<VehicleAI>("TrafficCar");

	[Fact]
	public void CarHeadsForTheNearestWaypointAndLoopsThePath()
	{
		// The scene builder is assigned before Boot is called.
		PlayerLoop.SceneBuilder = Scenes.Build;
		PlayerLoop.Boot(1);
		Car.transform.position = new Vector3(140, 0, 45);
		Run("wait 0.1");
		Assert.Equal("Way-2", Car.TargetPath.name);
		Run("TrafficCar position 140 0 42", "wait 0.04");
		Assert.Equal("Way-3", Car.TargetPath.name);
		// The target goes Way-2, Way-3, then back to Way-0, so the path wraps around after its
		// last waypoint.
		Run("TrafficCar position 138 0 1", "wait 0.04");
		Assert.Equal("Way-0", Car.TargetPath.name);
	}

	[Fact]
	public void CarSteersTowardTheWaypointAndTurnsItsWheels()
	{
		Mission();
		// At x 95 the steer angle is positive, at x 105 it is negative, and at x 100 it is zero.
		Run("TrafficCar position 95 0 -10", "wait 0.04");
		Assert.True(Get<WheelCollider>("FL_WheelCollider").steerAngle > 0);
		Run("TrafficCar position 105 0 -10", "wait 0.04");
		Assert.True(Get<WheelCollider>("FR_WheelCollider").steerAngle < 0);
		// Setting rpm 60 is what makes the FL_Wheel mesh rotate about x.
		Run("TrafficCar position 100 0 -10", "FL_WheelCollider rpm 60", "wait 0.04");
		Assert.Equal(0, Get<WheelCollider>("FL_WheelCollider").steerAngle, 3);
		Assert.InRange(Get<Transform>("FL_Wheel").localEulerAngles.x, 21.5f, 21.7f);
	}

	[Fact]
	public void CarBrakesForABoxAheadAndSteersAwayFromOneBesideUnlessItIsOnIgnoreCollision()
	{
		Mission();
		Assert.Equal(2500, Get<WheelCollider>("RL_WheelCollider").motorTorque);
		// A box straight ahead gives reverse torque of -2500, while a box beside the car keeps
		// full torque and steers -4.5.
		Run("Obstacle position 100 1 -4", "wait 0.04");
		Assert.Equal(-2500, Get<WheelCollider>("RR_WheelCollider").motorTorque);
		Run("Obstacle position 103 1 -10", "wait 0.04");
		Assert.Equal(2500, Get<WheelCollider>("RR_WheelCollider").motorTorque);
		Assert.Equal(-4.5f, Get<WheelCollider>("FL_WheelCollider").steerAngle, 3);
		// On layer 8 the box no longer affects steering or torque.
		Run("Obstacle gameObject.layer 8", "wait 0.04");
		Assert.Equal(0, Get<WheelCollider>("FL_WheelCollider").steerAngle, 3);
		Run("Obstacle position 100 1 -4", "wait 0.04");
		Assert.Equal(2500, Get<WheelCollider>("RR_WheelCollider").motorTorque);
	}

	[Fact]
	public void SpeedIsCappedAndBrakezonesLowerTheCapUntilLeft()
	{
		Mission();
		// At speed 20 the motor torque drops to 0 and all four wheels brake at 5000; at speed 6
		// the brakes release.
		Run("TrafficCar velocity 20 0 0", "wait 0.04");
		Assert.Equal(0, Get<WheelCollider>("RL_WheelCollider").motorTorque);
		foreach (var wheel in new[] { "FL", "FR", "RL", "RR" })
			Assert.Equal(5000, Get<WheelCollider>(wheel + "_WheelCollider").brakeTorque);
		Run("TrafficCar velocity 6 0 0", "wait 0.04");
		Assert.Equal(0, Get<WheelCollider>("FL_WheelCollider").brakeTorque);
		// The car brakes at z 20, which the test name calls a brakezone, and releases at z 30
		// after leaving it.
		Run("TrafficCar position 100 0 20", "wait 0.04");
		Assert.Equal(5000, Get<WheelCollider>("FL_WheelCollider").brakeTorque);
		Run("TrafficCar position 100 0 30", "wait 0.04");
		Assert.Equal(0, Get<WheelCollider>("FL_WheelCollider").brakeTorque);
	}
}
