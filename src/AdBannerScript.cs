/*
 * Shows a full-screen ad banner with a back button and a get-it button. Update either polls for a
 * new tap or, while a press is pending, runs a short highlight timer. A tap is resolved by
 * raycasting into the scene and comparing the hit transform with each button; a hit tints that
 * button and records its ID. When the timer expires, the colours reset and the recorded action
 * runs: back calls into the owning menu script, and get-it opens the address chosen in Start.
 */
using UnityEngine;

public class AdBannerScript : MonoBehaviour
{
	public enum AdGame
	{
		AD_GAME_IHZ = 0,
		AD_GAME_BMX
	}
	
	public Camera adBannerCamera;
	/// <summary>
	/// Button IDs stored in currentButtonID; its starting value of -1 matches neither button.
	/// </summary>
	private int BUTTON_BACK = 0;
	private int BUTTON_GET_IT = 1;
	public Transform mainMenuBackground;
	public Transform mainMenuBackButton;
	public Transform mainMenuGetItButton;
	private bool tappedOutsideButtons;
	/// <summary>
	/// Seconds a pressed button stays tinted before its action fires; 0.2 s is about 12 frames at
	/// 60 fps.
	/// </summary>
	private float buttonPressedDelay = 0.2f;
	private float buttonPressedTimer = 0f;
	private Color buttonPressedColor = new Color (0.6f, 0.6f, 0.6f, 1f);
	private Color buttonReleasedColor = Color.white;
	private bool buttonPressed = false;
	private int currentButtonID = -1;
	private string gameURL = string.Empty;
	public static int rotationCount = 0;
	public MenuScript_A callbackMenuScript;
	/// <summary>
	/// No method here assigns it, so it keeps the default AD_GAME_IHZ and Start picks
	/// skaterFreeUrl.
	/// </summary>
	private AdGame currentAdGame;
	public GameObject soundButtonPress;

	// Use this for initialization
	void Start ()
	{
		// On the taller iPhone 5 aspect, the background is widened by 20% on x and 4% on z and
		// moved down 8 units.
		if (GlobalSettings.IsIphone5Aspect ()) {
			mainMenuBackground.localScale = new Vector3 (mainMenuBackground.localScale.x * 1.2f, mainMenuBackground.localScale.y, mainMenuBackground.localScale.z * 1.04f);
			mainMenuBackground.position = new Vector3 (mainMenuBackground.position.x, mainMenuBackground.position.y - 8f, mainMenuBackground.position.z);
		} else {
		}
		
		GlobalSettings.SetTransformRelativeToCorner (GlobalSettings.GUICorner.CORNER_TOP_LEFT, 35f, 35f, mainMenuBackButton, adBannerCamera);
		gameURL = (currentAdGame == AdGame.AD_GAME_BMX) ? GlobalSettings.bmxFreeUrl : GlobalSettings.skaterFreeUrl;
	}

	// Update is called once per frame
	void Update ()
	{
		if (buttonPressed) {
			UpdateButtonPressed ();
		} else {
			CheckForButtonPress ();
		}
	}
	
	void PlayAudio (GameObject audioObj)
	{
		if (GlobalSettings.soundEnabled) {
			audioObj.audio.volume = GlobalSettings.soundVolume / 100 * 1f;
			audioObj.audio.Play ();
		}
	}
	
	bool CheckForButtonPress ()
	{
		tappedOutsideButtons = false;
		
		
		// Only the frame in which the button goes down counts, so holding it does not repeat the
		// press.
		if (Input.GetButtonDown ("Fire1")) {
			
			if (CheckButtonHit (mainMenuBackButton)) {
				OnButtonPressed (BUTTON_BACK);
			} else if (CheckButtonHit (mainMenuGetItButton)) {
				OnButtonPressed (BUTTON_GET_IT);
			} else {
				tappedOutsideButtons = true;
			}
			
			// The click sound plays only when one of the two buttons was hit.
			if (!tappedOutsideButtons) {
				PlayAudio (soundButtonPress);
			}
			
			tappedOutsideButtons = false;
			// Restarting the timer here gives the tint its full delay before UpdateButtonPressed
			// acts.
			buttonPressedTimer = 0f;
			return true;
		}
		
		return false;
	}
	
	void ResetButtonColours ()
	{
		mainMenuBackButton.renderer.material.color = buttonReleasedColor;
		
		mainMenuGetItButton.renderer.material.color = buttonReleasedColor;
		
		buttonPressed = false;
	}
	
	void UpdateButtonPressed ()
	{
		buttonPressedTimer += Time.deltaTime;
		
		// The action fires once, because ResetButtonColours clears buttonPressed and Update goes
		// back to polling on the next frame.
		if (buttonPressedTimer >= buttonPressedDelay) {
			ResetButtonColours ();
			
			buttonPressedTimer = 0f;
			
			if (currentButtonID == BUTTON_BACK) {
				callbackMenuScript.CloseADBanner();
			} else if (currentButtonID == BUTTON_GET_IT) {
				Application.OpenURL (gameURL);
			}
		}
	}
	
	void OnButtonPressed (int buttonID)
	{
		if (buttonID == BUTTON_BACK) {
			mainMenuBackButton.renderer.material.color = buttonPressedColor;
		} else if (buttonID == BUTTON_GET_IT) {
			mainMenuGetItButton.renderer.material.color = buttonPressedColor;
		}
		
		currentButtonID = buttonID;
		buttonPressed = true;
	}
	
	bool CheckButtonHit (Transform buttonCheck)
	{
		Vector2 mousePos = Input.mousePosition;
		RaycastHit hit;
		
		// Uses Camera.main rather than adBannerCamera, and only the nearest collider is compared,
		// so anything in front of a button blocks its hit.
		if (Physics.Raycast (Camera.main.ScreenPointToRay (mousePos), out hit)) {
			if (hit.transform.Equals (buttonCheck)) {
				return true;
			}
		}
		
		return false;
	}
}
