/*
 * Saves its start transform and restores it in ResetPosition; isSlow is only stored.
 */
using UnityEngine;

public class FallingObject : MonoBehaviour
{
	Quaternion startRotation;
	Vector3 startPos;
	public bool isSlow = false;
	
	void Start ()
	{
		startPos = transform.position;
		
		startRotation = transform.rotation;
	}
	
	
	public void ResetPosition ()
	{
		transform.position = startPos;
		transform.rotation = startRotation;
	}
}
