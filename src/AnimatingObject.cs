/*
 * Plays a looping sprite animation by moving the texture offset and scale across a tile sheet.
 * Update steps to the next entry of animationFrames every frameDelay seconds and wraps to the
 * start, and DrawFrame turns the frame number into a column and row and sets the UV rectangle.
 */
using UnityEngine;

public class AnimatingObject : MonoBehaviour
{
	public int[] animationFrames;
	private int numberOfFrames;
	private int currentFrameIndex = 0;
	private float animationTimer = 0f;
	
	public float frameDelay = 0.05f;
	public float tileWidth = 83f;
	public float tileHeight = 110f;
	public float tileSheetPixelWidth = 256f;
	public float tilesAcross = 2f;

	// Use this for initialization
	void Start ()
	{
		numberOfFrames = animationFrames.Length;
	}
	
	// Update is called once per frame
	void Update ()
	{
		animationTimer += Time.deltaTime;
		
		if (animationTimer > frameDelay) {
			
			animationTimer = 0f;
			currentFrameIndex++;
			
			if (currentFrameIndex >= animationFrames.Length) {
				currentFrameIndex = 0;
			}
		}
		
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
		
		// With the defaults (83x110 tiles, 2 across, 256-pixel sheet), frame 3 is col 1, row 1,
		// giving an x offset of 83/256 ≈ 0.324 and a y offset of (256-220)/256 ≈ 0.141, so rows
		// count from the top. The sheet width is used for both axes, and changing sharedMaterial
		// affects every object that uses this material.
		transform.renderer.sharedMaterial.mainTextureOffset = new Vector2 (tileStartX / tileSheetPixelWidth, (tileSheetPixelWidth - nTilePixelHeight) / tileSheetPixelWidth);
		transform.renderer.sharedMaterial.mainTextureScale = new Vector2 ((nTilePixelWidth - tileStartX) / tileSheetPixelWidth, (nTilePixelHeight - tileStartY) / tileSheetPixelWidth);
	}
}
