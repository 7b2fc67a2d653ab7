using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Follows a looping waypoint path. Steering adds ray-based avoidance, speed is capped with brake
/// torque, and Brakezone triggers slow the car.
/// </summary>
public class VehicleAI : MonoBehaviour {

	public WheelCollider	FL_WheelCollider;
	public WheelCollider	FR_WheelCollider;
	public WheelCollider	RL_WheelCollider;
	public WheelCollider	RR_WheelCollider;
	public WheelCollider[] 	Extra_WheelColliders;
	public Transform[] 	Extra_WheelTransforms;
	public Transform		FL_Transform;
	public Transform		FR_Transform;
	public Transform		RL_Transform;
	public Transform		RR_Transform;	
	
	private int MotorFactor = 2500;	// Motor torque factor over the wheels
	private int SteerFactor = 45;	// Maximum steer angle
	private int BrakeFactor = 6200;	// Brake factor for brake torque over the wheels
	
	public Transform	COM;			// Center of mass game-object.
	
	
	
	
	[Range(0, 1)]public float avoidSensitivity = 0.5f;				// The higher this value is, The more the vehicle will avoid object.
	[Range(0, 0.1f)]public float steerSensitivity = 0.01f;			// Steer Sensitivity Factor, The lower it is, means more changes in SteerAngle
	
	public float rayHeight 					= 1f; 		// .5 to 2 is recommended or the car might act weird while colliding with wide objects
	public float forward_rayDistance 		= 8f;		// From 5 to 12 is recommended. This length will determine when to stop or breaking while
	public float wideAngle_rayDistance 		= 8f;  		// My ray angles are : 30, 15, 7, 0, -30, -15, -7
	public float shortAngle_rayDistance 	= 10f; 		// Shorter and Wider angles should have a shorter rayDistance
	public float sideways_rayDistance 		= 4f; 		// From 2 to 5 is recommended
	
	
	public CarPath path;
	
	
	
	
	private bool reversing;			// Is this vehicle reversing or not ?
	private float steer;			// Steer input
	private float brake;			// Brake input
	private float avoidanceSteer;	// Avoidance Steer input
	private Vector3 steerVector;	// The relative value of current way-point and this vehicle.
	private float newSteer;			// Steer value after some processes are applied on it
	private int WayOrder;			// The number of way-point that this vehicle is following
	private int CountOfWays;		// The total number of way-points on path
	private bool inBrakezone;		// For checking if this vehicle is in a Brakezone to be able to set it to the zone's desired speed
	private bool shouldBrake;		// If this vehicle needs to brake
	private float currentSpeed;		// Current speed of this vehicle
	private float motorTorque;		// The vehicle's motor torque
	public Transform TargetPath;	// Current target way-point

	
	void Start () 
	{
		// m_MaxSpeed is the working cap. A Brakezone lowers it to 11 and leaving the zone restores
		// MaxSpeed.
		m_MaxSpeed = MaxSpeed;
		setupAI ();
		// path needs at least one waypoint, because setupAI reads sortedDistances[0], which throws
		// on an empty list.
		CountOfWays = path.Waypoints.Count;
	}
	
	void setupAI()
	{
		#region Setup AI

		//Find closest way-point at first
		List<float> distances = new List<float>();
		List<float> sortedDistances = new List<float>();
		
		for(int i = 0; i < path.Waypoints.Count; i++)
		{
			distances.Add(Vector3.Distance(transform.position, path.Waypoints[i].position));
		}
		
		
		for(int i = 0; i < distances.Count; i++) 
		{
			sortedDistances.Add(distances[i]);
		}
		
		// Sort the list to have the smallest distance at first
		
		sortedDistances.Sort();	
		float smallestDistance = sortedDistances[0];// The smallest distance in list
		// IndexOf returns the first match, so equal distances resolve to the lower waypoint index.
		int SelectWP = distances.IndexOf(smallestDistance);// Find the index of smallest distance
		
		WayOrder = SelectWP;
		TargetPath = path.Waypoints[SelectWP]; // Initial setup for first way-point
		CountOfWays = path.Waypoints.Count; // Total number of way-points
		
		#endregion
	}
	
	
	/// <summary>
	/// Motor, Steer and Brake apply the inputs left by last frame's Sensors and AI. Brake must run
	/// after Motor so overSpeedBraking can keep the over-speed brake torque.
	/// </summary>
	void Update () 
	{
		Motor ();
		Steer ();
		Brake ();
		CalculateSpeed ();
		Sensors ();
		AI ();
		RotateWheelTransforms();
	}
	
	void RotateWheelTransforms()
	{
		// Main wheel transforms rotation : 
		
		FL_Transform.Rotate (FL_WheelCollider.rpm / 60 * 360 * Time.deltaTime, 0, 0);
		FL_Transform.localEulerAngles = new Vector3(FL_Transform.localEulerAngles.x, FL_WheelCollider.steerAngle - FL_Transform.localEulerAngles.z, FL_Transform.localEulerAngles.z);
		FR_Transform.Rotate (FR_WheelCollider.rpm / 60 * 360 * Time.deltaTime, 0, 0);
		FR_Transform.localEulerAngles = new Vector3(FR_Transform.localEulerAngles.x, FR_WheelCollider.steerAngle - FR_Transform.localEulerAngles.z, FR_Transform.localEulerAngles.z);
		RL_Transform.Rotate (RL_WheelCollider.rpm / 60 * 360 * Time.deltaTime, 0, 0);
		RL_Transform.localEulerAngles = new Vector3(RL_Transform.localEulerAngles.x, RL_WheelCollider.steerAngle - RL_Transform.localEulerAngles.z, RL_Transform.localEulerAngles.z);
		RR_Transform.Rotate (RR_WheelCollider.rpm / 60 * 360 * Time.deltaTime, 0, 0);
		RR_Transform.localEulerAngles = new Vector3(RR_Transform.localEulerAngles.x, RR_WheelCollider.steerAngle - RR_Transform.localEulerAngles.z, RR_Transform.localEulerAngles.z);
		
		// Extra wheel transforms rotation : 
		
		if(Extra_WheelTransforms != null)
		{
			// Extra_WheelColliders is indexed in step with Extra_WheelTransforms and must be at
			// least as long.
			for(int i = 0; i < Extra_WheelTransforms.Length; i++)
			{
				Extra_WheelTransforms[i].Rotate (Extra_WheelColliders[i].rpm / 60 * 360 * Time.deltaTime, 0, 0);
				Extra_WheelTransforms[i].localEulerAngles = new Vector3(Extra_WheelTransforms[i].localEulerAngles.x, Extra_WheelColliders[i].steerAngle - Extra_WheelTransforms[i].localEulerAngles.z, Extra_WheelTransforms[i].localEulerAngles.z);
			}
		}
		
		// Note : This way you can set any number of extra wheels. Simply add a number to the Array.
	}
	
	void AI()
	{
		#region AI Calculation
		
		// First we get the next way-point and we calculate the value to work with. steerVector.x is horizontal movement const for steering
		
		TargetPath = path.Waypoints[WayOrder];
		
		float distance = Vector3.Distance (transform.position, TargetPath.position);
		
		// A waypoint counts as reached within 4.2 units. After the last one WayOrder wraps to 0,
		// so the path loops.
		if(distance < 4.2f)
		{
			if(WayOrder == CountOfWays - 1)
			{
				WayOrder = 0;
			}
			else
			{
				WayOrder ++;
			}
		}
		
		// This uses the possibly advanced WayOrder, while TargetPath still holds the previous
		// waypoint for this frame.
		steerVector = transform.InverseTransformPoint(path.Waypoints[WayOrder].position);
		
		// Processing the value to work fine. We take the degree of AngleOffset then we multiple it to our factor to steer.
		
		float angleOffset = (Mathf.Atan2(steerVector.x, steerVector.z) * Mathf.Rad2Deg) ;
		newSteer = Mathf.Clamp(angleOffset * steerSensitivity,-1,1) * Mathf.Sign(currentSpeed);
		
		// Adding avoidanceSteer to our final steer value to avoid the obstacles
		
		if(!reversing)
		{
			// Avoidance is weighted by 1/2.5, so an avoidanceSteer of 0.5 adds 0.2 to steer.
			steer = newSteer + avoidanceSteer/2.5f;
		}
		else
		{
			// Steering is mirrored while motorTorque is negative.
			steer = -(newSteer + avoidanceSteer/2.5f);
		}
		
		// Brake and throttle settings : 
		
		if(throttleLocked == false)
		{
			if(inBrakezone ==false && shouldBrake == false)
			{
				motorTorque = 1;
			}
			else if(inBrakezone == true && shouldBrake == false)
			{
				motorTorque = -1;
			}
			else if(inBrakezone == false && shouldBrake == true)
			{
				motorTorque = -1;
			}
		}
		
		
		#endregion
	}
	
	
	public int MaxSpeed;
	private int m_MaxSpeed;
	
	private bool overSpeedBraking;
	private bool throttleLocked;
	
	void Motor()
	{
		// Above the cap, drive torque is cut and 5000 brake torque goes on every wheel.
		// overSpeedBraking stops Brake() from overwriting it this frame.
		if(currentSpeed > m_MaxSpeed)
		{	
			overSpeedBraking = true;
			
			RL_WheelCollider.motorTorque = 0;
			RR_WheelCollider.motorTorque = 0;

			FL_WheelCollider.brakeTorque = 5000;
			FR_WheelCollider.brakeTorque = 5000;
			RL_WheelCollider.brakeTorque = 5000;
			RR_WheelCollider.brakeTorque = 5000;
		}
		else
		{
			overSpeedBraking = false;
			motorTorque = Mathf.Clamp(motorTorque,-1,1);
			RL_WheelCollider.motorTorque = MotorFactor * motorTorque;
			RR_WheelCollider.motorTorque = MotorFactor * motorTorque;
		}
		
		// reversing follows the sign of motorTorque even on frames where the speed cap cut the
		// drive torque.
		if(motorTorque < 0)
		{
			reversing = true;
		}
		else
		{
			reversing = false;
		}
	}
	
	void Steer()
	{
		steer = Mathf.Clamp(steer,-1,1); // Make sure that our steer value is between -1 and 1
		FL_WheelCollider.steerAngle = SteerFactor * steer;
		FR_WheelCollider.steerAngle = SteerFactor * steer;
	}
	
	void Brake()
	{
		if(overSpeedBraking == false)
		{
			brake = Mathf.Clamp(brake,0,1);
			FL_WheelCollider.brakeTorque = BrakeFactor * brake;
			FR_WheelCollider.brakeTorque = BrakeFactor * brake;
			RL_WheelCollider.brakeTorque = BrakeFactor * brake;
			RR_WheelCollider.brakeTorque = BrakeFactor * brake;
		}
	}
	
	void CalculateSpeed()
	{
		// 2.237 converts metres per second to miles per hour, e.g. 10 m/s becomes 22.37, rounded
		// to 22.
		currentSpeed = GetComponent<Rigidbody>().velocity.magnitude * 2.237f;
		currentSpeed = Mathf.Round(currentSpeed);
		currentSpeed = Mathf.Abs(currentSpeed);
	}
	
	void Sensors()
	{
		// Ray Directions Settings : 
		
		Vector3 CarDir = transform.TransformDirection(new Vector3(0,0,1));
		
		// Reset every frame. Each ray then lerps from the running value, so rays later in this
		// method weigh more.
		avoidanceSteer = 0;
		RaycastHit hit;
		
		// Like the other rays it skips the IgnoreCollision layer; a hit on any other collider sets shouldBrake.
		if(Physics.Raycast(new Vector3(transform.position.x, transform.position.y + rayHeight, transform.position.z), Quaternion.AngleAxis(0, transform.up) * CarDir, out hit, forward_rayDistance) && hit.collider.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision"))
		{
			Debug.DrawRay (new Vector3(transform.position.x, transform.position.y + rayHeight, transform.position.z), Quaternion.AngleAxis(0, transform.up) * CarDir * forward_rayDistance, Color.red);
			
			
			shouldBrake = true;
		}
		else
		{
			shouldBrake = false;
		}
		
		//Left Ray
		
		if(Physics.Raycast (new Vector3(transform.position.x, transform.position.y + rayHeight, transform.position.z), Quaternion.AngleAxis(30, transform.up) * CarDir, out hit, wideAngle_rayDistance) && hit.collider.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision"))
		{
			Debug.DrawRay (new Vector3(transform.position.x, transform.position.y + rayHeight, transform.position.z), Quaternion.AngleAxis(30, transform.up) * CarDir * wideAngle_rayDistance, Color.red);
			
			// t is hit.distance over the range, so nearer hits move avoidanceSteer less. A hit at
			// 2 of 8 with sensitivity 0.5 moves it from 0 to -0.125.
			avoidanceSteer = Mathf.Lerp(avoidanceSteer, -avoidSensitivity, hit.distance / wideAngle_rayDistance);
		}
		
		//Right Ray
		
		if(Physics.Raycast (new Vector3(transform.position.x, transform.position.y + rayHeight, transform.position.z), Quaternion.AngleAxis(-30, transform.up) * CarDir, out hit, wideAngle_rayDistance) && hit.collider.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision"))
		{
			Debug.DrawRay (new Vector3(transform.position.x, transform.position.y + rayHeight, transform.position.z), Quaternion.AngleAxis(-30, transform.up) * CarDir * wideAngle_rayDistance, Color.red);
			
			avoidanceSteer = Mathf.Lerp(avoidanceSteer, avoidSensitivity, hit.distance /wideAngle_rayDistance);
		}
		
		// Left Ray in 15 degree
		
		if(Physics.Raycast (new Vector3(transform.position.x, transform.position.y + rayHeight, transform.position.z), Quaternion.AngleAxis(15, transform.up) * CarDir, out hit, shortAngle_rayDistance) && hit.collider.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision"))
		{
			Debug.DrawRay (new Vector3(transform.position.x, transform.position.y + rayHeight, transform.position.z), Quaternion.AngleAxis(15, transform.up) * CarDir * shortAngle_rayDistance, Color.red);
			
			// The ray is cast to shortAngle_rayDistance (10) but t divides by forward_rayDistance
			// (8). Lerp clamps t at 1, so hits from 8 to 10 apply the full target.
			avoidanceSteer = Mathf.Lerp(avoidanceSteer, -(avoidSensitivity/2), hit.distance / forward_rayDistance);
		}
		
		// Right Ray in -15 degree
		
		if(Physics.Raycast (new Vector3(transform.position.x, transform.position.y + rayHeight, transform.position.z), Quaternion.AngleAxis(-15, transform.up) * CarDir, out hit, shortAngle_rayDistance) && hit.collider.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision"))
		{
			Debug.DrawRay (new Vector3(transform.position.x, transform.position.y + rayHeight, transform.position.z), Quaternion.AngleAxis(-15, transform.up) * CarDir * shortAngle_rayDistance, Color.red);
			
			avoidanceSteer = Mathf.Lerp(avoidanceSteer, avoidSensitivity/2, hit.distance / forward_rayDistance);

		}
		
		// Left Ray in 7 degree
		
		if(Physics.Raycast (new Vector3(transform.position.x, transform.position.y + rayHeight, transform.position.z), Quaternion.AngleAxis(7, transform.up) * CarDir, out hit, shortAngle_rayDistance) && hit.collider.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision"))
		{
			Debug.DrawRay (new Vector3(transform.position.x, transform.position.y + rayHeight, transform.position.z), Quaternion.AngleAxis(7, transform.up) * CarDir * shortAngle_rayDistance, Color.red);
			
			avoidanceSteer = Mathf.Lerp(avoidanceSteer, -(avoidSensitivity/2), hit.distance / forward_rayDistance);
		}
		
		// Right Ray in -7 degree
		
		if(Physics.Raycast (new Vector3(transform.position.x, transform.position.y + rayHeight, transform.position.z), Quaternion.AngleAxis(-7, transform.up) * CarDir, out hit, shortAngle_rayDistance) && hit.collider.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision"))
		{
			Debug.DrawRay (new Vector3(transform.position.x, transform.position.y + rayHeight, transform.position.z), Quaternion.AngleAxis(-7, transform.up) * CarDir * shortAngle_rayDistance, Color.red);
			
			avoidanceSteer = Mathf.Lerp(avoidanceSteer, avoidSensitivity/2, hit.distance / forward_rayDistance);
		}
		

		//Left-Sideways Ray
		
		if(Physics.Raycast (new Vector3(transform.position.x, transform.position.y + rayHeight, transform.position.z), Quaternion.AngleAxis(90, transform.up) * CarDir, out hit, sideways_rayDistance) && hit.collider.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision"))
		{
			Debug.DrawRay (new Vector3(transform.position.x, transform.position.y + rayHeight, transform.position.z), Quaternion.AngleAxis(90, transform.up) * CarDir * sideways_rayDistance, Color.red);
			
			avoidanceSteer = Mathf.Lerp(avoidanceSteer, -avoidSensitivity, hit.distance / sideways_rayDistance);
		}
		
		//Right-Sideways Ray
		
		if(Physics.Raycast (new Vector3(transform.position.x, transform.position.y + rayHeight, transform.position.z), Quaternion.AngleAxis(-90, transform.up) * CarDir, out hit, sideways_rayDistance) && hit.collider.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision"))
		{
			Debug.DrawRay (new Vector3(transform.position.x, transform.position.y + rayHeight, transform.position.z), Quaternion.AngleAxis(-90, transform.up) * CarDir * sideways_rayDistance, Color.red);
			
			avoidanceSteer = Mathf.Lerp(avoidanceSteer, avoidSensitivity, hit.distance / sideways_rayDistance);
		}
	}
	
	void OnTriggerEnter (Collider other)
	{
		// Entering a zone freezes the throttle choice in AI and lowers the cap to 11.
		if(other.gameObject.tag == "Brakezone")
		{
			
			throttleLocked = true;
			m_MaxSpeed = 11;
			
			// A short brake pulse starts only if none is running and speed is between 8.7 and
			// MaxSpeed.
			if(inBrakezone == false && currentSpeed > 8.7 && currentSpeed < MaxSpeed)
			{
				// The coroutine is started by name, so renaming BeginBrake2 fails only at runtime.
				StartCoroutine ("BeginBrake2",0.4f); // Time.
			}
		}
	}
	
	void OnTriggerExit (Collider other)
	{
		if(other.gameObject.tag == "Brakezone")
		{
			// Leaving the zone clears any remaining brake input, restores the cap and lets AI
			// choose throttle again.
			brake = 0;
			m_MaxSpeed = MaxSpeed;
			throttleLocked = false;
		}
	}
		
	IEnumerator BeginBrake (float t) // Begin braking for certain amount of time, used to be as a boost to motorTorque.
	{
		inBrakezone = true;
		yield return new WaitForSeconds(t);
		inBrakezone = false;
	}
	
	IEnumerator BeginBrake2 (float t) // Begin braking for certain amount of time, used to be as a boost to motorTorque.
	{
		// 0.18 times BrakeFactor 6200 gives 1116 brake torque on each wheel for t seconds, unless
		// overSpeedBraking is set.
		brake = 0.18f;
		inBrakezone = true;
		yield return new WaitForSeconds(t);
		inBrakezone = false;
		brake = 0;
	}
}
