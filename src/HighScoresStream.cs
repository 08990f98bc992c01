/*
 * Downloads the text at fileUrl when the component starts, logging download progress every frame
 * until the request completes.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class HighScoresStream : MonoBehaviour
{
	public string fileUrl;
	public GUITexture progressImage;

	public HighScoresStream ()
	{
		fileUrl = "http://www.scoreboard.example/HIGH_SCORES.txt";
	}

	public virtual IEnumerator Start ()
	{
		WWW stream = new WWW ( fileUrl );
		while (!stream.isDone) {
			Debug.Log ( "PROGRESS:" + stream.progress );
			// Yielding null resumes the coroutine on the next frame.
			yield return null;
		}
	}

	public virtual void Main ()
	{
	}
}
