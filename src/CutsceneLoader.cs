/*
 * Loads the in-game scene as soon as this component starts.
 */
using UnityEngine;

public class CutsceneLoader : MonoBehaviour
{
	void Start ()
	{
		Application.LoadLevel (GlobalSettings.SCENE_INGAME);
	}
	
	void Update ()
	{
	}
}
