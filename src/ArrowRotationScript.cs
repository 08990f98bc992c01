/*
 * Spins the object about its y axis at 375 degrees per second while it is visible.
 */
using UnityEngine;

public class ArrowRotationScript : MonoBehaviour
{
	void Start ()
	{
		
	}
	
	void Update ()
	{
		if (transform.renderer != null && transform.renderer.isVisible) {
			transform.Rotate (new Vector3 (0f, 375f * Time.deltaTime, 0f));
		}
	}
}
