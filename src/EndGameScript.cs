/*
 * Runs the end-of-game credits screen. Start scales the background, moves the loading hourglass
 * offscreen, starts menu music if none is already playing, and fills the credits text and its
 * shadow copies. Update waits pauseDelay seconds and then scrolls the credits upward. A tap, or
 * the scroll running for timeToScrollAll seconds, shows the hourglass and sets a flag, so the menu
 * scene loads on the next frame, after a frame with the hourglass shown has been drawn.
 */
using UnityEngine;

public class EndGameScript : MonoBehaviour
{

	public Transform loadingHourglass;
	public GameObject soundButtonPress;
	public GameObject soundMenuMusic;

	public Transform textTitle;
	public Transform textBody;
	public Transform textTitleShadow;
	public Transform textBodyShadow;
	public Transform scrollingTextParent;
	public Transform endgameBackground;

	bool loadMenuNextFrame = false;
	TextMesh titleMesh;
	TextMesh bodyMesh;
	TextMesh titleMeshShadow;
	TextMesh bodyMeshShadow;

	float pauseDelay = 2.8f;
	float pauseTimer = 0f;
	/// <summary>
	/// After the pause, the credits scroll at 0.7 units per second, so 41 s of scrolling moves them
	/// about 28.7 units before the menu loads.
	/// </summary>
	float timeToScrollAll = 41f;
	float timeSinceStart = 0f;
	bool pauseFinished = false;
	bool firstLoad = true;
	bool startMenuMusic = false;

	public bool IsIpodMusicPlaying ()
	{
		return false;
	}

	// Use this for initialization
	void Start ()
	{
		if (GlobalSettings.scoreLagIssues) {
			GlobalSettings.SynchAchievements (true);
		}

		if (GlobalSettings.IsIphone5Aspect ()) {
			endgameBackground.localScale = new Vector3 (1.3f * endgameBackground.localScale.x, 1f * endgameBackground.localScale.y, 1f * endgameBackground.localScale.z);
		}

		GlobalSettings.SetTransformRelativeToCorner (GlobalSettings.GUICorner.CORNER_TOP_RIGHT, 1f, 1f, loadingHourglass, Camera.main);

		// The second call does nothing, because the -200 check skips a transform that is already
		// hidden.
		HideGUIButton (loadingHourglass);
		HideGUIButton (loadingHourglass);
	
		// Music starts only if no menu track is stored or the stored one is silent, so music
		// carried over from another scene keeps playing.
		if (GlobalSettings.soundMenuMusic != null) {
			if (GlobalSettings.soundMenuMusic.audio.isPlaying) {
				startMenuMusic = false;
			} else {
				startMenuMusic = true;
			}
		} else {
			startMenuMusic = true;
		}

		if (startMenuMusic && GlobalSettings.soundEnabled && !IsIpodMusicPlaying ()) {
			GlobalSettings.soundMenuMusic = soundMenuMusic;
			soundMenuMusic.audio.Play ();
			// DontDestroyOnLoad keeps this music object alive across scene loads, and storing it
			// in GlobalSettings lets the check above find it later.
			DontDestroyOnLoad (GlobalSettings.soundMenuMusic);
		}

		endgameBackground.renderer.material.color = new Color (0.8f, 0.8f, 0.8f, 1f);

		titleMesh = (TextMesh)textTitle.GetComponent ("TextMesh");
		bodyMesh = (TextMesh)textBody.GetComponent ("TextMesh");

		titleMeshShadow = (TextMesh)textTitleShadow.GetComponent ("TextMesh");
		bodyMeshShadow = (TextMesh)textBodyShadow.GetComponent ("TextMesh");

		textTitleShadow.renderer.material.color = new Color (0f, 0f, 0f, 1f);
		bodyMeshShadow.renderer.material.color = new Color (0f, 0f, 0f, 1f);

		// Credits text; the shadow meshes receive copies of the same strings just below.
		bodyMesh.text = 
			"Stickman Snowboarder - (c) Example Studio 2012" +
			"\n\n\n\n" +
			"Published by Example Publishing Pty Ltd\n" +
			"visit publisher.example for more great games" +
			"\n\n\n\n" +
			"Developed by Example Studio" +
			"\n\n\n" +
			"Programming - Alex Sample\n" +
			"Design - Sam Placeholder\n" +
			"Game Art - Taylor Demo\n" +
			"Music - Jordan Tester\n" +
			"Cinematic - Casey Mock" +
			"\n\n\n\n" +
			"Beta Testers:\n" +
			"Pat Able              Robin Baker\n" +
			"Morgan Sample                Jo Cole\n" +
			"Drew Fisher            Jamie Dale\n" +
			"Riley Evans            Quinn Foster\n" +
			"Avery Grant                Blake Hunter\n" +
			"Cameron Irwin           Dana Jones" +
			"\n\n\n\n" +
			"\n" + 
			"Example Studio thanks:\n" +
			"Casey Mock, Morgan Sample, the team at Prime31\n" +
			"Emery Knight, Finley & Harper Lane\n" +
			"Hayden Moss, Jesse North, Kai Olsen at Example Partner\n" +
			"Logan Price, Kim & Terry Sample, Blake Hunter\n" +
			"Parker & Reese Quill, Rowan & Sky Reed\n" +
			"Shay & Toby Stone, Uri and Val Tate\n" +
			"Wren Upton, Xan Vale, Yael West\n" +
			"skateboard.example, Drew Fisher, Zion Young\n" +
			"Example Cafe, Example Bar, Anyone else we forgot...\n" +
			"\n\n\n\n\n\n\nKeep Riding...";
		bodyMeshShadow.text = bodyMesh.text;
		titleMeshShadow.text = titleMesh.text;
	}

	void PlayAudio (GameObject audioObj)
	{
		if (GlobalSettings.soundEnabled) {
			audioObj.audio.volume = GlobalSettings.soundVolume / 100 * 1f;
			audioObj.audio.Play ();
		}
	}
	
	void HideGUIButton (Transform buttonToHide)
	{
		// Hiding moves x by -99999 and showing moves it back. The -200 threshold means repeated
		// hides or shows never stack.
		if (buttonToHide.position.x > -200f) {
			buttonToHide.position = new Vector3 (buttonToHide.position.x - 99999f, buttonToHide.position.y, buttonToHide.position.z);
		}
	}
	
	void ShowGUIButton (Transform buttonToShow)
	{
		if (buttonToShow.position.x < -200f) {
			buttonToShow.position = new Vector3 (buttonToShow.position.x + 99999f, buttonToShow.position.y, buttonToShow.position.z);
		}
	}

	// Update is called once per frame
	void Update ()
	{	
		if (firstLoad) {
			firstLoad = false;
		}

		if (!pauseFinished) {
			pauseTimer += Time.deltaTime;

			if (pauseTimer > pauseDelay) {
				pauseFinished = true;
			}
		} else {

			timeSinceStart += Time.deltaTime;

			scrollingTextParent.Translate (0f, 0.7f * Time.deltaTime, 0f);
		}


		// Checked before input, so the load happens on the frame after the tap or timeout, and
		// further taps are ignored once the flag is set.
		if (loadMenuNextFrame) {
			Application.LoadLevel (GlobalSettings.SCENE_MENU_A);
		} else if (Input.GetButtonDown ("Fire1")) {
			ShowGUIButton (loadingHourglass);
			loadMenuNextFrame = true;
			PlayAudio (soundButtonPress);
		} else if (timeSinceStart > timeToScrollAll) {
			ShowGUIButton (loadingHourglass);
			loadMenuNextFrame = true;
		}
	}
}
