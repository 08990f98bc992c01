/*
 * Spins a saw about its z axis while moving is switched on, and can snap it back to the position
 * and rotation it had when the scene started.
 */
using UnityEngine;

public class SawScript : MonoBehaviour {
	Vector3 rotationCenter;
	Quaternion startRotation;
	Vector3 startPos;
	float slidingUpSpeed = 25.0f;
	float slidingDownSpeed = 20.0f;
	float slidingRange = 6.0f;
	bool slidingUp = true;
	bool isMoving = true;
	void Start () {
		this.startPos = transform.position;
		this.startRotation = transform.rotation;
		rotationCenter = new Vector3(transform.position.x - 10f, transform.position.y, transform.position.z);
	}
	
	public void ResetPosition() {
		transform.position = this.startPos;
		transform.rotation = this.startRotation;
	}

	public void SetMoving(bool isMove) {
		isMoving = isMove;
	}

	/// <summary>
	/// Scaling by Time.deltaTime makes the spin 200 degrees per second whatever the frame rate.
	/// </summary>
	void Update () {
		if (isMoving) {
			transform.Rotate(new Vector3(0, 0, 200*Time.deltaTime));

		}
	}
}
