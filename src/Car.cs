/*
 * Tracks a car's velocity and keeps its two wheel transforms at fixed offsets from the body. Once
 * carActivated is set from outside, each Update moves the wheels and adds speedInc per second to
 * the horizontal velocity until it reaches maxCarVelocity. ResetPosition restores the start state
 * and places the wheels again.
 */
using UnityEngine;

public class Car : MonoBehaviour
{
	Quaternion startRotation;
	Vector3 startPos;

	public Transform lhsWheel;
	public Transform rhsWheel;

	float carWheelLHSYOffset = -2.1f;
	float carWheelRHSYOffset = -2.1f;
	float carWheelLHSXoffset = -6.3f;
	float carWheelRHSXoffset = 7.2f;

	public bool carActivated = false;
	public bool carBlocked = false;

	Vector3 carVelocity;
	Vector3 initCarVelocity = new Vector3 (15f, -15f, 0f);

	float maxCarVelocity = 75f;

	float speedInc = 90f;

	public Vector3 GetCarVelocity ()
	{
		return carVelocity;
	}

	void Start ()
	{
		startPos = transform.position;
		
		startRotation = transform.rotation;
		
		carVelocity = initCarVelocity;
	}
	
	public bool IsValidCarTile (int tileID)
	{
		// Only tile 1 counts as valid for the car.
		if (tileID == 1) {
			return true;
		}
		
		return false;
	}
	
	public void ResetPosition ()
	{
		carActivated = false;
		carBlocked = false;
		carVelocity = initCarVelocity;
		transform.position = startPos;
		transform.rotation = startRotation;

		UpdateWheelPositions ();
	}

	public void UpdateWheelPositions ()
	{
		if (lhsWheel != null) {
			lhsWheel.position = new Vector3 (transform.position.x + carWheelLHSXoffset, transform.position.y + carWheelLHSYOffset, lhsWheel.position.z);
		}

		if (rhsWheel != null) {
			rhsWheel.position = new Vector3 (transform.position.x + carWheelRHSXoffset, transform.position.y + carWheelRHSYOffset, rhsWheel.position.z);
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if (carActivated) {
			UpdateWheelPositions ();
			UpdateVelocity ();
		}
	}

	void UpdateVelocity ()
	{
		// The cap is checked before adding, so x can overshoot it: at 74.5 with a deltaTime of
		// 0.02, it becomes 76.3.
		if (carVelocity.x < maxCarVelocity) {
			carVelocity = new Vector3 (carVelocity.x + speedInc * Time.deltaTime, carVelocity.y, carVelocity.z);
		}
	}
}
