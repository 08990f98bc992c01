/*
 * A loading screen that starts loading the in-game scene asynchronously as soon as it starts.
 * UpdateDUD holds a dot animation and a spinning progress picture, and LoadTheLevel is a coroutine
 * that would start the load a second way.
 */
using UnityEngine;
using System.Collections;

public class LoadingSceneScript : MonoBehaviour {
	AsyncOperation ao;
	
	bool firstRun = true;
	float animateTimer;
	float animateDelay = 0.6f;
	
	public Transform progressPic;
	
	public Transform loading3DText;
	TextMesh loadingTextMesh;
	
	int dotCount;
	
	private string loadText = string.Empty;
	private int frameCheckCounter;
	// Use this for initialization
	void Start () {
		// The TextMesh is looked up by type name and must be on loading3DText.
		loadingTextMesh = (TextMesh)loading3DText.GetComponent("TextMesh");
		
		Application.LoadLevelAsync(GlobalSettings.SCENE_INGAME);
	}
	
	IEnumerator LoadTheLevel()
	{
		ao = Application.LoadLevelAsync(GlobalSettings.SCENE_INGAME);
		yield return 0;
	}
	
	// Update is called once per frame
	void Update () {	
	}
	
	void UpdateDUD()
	{
	    if (firstRun)
        {
            firstRun = false;
            StartCoroutine(LoadTheLevel());
        }
		
		animateTimer += Time.deltaTime;
		if(animateTimer > animateDelay)
		{
			dotCount += 1;
			
			// Counts 1–3 set one to three dots. Count 4 only resets to 0, so "Loading..." is held
			// for one extra period.
			if(dotCount == 1)
			{
				loadText = "Loading.";	
			}
			else if(dotCount == 2)
			{
				loadText = "Loading..";		
			}
			else if(dotCount == 3)
			{
				loadText = "Loading...";	
			}
			else if(dotCount == 4)
			{
				dotCount = 0;
			}
			
			animateTimer = 0;
		}
		
		loadingTextMesh.text = loadText;
		
		// Spins the picture 150 degrees per second around its y axis.
		progressPic.Rotate(0, (150 * Time.deltaTime), 0);
		
	}
	
}
