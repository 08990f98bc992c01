/*
 * Controls a hanging object that drops and plays a one-shot animation after SetFalling(true).
 * While it falls, Update moves it down 20 units per second and steps through four sprite frames
 * every frameDelay, holding on the last frame. ResetPosition restores the start transform and
 * redraws frame 0.
 */
using UnityEngine;

public class CliffHangerScript : MonoBehaviour
{
	Vector3 rotationCenter;
	Quaternion startRotation;
	float slidingDownSpeed = 50f;
	float slidingRange = 6f;
	int currentFrameIndex = 0;
	int numberOfFrames;
	Vector3 startPos;
	bool isFalling = false;
	float animationTimer = 0f;

	// Use this for initialization
	void Start ()
	{
		startPos = transform.position;
		
		startRotation = transform.rotation;

		rotationCenter = transform.position;

		currentFrameIndex = 0;
		// Starting the timer at frameDelay makes the first falling Update advance straight to
		// frame 1.
		animationTimer = frameDelay;
		DrawFrame (animationFrames [currentFrameIndex]);
	}

	void DrawFrame (int frameToDraw)
	{
		float tileStartX = 0;
		float tileStartY = 0;
		float nTilePixelWidth = tileWidth;
		float nTilePixelHeight = tileHeight;
		
		int col = frameToDraw % (int)tilesAcross;
		int row = frameToDraw / (int)tilesAcross;
		
		tileStartX = col * nTilePixelWidth;
		tileStartY = row * nTilePixelHeight;
		
		nTilePixelWidth = tileStartX + tileWidth;
		nTilePixelHeight = tileStartY + tileHeight;
		
		// Frame 0 gives an offset of (0, 146/256 ≈ 0.57) and a scale of (1, 110/256 ≈ 0.43).
		// renderer.material gives this object its own material instance, so other objects are not
		// affected.
		transform.renderer.material.mainTextureOffset = new Vector2 (tileStartX / tileSheetPixelWidth, (tileSheetPixelWidth - nTilePixelHeight) / tileSheetPixelWidth);
		transform.renderer.material.mainTextureScale = new Vector2 ((nTilePixelWidth - tileStartX) / tileSheetPixelWidth, (nTilePixelHeight - tileStartY) / tileSheetPixelWidth);
	}
	
	public void SetFalling (bool falling)
	{
		isFalling = falling;
		// Every call also marks the object as moving, whatever value is passed.
		isMoving = true;
	}
	
	public bool IsFalling ()
	{
		return isFalling;
	}
	
	public void ResetPosition ()
	{
		isFalling = false;
		isMoving = false;
		transform.position = startPos;
		transform.rotation = startRotation;
		
		currentFrameIndex = 0;
		animationTimer = frameDelay;
		DrawFrame (animationFrames [currentFrameIndex]);
	}
	
	public void SetMoving (bool isMove)
	{
		isMoving = isMove;
	}
	
	bool slidingUp = true;
	int[] animationFrames = new int[] { 0, 1, 2, 3 };
	bool isMoving = true;
	
	public float frameDelay = 0.05f;
	public float tileWidth = 256f;
	public float tileHeight = 110f;
	public float tileSheetPixelWidth = 256f;
	public float tilesAcross = 2f;
	
	// Update is called once per frame
	void Update ()
	{
		if (!isFalling) {
		} else {
			transform.Translate (new Vector3 (0f, -20f * Time.deltaTime, 0f));
		}
		
		if (isFalling) {
			animationTimer += Time.deltaTime;
			
			if (animationTimer > frameDelay) {
				
				animationTimer = 0f;
				currentFrameIndex++;
				
				if (currentFrameIndex >= animationFrames.Length) {
					// Clamping to the last index makes the animation play once and hold instead of
					// looping.
					currentFrameIndex = animationFrames.Length - 1;
				}
			}
			
			DrawFrame (animationFrames [currentFrameIndex]);
		}
	}
}
