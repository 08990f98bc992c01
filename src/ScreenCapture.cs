/*
 * While recording is toggled on with the Y key, saves a PNG screenshot every frame into a folder
 * created at start whose name is not yet taken on disk.
 */
using UnityEngine;
using System;
using System.IO;

[Serializable]
public class ScreenCapture : MonoBehaviour
{
	public string folder;

	private int frameRate;

	public bool recordingScreenDump;

	public int count;

	private string realFolder;

	public ScreenCapture ()
	{
		folder = "ScreenshotFolder";
		frameRate = 120;
		realFolder = string.Empty;
	}

	public virtual void Start ()
	{
		// Fixing the capture frame rate makes game time advance by a set step per frame, however
		// slowly screenshots save.
		Time.captureFramerate = frameRate;
		realFolder = folder;
		
		count = 1;
		// If ScreenshotFolder and ScreenshotFolder1 exist, the loop stops at ScreenshotFolder2.
		while ( Directory.Exists ( realFolder ) ) {
			realFolder = folder + count;
			count++;
		}
		
		Directory.CreateDirectory ( realFolder );
	}

	public virtual void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Y)) {
			recordingScreenDump = !recordingScreenDump;
		}
		
		if (recordingScreenDump) {
			// Each file is named by Time.frameCount, padded to at least four digits.
			string filename = String.Format ( "{0}/{1:D04} shot.png", realFolder, Time.frameCount );
			Application.CaptureScreenshot ( filename );
		}
	}

	public virtual void Main ()
	{
	}
}
