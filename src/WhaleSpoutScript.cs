using UnityEngine;

/// <summary>
/// The sequence holds a dive and a spout back to back and loops over both.
/// </summary>
public class WhaleSpoutScript : MonoBehaviour {
	// Reference to the rotation center.
	private Vector3	rotationCenter;
	// Reference to the initial rotation.
	private Quaternion startRotation;
	// Reference to the current index of the current frame.
	private int	currentFrameIndex;
	// Reference to the starting position.
	private Vector3	startPos;
	// Reference to the moving state.
	private bool isMoving;
	//reference to the falling state
	private bool isFalling;
	//reference to falling speed:
	private float slidingDownSpeed = 50;
	//reference to sliding move range:
	private float slidingRange = 6;
	//reference to sliding up status
	private bool slidingUp = true;
	//reference to whale's animation action:
	private int[] animationFrames = new int[] { 
	//dive:(9-7)
	9, 0, 1, 2, 3, 4, 5, 6, 7, 6, 5, 4, 3, 2, 1, 0,
	//spout:(7-9)
	9, 0, 1, 2, 3, 2, 1, 0, 9
	};
	// Reference to the time for the next frame to display.
	public float frameDelay = 0.05f;// (1/20th)
	// Reference to the width of an individual tile.
	public float tileWidth = 128;
	// Reference to the height of an individual tile.
	public float tileHeight = 128;
	// Reference to the width of the texture.
	public float tileSheetPixelWidth = 512;
	//reference to the number of tiles across the sheet.
	public float tilesAcross = 4;
	// Reference to the animation timer.
	private float animationTimer;
	// Reference to the number of frames in the animation frame array.
	private int	numberOfFrames;
	/// <summary>
	/// rotationCenter is stored here but not read in the shown code.
	/// </summary>
	void Start ()
	{
		isMoving = false;
		// Store the starting position of the GameObject.
		startPos = transform.position;
		// Store the starting rotation.
		startRotation = transform.rotation;
		// Store the center of rotation.
		rotationCenter = transform.position;
		// Reset the current animation frame.
		currentFrameIndex = 0;
		//animationTimer
		animationTimer = frameDelay;
		// Draw the current frame.
		DrawFrame( animationFrames[ currentFrameIndex ]);
	}
	
	//
	//update the texture of the whale tile sheet
	//
	private void DrawFrame(int frameToDraw)
	{
		// Reference to the starting X point of the tile.
		float tileStartX = 0.0f;
		// Reference to the starting Y point of the tile.
		float tileStartY = 0.0f;
		// Reference to the ending X point of the tile.
		float tileEndX = 0.0f;
		// Reference to the ending Y point of the tile.
		float tileEndY = 0.0f;
		
		// Frames are numbered left to right, top to bottom; frame 9 with 4 across is column 1, row
		// 2.
		int tileIndexX = frameToDraw % (int)tilesAcross;
		int	tileIndexY = frameToDraw / (int)tilesAcross;
		
		// Calculate the starting X point of the tile.
		tileStartX = tileIndexX * tileWidth;
		// Calculate the starting Y point of the tile.
		tileStartY = tileIndexY * tileHeight;
		// Calculate the ending X point of the tile.
		tileEndX = tileStartX + tileWidth;
		// Calculate the ending Y point of the tile.
		tileEndY = tileStartY + tileHeight; 
		
		// Set the texture coordinates of the mesh to display.
		this.transform.renderer.material.mainTextureOffset = new Vector2( tileStartX / tileSheetPixelWidth, ( tileSheetPixelWidth - tileEndY) / tileSheetPixelWidth);
		// Set the texture width and height to display.
		this.transform.renderer.material.mainTextureScale = new Vector2 ( ( tileEndX - tileStartX ) / tileSheetPixelWidth, (tileEndY - tileStartY) / tileSheetPixelWidth);
	}
	//
	//reset the whale information
	//
	public void ResetPosition()
	{
		//set moving state to false
		isMoving = false;
		// Restore the starting position of the GameObject.
		transform.position = startPos;
		// Restore the starting rotation.
		transform.rotation = startRotation;
		// Reset the current animation frame.
		currentFrameIndex = 0;
		//animationTimer
		animationTimer = frameDelay;
		// Draw the current frame.
		DrawFrame( animationFrames[ currentFrameIndex ]);
	}
	/// <summary>
	/// Only toggles the flag; it does not reset the frame or timer.
	/// </summary>
	public void SetMoving(bool isMove){
		isMoving = isMove;
	}
	public bool IsMoving(){
		return isMoving;
	}
	
	// Update is called once per frame
	void Update () {
		// When not moving the timer and index hold their values, so the animation resumes where it
		// stopped.
		if(isMoving){
			//1.update animation
            animationTimer += Time.deltaTime;
            // The timer is zeroed rather than reduced by frameDelay, so leftover time is dropped
            // and a long frame advances only one step.
            if (animationTimer > frameDelay)
            {
            	// Reset the timer.
                animationTimer = 0;
                // Move to the next frame.
                currentFrameIndex++;
                // Make sure you haven't gone beyond the number of frames.
                if (currentFrameIndex >= animationFrames.Length)
                {
                	// Set back to zero.
                	currentFrameIndex = 0;
                }
            }
			// Redraws every frame while moving, even when the index did not change.
			DrawFrame(animationFrames[currentFrameIndex]);
		}
	}
}
