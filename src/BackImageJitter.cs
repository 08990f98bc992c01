/*
 * Every 0.1 s, shifts the texture offset and the z rotation by small random amounts so the image
 * jitters.
 */
using UnityEngine;

public class BackImageJitter : MonoBehaviour
{
	Material mainMaterial;
	float frameTimer = 0f;
	float frameDelay = 0.1f;

	// Use this for initialization
	void Start ()
	{
		mainMaterial = transform.renderer.material;
	}
	
	// Update is called once per frame
	void Update ()
	{
		frameTimer += Time.deltaTime;
		
		if (frameTimer >= frameDelay) {
			frameTimer = 0f;
			
			float x = Random.value * 0.005f;
			float y = Random.value * 0.005f;
			
			mainMaterial.mainTextureOffset = new Vector2 (x, y);
			// x is at most 0.005, so the tilt stays under 0.25 degrees.
			transform.rotation = Quaternion.Euler (0f, 0f, x * 50f);
		}
	}
}
