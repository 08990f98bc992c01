/*
 * Remembers the object's starting position and rotation on Start so ResetPosition can put it back
 * there.
 */
using UnityEngine;

 public class Scooter : MonoBehaviour {
	Quaternion startRotation;
	Vector3 startPos;
	public bool isSlow;

	void Start() {
		this.startPos = transform.position;
		this.startRotation = transform.rotation;
	}

	public void ResetPosition() {
		transform.position = this.startPos;
		transform.rotation = this.startRotation;
	}

}
