/*
 * Swings the object in a circle around a point 10 units to its left, at 200 degrees per second,
 * while isMoving is true, which is the default. SetMoving pauses or resumes the swing.
 */
using UnityEngine;

public class GhoulScript : MonoBehaviour
{
	Vector3 rotationCenter;
	Quaternion startRotation;
	float slidingUpSpeed = 25f;
	float slidingDownSpeed = 20f;
	float slidingRange = 6f;

	Vector3 startPos;

	// Use this for initialization
	void Start ()
	{
		startPos = transform.position;
		
		startRotation = transform.rotation;

		// The pivot is fixed in Start, so ResetPosition restores the transform but keeps the same
		// pivot.
		rotationCenter = new Vector3 (transform.position.x - 10f, transform.position.y, transform.position.z);
	}
	
	public void ResetPosition ()
	{
		transform.position = startPos;
		transform.rotation = startRotation;
	}
	
	bool slidingUp = true;
	bool isMoving = true;

	public void SetMoving (bool isMove)
	{
		isMoving = isMove;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (isMoving) {
			transform.RotateAround (rotationCenter, Vector3.forward, 200f * Time.deltaTime);
		}
	}
}
