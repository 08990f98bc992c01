/*
 * Holds a boulder's velocity and activation flags. GetVelocity and GetRotationSpeed expose these
 * values, but this script moves the transform only on reset. Each frame, the horizontal speed
 * grows in proportion to currentTileSlope, which is set from outside, and is capped at
 * maxBoulderVelocity. IsValidBoulderTile tells callers which tile IDs count for the boulder.
 */
using UnityEngine;

public class Boulder : MonoBehaviour
{
	Quaternion startRotation;
	Vector3 startPos;
	bool isActive = false;

	public bool boulderActivated = false;
	public bool boulderBlocked = false;

	Vector3 boulderVelocity;
	/// <summary>
	/// The starting velocity is 45 to the right and 15 down; only x is ever changed here.
	/// </summary>
	Vector3 initBoulderVelocity = new Vector3 (45f, -15f, 0f);
	
	public float currentTileSlope = 0f;

	float maxFallingVelocity = -40f;

	float rotationSpeed = -530;

	float maxBoulderVelocity = 257f;

	float speedIncMultiplier = 32f;

	public Vector3 GetVelocity ()
	{
		return boulderVelocity;
	}
	
	public float GetRotationSpeed ()
	{
		return rotationSpeed;
	}
	
	public void Activate ()
	{
		isActive = true;
	}
	
	public bool IsActivated ()
	{
		return isActive;
	}
	
	// Use this for initialization
	void Start ()
	{
		startPos = transform.position;
		
		startRotation = transform.rotation;
		
		boulderVelocity = initBoulderVelocity;
	}
	
	// Update is called once per frame
	void Update ()
	{
		UpdateVelocity ();
	}
	
	public void ResetPosition ()
	{
		isActive = false;
		boulderActivated = false;
		boulderBlocked = false;
		boulderVelocity = initBoulderVelocity;
		transform.position = startPos;
		transform.rotation = startRotation;
		currentTileSlope = 0f;
	}
	
	void UpdateVelocity ()
	{
		// A 45-degree slope gives an acceleration of 32 per second squared; a slope of 22.5 adds
		// 16 × deltaTime to x each frame. Zero and Tile.flatTileAngle count as flat and give no
		// acceleration.
		float effectOfSlope = currentTileSlope / 45f;
		float accel = speedIncMultiplier * effectOfSlope;
		
		if (currentTileSlope == 0f || currentTileSlope == Tile.flatTileAngle) {
			accel = 0f;
		}
		
		boulderVelocity = new Vector3 (boulderVelocity.x + accel * Time.deltaTime, boulderVelocity.y, boulderVelocity.z);

		if (boulderVelocity.x > maxBoulderVelocity) {
			boulderVelocity.x = maxBoulderVelocity;
		}
	}

	public bool IsValidBoulderTile (int tileID)
	{
		if (tileID == 0 || tileID == 1 || tileID == 2 || tileID == 3 || tileID == 4 || tileID == 5 || tileID == 6 || tileID == 7 || tileID == 8 || tileID == 9 || tileID == 24 || tileID == 25 || tileID == 28 || tileID == 29 || tileID == 30 || tileID == 31 || tileID == 39 || tileID == 40 || tileID == 44 || tileID == 45 || (tileID >= 46 && tileID <= 53) || tileID == 62 || tileID == 66 || tileID >= 94 && tileID <= 98) {
			return true;
		}
		
		return false;
	}
}
