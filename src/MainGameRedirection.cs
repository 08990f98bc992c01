/*
 * A loading screen that waits one frame, starts loading the in-game scene asynchronously on the
 * next Update, and then animates a dot counter in a text mesh on each later frame.
 */
using UnityEngine;

public class MainGameRedirection : MonoBehaviour {
	
	
	private bool firstRun = false;
	private bool startedLoad = false;
	private bool showLoadingMenu = false;
	
	private int dotCount = 0;
	
	TextMesh loadingTextMesh;
	public Transform loadingPanel3DText;
	
	/// <summary>
	/// Starting at 0.2 makes the first text change come 0.2 seconds after animation begins, not a
	/// full delay.
	/// </summary>
	private float animateTimer = 0.2f;
	private float animateDelay = 0.4f;
	
	private string loadText = "Loading.";
	// Use this for initialization
	void Start () {
		
		loadingTextMesh = (TextMesh)loadingPanel3DText.GetComponent("TextMesh");
	
	}
	
	// Update is called once per frame
	void Update () {
		// The first Update only sets the flag, so at least one frame is drawn before loading
		// begins.
		if(firstRun == false)
		{
			firstRun = true;
		}
		else 
		{
			if(startedLoad == false)
			{
				startedLoad = true;
				Application.LoadLevelAsync(GlobalSettings.SCENE_INGAME);
			}
			else
			{
				UpdateLoadingMenu();
			}
		}
	}
	
	void UpdateLoadingMenu()
	{
		animateTimer += Time.deltaTime;
		if(animateTimer > animateDelay)
		{
			dotCount += 1;
			
			// Text cycles from two dots to four, then to no dots with the count reset, repeating
			// every 0.4 seconds.
			if(dotCount == 1)
			{
				loadText = "Loading..";	
			}
			else if(dotCount == 2)
			{
				loadText = "Loading...";		
			}
			else if(dotCount == 3)
			{
				loadText = "Loading....";	
			}
			else if(dotCount == 4)
			{
				loadText = "Loading";
				dotCount = 0;
			}
			
			animateTimer = 0;
		}
		
		loadingTextMesh.text = loadText;
	}
}
