using UnityEngine;

/// <summary>
/// A whale that leaps up out of its tile and sinks back, over and over while moving is set.
/// </summary>
public class WhaleJumpScript : MonoBehaviour {
	// Reference to the starting position.
	private Vector3 startPos;
	// Reference to the initial rotation.
	private Quaternion startRotation;
	// Reference to the moving state.
	private bool isMoving;
	//reference to rising speed:
	private float slidingUpSpeed = 25;
	//reference to falling speed:
	private float slidingDownSpeed = 50;
	//reference to the height of the leap:
	private float slidingRange = 6;
	//reference to sliding up status
	private bool slidingUp = true;

	void Start ()
	{
		isMoving = false;
		// Store the starting position of the GameObject.
		startPos = transform.position;
		// Store the starting rotation.
		startRotation = transform.rotation;
	}

	//
	//reset the whale information
	//
	public void ResetPosition()
	{
		isMoving = false;
		slidingUp = true;
		transform.position = startPos;
		transform.rotation = startRotation;
	}

	public void SetMoving(bool isMove){
		isMoving = isMove;
	}

	// Update is called once per frame
	void Update () {
		if(isMoving){
			// Rises slidingRange above the start, then falls back to it and leaps again.
			float y = transform.position.y;
			if(slidingUp){
				y += slidingUpSpeed * Time.deltaTime;
				if(y >= startPos.y + slidingRange){
					y = startPos.y + slidingRange;
					slidingUp = false;
				}
			} else {
				y -= slidingDownSpeed * Time.deltaTime;
				if(y <= startPos.y){
					y = startPos.y;
					slidingUp = true;
				}
			}
			transform.position = new Vector3(transform.position.x, y, transform.position.z);
		}
	}
}
