/*
 * Runs the level select screen. It builds a grid of level buttons cloned from master objects: 3 by
 * 5 in full builds, 2 by 4 in lite builds. Each slot shows an unlocked or locked variant based on
 * progress in GlobalSettings, and achievement badges are placed over the grid. Start loads the
 * saved progress and settings, picks the location's visuals, builds the grid and badges, and
 * decides which purchase or paging controls appear. Each frame, Update looks for a tap on a known
 * control, tints it and records its ID; after a short delay and a release, UpdateButtonPressed
 * acts on it by loading a level, changing page, or leaving for the main menu. Controls are hidden
 * and shown by shifting their x position rather than deactivating them, and once a scene load
 * starts Update only animates the loading text.
 */
using System;
using UnityEngine;

public class MenuScript_B : MonoBehaviour
{
	/// <summary>
	/// Menu mode IDs compared against currentMenuMode; both values turn on the same camera in
	/// SetMenuMode and are only told apart by that field.
	/// </summary>
	private int MENU_LEVEL_SELECT = 2;
	private int MENU_LEVEL_SELECT_PRO_PACK = 3;
	/// <summary>
	/// Button IDs are matched one by one in CheckForButtonPress, OnButtonPressed and
	/// UpdateButtonPressed through else-if chains, so every ID must stay distinct or the first
	/// match would win; IDs 11 to 25 pair in order with grid slots 0 to 14 and level buttons 1 to
	/// 15.
	/// </summary>
	private int BUTTON_LEVEL_SELECT_1 = 11;
	private int BUTTON_LEVEL_SELECT_2 = 12;
	private int BUTTON_LEVEL_SELECT_3 = 13;
	private int BUTTON_LEVEL_SELECT_4 = 14;
	private int BUTTON_LEVEL_SELECT_5 = 15;
	private int BUTTON_LEVEL_SELECT_6 = 16;
	private int BUTTON_LEVEL_SELECT_7 = 17;
	private int BUTTON_LEVEL_SELECT_8 = 18;
	private int BUTTON_LEVEL_SELECT_9 = 19;
	private int BUTTON_LEVEL_SELECT_10 = 20;
	private int BUTTON_LEVEL_SELECT_11 = 21;
	private int BUTTON_LEVEL_SELECT_12 = 22;
	private int BUTTON_LEVEL_SELECT_13 = 23;
	private int BUTTON_LEVEL_SELECT_14 = 24;
	private int BUTTON_LEVEL_SELECT_15 = 25;
	private int BUTTON_LEVEL_SELECT_BACK = 26;
	/// <summary>
	/// Paging and purchase control IDs; they are also the only controls whose pressed tint
	/// ResetButtonColours clears.
	/// </summary>
	private int BUTTON_LEVEL_SELECT_PAGE_PREV = 43;
	private int BUTTON_LEVEL_SELECT_PAGE_NEXT = 44;
	private int BUTTON_LEVEL_SELECT_BUY_PRO_PACK = 45;
	private int BUTTON_LEVEL_SELECT_BUY_FULL = 46;
	/// <summary>
	/// Start and the handlers dereference most of these references without null checks, so each one
	/// must be set on the scene object before the scene runs.
	/// </summary>
	public Camera levelSelectMenuCamera;
	public Transform levelSelectBackground;
	public Transform levelSelectButtonHighlighted;
	public Material levelSelectBackgroundMaterialLITE;
	public Material levelSelectTitleLITEMaterial;
	public Material levelSelectLocation1Material;
	public Material levelSelectLocation2Material;
	public Material levelSelectLocation3Material;
	public Material levelSelectLocation4Material;
	public Material levelSelectButtonLocation1Material;
	public Material levelSelectButtonLocation2Material;
	public Material levelSelectButtonLocation3Material;
	public Material levelSelectButtonLocation4Material;
	public Transform levelSelectPageNextButton;
	public Transform levelSelectPagePrevButton;
	public Transform levelSelectPageDotPage1;
	public Transform levelSelectPageDotPage2;
	public Transform levelSelectPageDotPageSelected;
	public Transform levelSelectBuyProPackButton;
	public Transform levelSelectBuyFullVersionLITEButton;
	public Transform levelSelectTitle;
	/// <summary>
	/// Master transforms act as templates: each clone takes the master's position plus a grid
	/// offset and the master's rotation, so moving a master moves its whole column and row pattern.
	/// </summary>
	public Transform levelSelectButton_MASTER;
	public Transform levelSelectButtonLocked_MASTER;
	public Transform levelSelectButtonNumber_MASTER;
	public Transform levelSelectButtonNumber_MASTER_Shadow;
	public Transform masterControlsParent;
	public GUIText debugStuff;
	/// <summary>
	/// Per-slot clone arrays sized 15 and indexed as row * 5 + column; Start allocates them, and
	/// the grid builders fill a slot the first time it is needed. The lite grid uses only slots 0
	/// to 7.
	/// </summary>
	private Transform[] levelSelectButtons;
	private Transform[] levelSelectButtonsLocked;
	private Transform[] levelSelectNumbers;
	private Transform[] levelSelectNumberShadows;
	public Transform levelSelectHourglass;
	public Transform achievementTokenMaster;
	public Transform achievementLivesMaster;
	public Transform achievementScoreMaster;
	public Transform levelSelectBackButton;
	public GameObject soundButtonPress;
	public GameObject soundMenuMusicB;
	/// <summary>
	/// Set only by SetMenuMode; LoadInGame and LoadMainMenu centre the loading panel only when it
	/// holds one of the two level select modes.
	/// </summary>
	private int currentMenuMode;
	private int BUTTON_NONE = 0;
	/// <summary>
	/// Pressed tint is 60 percent grey at full alpha; the released colour is plain white.
	/// </summary>
	private Color buttonPressedColor = new Color(0.6f, 0.6f, 0.6f, 1.0f);
	private Color buttonReleasedColor = Color.white;
	private bool notDragging;
	private bool keysEnabled;
	/// <summary>
	/// Counts seconds since the last tap was registered; UpdateButtonPressed compares it with
	/// buttonPressedDelay before acting.
	/// </summary>
	private float buttonPressedTimer;
	private float buttonPressedDelay = 0.2f;
	/// <summary>
	/// OnButtonPressed sets both fields together; buttonPressed stays true until ResetButtonColours
	/// clears it, and while it is true Update does not look for new taps.
	/// </summary>
	private int currentButtonID;
	private bool buttonPressed;
	/// <summary>
	/// Badge clones per grid slot, 15 each to match the full grid; a slot stays null until a badge
	/// for that slot is first earned.
	/// </summary>
	private Transform[] achievementTokenList = new Transform[15];
	private Transform[] achievementLivesList = new Transform[15];
	private Transform[] achievementScoreList = new Transform[15];
	private bool iPadMode;
	private bool confirmPurchase;
	private bool playerClickedOnAchievements;
	private bool playerClickedOnLeaderboards;
	private Texture[] levelSelectBackgroundTextures;
	/// <summary>
	/// Lets Update run the review counter check only on its first frame.
	/// </summary>
	private bool firstRun = true;
	private int callCount = 1;
	private bool debuggingMenu;
	private bool authenticatingThisRound;
	/// <summary>
	/// Timer, period and dot count drive the loading text animation in UpdateLoadingInGame.
	/// </summary>
	private float animateTimer;
	private float animateDelay = 0.6f;
	private int dotCount;
	/// <summary>
	/// Becomes true when a scene load starts and is never cleared here, so from then on Update
	/// skips all input and audio handling.
	/// </summary>
	private bool showLoadingIngame;
	public Transform loadingPanelParent;
	public Transform loadingPanel3DText;
	public Transform loadingPanelProgressPic;
	private TextMesh loadingTextMesh;
	/// <summary>
	/// Text shown until the first 0.6 s tick of the loading animation replaces it.
	/// </summary>
	private string loadText = "Loading";
	private bool startMenuMusic;
	private Transform currentIcon;
	/// <summary>
	/// Labels compared with the text that alertButtonClicked receives; string.Equals is case
	/// sensitive, so they must match the shown button labels exactly.
	/// </summary>
	private string reviewPromptCancelText = "Later";
	private string reviewPromptOKText = "OK!";
	private float timeoutTimer;
	private float timeoutDelay = 40f;
	private bool pausedIpod;
	private int draggingFingerID = -1;
	private bool tappedOutsideButtons;
	private int locationPanelTouchedID;
	/// <summary>
	/// Grid spacing in world units between columns and rows. CreateLiteLevelSelectButtons
	/// overwrites both values, and the badge refresh methods read the current values, so badges
	/// follow whichever layout last ran.
	/// </summary>
	private float levelSelectButtonGapX = 90f;
	private float levelSelectButtonGapY = -80f;
	private bool createdButtons;

	/// <summary>
	/// Ad event handlers are registered for as long as this object is enabled; keep this call
	/// paired with the deregistration in OnDisable.
	/// </summary>
	private void OnEnable()
	{
		AdHelper.RegisterEventHandlers();
	}

	private void OnDisable()
	{
		AdHelper.DeregisterEventHandlers();
	}

    private void Start()
    {
        // Removes any banner on entering the screen; both scene loads below remove it again before
        // leaving.
        AdMobAndroid.destroyBanner();

        // The interstitial shows at most once per session and only for players with no earlier
        // purchase.
        if (!GlobalSettings.HasPurchasedPreviously() && !GlobalSettings.interstitialHasShownOnce)
        {
            GlobalSettings.interstitialHasShownOnce = true;
            AdHelper.AdmobShowInterstitial();
        }
        // When the scoreLagIssues flag is set, achievements are synced again before any are loaded
        // or shown.
        if (GlobalSettings.scoreLagIssues)
        {
            GlobalSettings.SynchAchievements(true);
        }
        // Saved level select data is loaded first because the panel number it supplies is read by
        // the steps below.
        GlobalSettings.LoadLevelSelectUserData();
        // Lite builds without the free full version always open on panel 1.
        if (GlobalSettings.liteMode && (!GlobalSettings.freeFullVersion))
        {
            GlobalSettings.menuCurrentPanelNumber = 1;
        }
        // Counts each entry into this screen and saves the count at once.
        GlobalSettings.timesPlayed++;
        GlobalSettings.SaveTimesPlayed();
        PrepareAudioTrack();
        if (GlobalSettings.HasPurchasedPreviously() == false)
        {
            // Content request is made only for players with no earlier purchase.
            Upsight.sendContentRequest("phmenu2start", false, true, (System.Collections.Generic.Dictionary<string, object>)null);
        }
        // These arrays must exist before SetProPackPage or CreateLevelSelectButtons run further
        // down.
        levelSelectButtons = new Transform[15];
        levelSelectButtonsLocked = new Transform[15];
        levelSelectNumbers = new Transform[15];
        levelSelectNumberShadows = new Transform[15];
        // The loading panel stays hidden until LoadInGame or LoadMainMenu moves it in front of the
        // camera.
        HideGUIButton(loadingPanelParent);
        // Cached here because UpdateLoadingInGame writes to it every frame once loading starts.
        loadingTextMesh = (TextMesh)loadingPanel3DText.GetComponent("TextMesh");
        levelSelectBackgroundTextures = new Texture[4];
        // The shadow master is tinted before CreateLevelSelectButtons clones it further down.
        levelSelectButtonNumber_MASTER_Shadow.renderer.material.color = new Color(0.3f, 0.3f, 0.5f, 1f);
        callCount++;
        // Achievements must be loaded before RefreshAchievements reads them through
        // HasAchievement.
        GlobalSettings.LoadAchievements();
        // Panel 5 keeps the last location number instead of overwriting it.
        if (GlobalSettings.menuCurrentPanelNumber != 5)
        {
            // The location number later indexes the unlock and completion arrays as location minus
            // one, so it must end up between 1 and the array length.
            GlobalSettings.levelSelectCurrentLocationNumber = GlobalSettings.menuCurrentPanelNumber;
        }
        // Turns the camera off so that SetMenuMode, called below, is the single place that turns
        // it back on.
        DisableAllCameras();
        // Parks the hourglass far along z so it stays out of view until a level is chosen.
        levelSelectHourglass.position = new Vector3(levelSelectHourglass.position.x, levelSelectHourglass.position.y, 9999999f);
        GlobalSettings.LoadLevelScores();
        keysEnabled = true;
        createdButtons = true;
        Debug.Log("SETTING MENU B LOCATION MODE: " + GlobalSettings.menuCurrentPanelNumber);
        if (GlobalSettings.GetDeviceScreenWidth() == GlobalSettings.DEVICE_IPAD)
        {
            iPadMode = true;
        }
        // Corner anchoring runs before any hide call below, since hiding works by offsetting x
        // from the current position and a later anchoring would move a hidden control back.
        SetRelativeControlPositions();
        // Pro pack owners rebuild through SetProPackPage, which recreates buttons and badges for
        // the saved page; others always start on page 1.
        if (GlobalSettings.purchasedProPack)
        {
            SetMenuMode(MENU_LEVEL_SELECT_PRO_PACK);
            // The location is set before any buttons are created, because SetMenuLevelSelectMode
            // swaps the button master's material and clones copy the master.
            SetMenuLevelSelectMode(GlobalSettings.menuCurrentPanelNumber);
            SetCurrentProPackPage();
            // Highlighting reads levelSelectButtons, so it has to come after the grid has been
            // built.
            HighlightSelectedLevelButton(GlobalSettings.levelSelectCurrentLocationNumber);
            RefreshAchievements();
            SetProPackPage(GlobalSettings.currentPageNumber);
        }
        else
        {
            SetMenuMode(MENU_LEVEL_SELECT);
            SetMenuLevelSelectMode(GlobalSettings.menuCurrentPanelNumber);
            // Non pro pack players get the single grid built here, followed by the highlight and
            // the badges in the same order as the branch above.
            CreateLevelSelectButtons(1);
            HighlightSelectedLevelButton(GlobalSettings.levelSelectCurrentLocationNumber);
            RefreshAchievements();
        }
        // Chooses the purchase and paging controls by edition. Lite without the free full version
        // shows only the full version button, full builds without the pro pack show only the pro
        // pack button, and pro pack owners hide both buy buttons and keep the paging state that
        // SetProPackPage set.
        if (GlobalSettings.liteMode && (!GlobalSettings.freeFullVersion))
        {
            HideGUIButton(levelSelectPageNextButton);
            HideGUIButton(levelSelectPagePrevButton);
            HideGUIButton(levelSelectPageDotPage1);
            HideGUIButton(levelSelectPageDotPage2);
            HideGUIButton(levelSelectPageDotPageSelected);
            HideGUIButton(levelSelectBuyProPackButton);
            ShowGUIButton(levelSelectBuyFullVersionLITEButton);
        }
        else if (GlobalSettings.purchasedProPack == false)
        {
            HideGUIButton(levelSelectPageNextButton);
            HideGUIButton(levelSelectPagePrevButton);
            HideGUIButton(levelSelectPageDotPage1);
            HideGUIButton(levelSelectPageDotPage2);
            HideGUIButton(levelSelectPageDotPageSelected);
            HideGUIButton(levelSelectBuyFullVersionLITEButton);
            ShowGUIButton(levelSelectBuyProPackButton);
        }
        else
        {
            Debug.Log("PURCHASED PRO PACK ALREADY!");
            HideGUIButton(levelSelectBuyProPackButton);
            HideGUIButton(levelSelectBuyFullVersionLITEButton);
        }
    }

	/// <summary>
	/// Keeps the shared menu track in line with the sound setting; Update calls it every frame as
	/// well as Start.
	/// </summary>
	private void PrepareAudioTrack()
	{
		// The music object is kept across scene loads and stored globally, so later visits reuse
		// the first instance instead of starting a second track.
		if (GlobalSettings.soundMenuMusic == null)
		{
			GlobalSettings.soundMenuMusic = soundMenuMusicB;
			DontDestroyOnLoad(GlobalSettings.soundMenuMusic);
		}
		if (GlobalSettings.soundEnabled)
		{
			// IsIpodMusicPlaying always returns false here, so the stop branch never runs.
			if (IsIpodMusicPlaying())
			{
				GlobalSettings.soundMenuMusic.audio.Stop();
			}
			else if (!GlobalSettings.soundMenuMusic.audio.isPlaying)
			{
				GlobalSettings.soundMenuMusic.audio.Play();
			}
		}
		else
		{
			// With sound off the shared track is stopped, including when it was started by an
			// earlier visit.
			GlobalSettings.soundMenuMusic.audio.Stop();
		}
	}

	/// <summary>
	/// Handles the review prompt's button text: OK opens the review link and saves a count that
	/// stops further prompts, and any other label changes nothing.
	/// </summary>
	private void alertButtonClicked(string buttonText)
	{
		if (buttonText.Equals(reviewPromptOKText))
		{
			Application.OpenURL(GlobalSettings.reviewLink);
			// A very large count keeps the review prompt from ever matching the 0 or 1 checks
			// again.
			GlobalSettings.askedForReviewCount = 999999;
			GlobalSettings.SaveAskedForReviewCount();
		}
		else if (buttonText.Equals(reviewPromptCancelText))
		{
		}
	}

	/// <summary>
	/// Anchors the back button to the top left and the page buttons to the bottom corners of the
	/// menu camera's view, using fixed offsets from each corner.
	/// </summary>
	private void SetRelativeControlPositions()
	{
		GlobalSettings.SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_TOP_LEFT, 42f, 35f, levelSelectBackButton, levelSelectMenuCamera);
		GlobalSettings.SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_BOTTOM_RIGHT, 50f, 32f, levelSelectPageNextButton, levelSelectMenuCamera);
		GlobalSettings.SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_BOTTOM_LEFT, 50f, 32f, levelSelectPagePrevButton, levelSelectMenuCamera);
	}

	/// <summary>
	/// Brings every grid slot in line with the current location's unlock count and with
	/// GlobalSettings.currentPageNumber. It shows or creates either the unlocked button with its
	/// number and shadow, or the locked button, then places the highlight.
	/// </summary>
	private void CreateLevelSelectButtons(int pageNumber)
	{
		// Clones copy the masters' positions, so the masters must sit at their on-screen x while
		// this runs; they are hidden again at the end of each branch.
		ShowGUIButton(masterControlsParent);
		if (GlobalSettings.liteMode && (!GlobalSettings.freeFullVersion))
		{
			// Lite builds use their own 2 by 4 layout, which spans all locations, and skip the
			// highlight logic below.
			CreateLiteLevelSelectButtons();
			Debug.Log("SHOULD BE HIDING LEVEL SELECT BUTTONS HERE!");
			HideGUIButton(masterControlsParent);
		}
		else
		{
			// First level shown on this page, zero based; page 2 with 15 per page starts at index
			// 15, so its first button reads 16.
			int levelIndex = (GlobalSettings.currentPageNumber - 1) * GlobalSettings.numberOfLevelsPerLevelSelectPage;
			int buttonIndex = 0;
			float offsetX = 0f;
			float offsetY = 0f;
			bool locked = true;
			// Rows run 0 to 2 and columns 0 to 4, while buttonIndex counts up to give slot row * 5
			// + column; row 1, column 2 is slot 7.
			for (int i = 0; i < 3; i++)
			{
				// Each row sits 80 units below the previous one and each column 90 units to the
				// right, measured from the masters.
				offsetY = (float)i * levelSelectButtonGapY;
				for (int j = 0; j < 5; j++)
				{
					// A level is open while its zero-based index is below the unlocked count for
					// the current location; with 3 unlocked, indices 0 to 2 are open and the rest
					// show the lock.
					if (GlobalSettings.numberOfLevelsUnlocked[GlobalSettings.levelSelectCurrentLocationNumber - 1] > levelIndex)
					{
						locked = false;
					}
					else
					{
						locked = true;
					}
					// Slot 7 ends up offset by 180 on x and -80 on y from the master.
					offsetX = (float)j * levelSelectButtonGapX;
					if (locked == false)
					{
						// Hides the locked twin if this slot was locked on an earlier pass, such
						// as before a page change.
						if (levelSelectButtonsLocked[buttonIndex] != null)
						{
							HideGUIButton(levelSelectButtonsLocked[buttonIndex]);
						}
						if (levelSelectButtons[buttonIndex] != null)
						{
							ShowGUIButton(levelSelectButtons[buttonIndex]);
							ShowGUIButton(levelSelectNumbers[buttonIndex]);
							ShowGUIButton(levelSelectNumberShadows[buttonIndex]);
						}
						else
						{
							// Buttons are cloned from the master objects once and then reused;
							// later pages only show, hide and renumber them, so the master
							// positions define the whole grid origin.
							levelSelectButtons[buttonIndex] = (Transform)Instantiate(levelSelectButton_MASTER, new Vector3((levelSelectButton_MASTER.position.x + offsetX), (levelSelectButton_MASTER.position.y + offsetY), levelSelectButton_MASTER.position.z), levelSelectButton_MASTER.rotation);
							levelSelectNumbers[buttonIndex] = (Transform)Instantiate(levelSelectButtonNumber_MASTER, new Vector3((levelSelectButtonNumber_MASTER.position.x + offsetX), (levelSelectButtonNumber_MASTER.position.y + offsetY), levelSelectButtonNumber_MASTER.position.z), levelSelectButtonNumber_MASTER.rotation);
							levelSelectNumberShadows[buttonIndex] = (Transform)Instantiate(levelSelectButtonNumber_MASTER_Shadow, new Vector3((levelSelectButtonNumber_MASTER_Shadow.position.x + offsetX), (levelSelectButtonNumber_MASTER_Shadow.position.y + offsetY), levelSelectButtonNumber_MASTER_Shadow.position.z), levelSelectButtonNumber_MASTER_Shadow.rotation);
						}
						// Numbers are rewritten on every pass, so reused clones show the right
						// level after a page change; on page 2, slot 0 reads 16.
						TextMesh numberText = (TextMesh)levelSelectNumbers[buttonIndex].GetComponent("TextMesh");
						TextMesh shadowText = (TextMesh)levelSelectNumberShadows[buttonIndex].GetComponent("TextMesh");
						numberText.text = (string.Empty + (levelIndex + 1));
						shadowText.text = (string.Empty + (levelIndex + 1));
					}
					else
					{
						// Unlocked clones made on an earlier pass are hidden, and the locked clone
						// is shown or created in their place.
						if (levelSelectButtons[buttonIndex] != null)
						{
							HideGUIButton(levelSelectButtons[buttonIndex]);
							HideGUIButton(levelSelectNumbers[buttonIndex]);
							HideGUIButton(levelSelectNumberShadows[buttonIndex]);
						}
						if (levelSelectButtonsLocked[buttonIndex] != null)
						{
							ShowGUIButton(levelSelectButtonsLocked[buttonIndex]);
						}
						else
						{
							// Locked clones sit at the unlocked button's master position, so both
							// variants share one slot and exactly one of them is visible.
							levelSelectButtonsLocked[buttonIndex] = (Transform)Instantiate(levelSelectButtonLocked_MASTER, new Vector3((levelSelectButton_MASTER.position.x + offsetX), (levelSelectButton_MASTER.position.y + offsetY), levelSelectButton_MASTER.position.z), levelSelectButton_MASTER.rotation);
						}
					}
					levelIndex++;
					buttonIndex++;
				}
			}
			int levelToHighlight = GlobalSettings.numberOfLevelsCompleted[GlobalSettings.levelSelectCurrentLocationNumber - 1];
			Debug.Log("setting selected:" + Time.time + " levelToHighlight:" + levelToHighlight);
			// Highlight only if the next level falls on the current page. With 15 levels per page
			// and 17 completed on page 2, 17 / 15 is 1, which equals page 2 minus 1, so the slot
			// becomes 17 - 15 = 2, the third button.
			if (levelToHighlight / GlobalSettings.numberOfLevelsPerLevelSelectPage == (GlobalSettings.currentPageNumber - 1))
			{
				levelToHighlight -= GlobalSettings.numberOfLevelsPerLevelSelectPage * (GlobalSettings.currentPageNumber - 1);
				Debug.Log("Deducting (" + (levelToHighlight / GlobalSettings.numberOfLevelsPerLevelSelectPage) + ") selected:" + Time.time + " levelToHighlight:" + levelToHighlight);
			}
			else levelToHighlight = 9999;
			if (levelToHighlight < GlobalSettings.numberOfLevelsPerLevelSelectPage)
			{
				// A completed count that points at a locked slot finds no unlocked clone there,
				// and the highlight is left where it was.
				if (levelSelectButtonHighlighted != null && levelSelectButtons[levelToHighlight] != null)
				{
					// Puts the highlight 0.4 units left of and 0.4 units above the button while
					// keeping its own depth.
					levelSelectButtonHighlighted.position = new Vector3((levelSelectButtons[levelToHighlight].position.x - 0.4f), (levelSelectButtons[levelToHighlight].position.y + 0.4f), levelSelectButtonHighlighted.position.z);
				}
			}
			else HideGUIButton(levelSelectButtonHighlighted);
			HideGUIButton(masterControlsParent);
		}
	}

	/// <summary>
	/// Builds the lite grid of eight levels across all four locations, using the same show, hide
	/// and create rules per slot as the full grid.
	/// </summary>
	private void CreateLiteLevelSelectButtons()
	{
		int levelIndex = 0;
		int buttonIndex = 0;
		float offsetX = 0f;
		float offsetY = 0f;
		bool locked = true;
		// Changing the gaps here also changes where RefreshLiteAchievements places badges, so it
		// must run before that refresh.
		levelSelectButtonGapX = 120f;
		levelSelectButtonGapY = -85f;
		int locationIndex = 0;
		int levelInLocation = 0;
		for (int i = 0; i < 2; i++)
		{
			offsetY = (float)i * levelSelectButtonGapY;
			for (int j = 0; j < 4; j++)
			{
				// Lite layout has two levels per location across four locations, eight slots in a
				// 2 by 4 grid; index 5 maps to location 2 (zero based) and level 1 within it.
				locationIndex = (int)(levelIndex / 2f);
				levelInLocation = levelIndex % 2;
				// With one level unlocked in location 3 (index 2), slot 4 (level 0 there) is open
				// and slot 5 (level 1) is locked.
				if (GlobalSettings.numberOfLevelsUnlocked[locationIndex] > levelInLocation)
				{
					locked = false;
				}
				else
				{
					locked = true;
				}
				offsetX = (float)j * levelSelectButtonGapX;
				if (locked == false)
				{
					if (levelSelectButtonsLocked[buttonIndex] != null)
					{
						HideGUIButton(levelSelectButtonsLocked[buttonIndex]);
					}
					if (levelSelectButtons[buttonIndex] != null)
					{
						ShowGUIButton(levelSelectButtons[buttonIndex]);
						ShowGUIButton(levelSelectNumbers[buttonIndex]);
						ShowGUIButton(levelSelectNumberShadows[buttonIndex]);
					}
					else
					{
						levelSelectButtons[buttonIndex] = (Transform)Instantiate(levelSelectButton_MASTER, new Vector3((levelSelectButton_MASTER.position.x + offsetX), (levelSelectButton_MASTER.position.y + offsetY), levelSelectButton_MASTER.position.z), levelSelectButton_MASTER.rotation);
						levelSelectNumbers[buttonIndex] = (Transform)Instantiate(levelSelectButtonNumber_MASTER, new Vector3((levelSelectButtonNumber_MASTER.position.x + offsetX), (levelSelectButtonNumber_MASTER.position.y + offsetY), levelSelectButtonNumber_MASTER.position.z), levelSelectButtonNumber_MASTER.rotation);
						levelSelectNumberShadows[buttonIndex] = (Transform)Instantiate(levelSelectButtonNumber_MASTER_Shadow, new Vector3((levelSelectButtonNumber_MASTER_Shadow.position.x + offsetX), (levelSelectButtonNumber_MASTER_Shadow.position.y + offsetY), levelSelectButtonNumber_MASTER_Shadow.position.z), levelSelectButtonNumber_MASTER_Shadow.rotation);
					}
					TextMesh numberText = (TextMesh)levelSelectNumbers[buttonIndex].GetComponent("TextMesh");
					TextMesh shadowText = (TextMesh)levelSelectNumberShadows[buttonIndex].GetComponent("TextMesh");
					// Numbers run 1 to 8 across locations rather than restarting in each location.
					numberText.text = (string.Empty + (levelIndex + 1));
					shadowText.text = (string.Empty + (levelIndex + 1));
				}
				else
				{
					if (levelSelectButtons[buttonIndex] != null)
					{
						HideGUIButton(levelSelectButtons[buttonIndex]);
						HideGUIButton(levelSelectNumbers[buttonIndex]);
						HideGUIButton(levelSelectNumberShadows[buttonIndex]);
					}
					if (levelSelectButtonsLocked[buttonIndex] != null)
					{
						ShowGUIButton(levelSelectButtonsLocked[buttonIndex]);
					}
					else
					{
						levelSelectButtonsLocked[buttonIndex] = (Transform)Instantiate(levelSelectButtonLocked_MASTER, new Vector3((levelSelectButton_MASTER.position.x + offsetX), (levelSelectButton_MASTER.position.y + offsetY), levelSelectButton_MASTER.position.z), levelSelectButton_MASTER.rotation);
					}
				}
				levelIndex++;
				buttonIndex++;
			}
		}
	}

	private void Update()
	{
		if (showLoadingIngame)
		{
			UpdateLoadingInGame();
		}
		else
		{
			// The on-screen debug text shows the running time every frame while the menu is
			// active.
			debugStuff.text = "Time: " + Time.time;
			if (firstRun)
			{
				// Sums completed levels over the four locations; only indices 0 to 3 are read.
				int totalCompleted = GlobalSettings.numberOfLevelsCompleted[0] + GlobalSettings.numberOfLevelsCompleted[1] + GlobalSettings.numberOfLevelsCompleted[2] + GlobalSettings.numberOfLevelsCompleted[3];
				// Review counter climbs at most twice: once at 10 completed levels and once at 20,
				// only when the network is reachable.
				if (GlobalSettings.IsNetworkReachable() && ((totalCompleted >= 10 && GlobalSettings.askedForReviewCount == 0) || (totalCompleted >= 20 && GlobalSettings.askedForReviewCount == 1)) && GlobalSettings.askedForReviewCount < 2)
				{
					GlobalSettings.askedForReviewCount++;
					GlobalSettings.SaveAskedForReviewCount();
				}
				firstRun = false;
			}
			// Called every frame so toggling sound elsewhere takes effect right away.
			PrepareAudioTrack();
			// While a press is pending, new taps are ignored until UpdateButtonPressed clears it.
			if (buttonPressed)
			{
				UpdateButtonPressed();
			}
			else
			{
				CheckForButtonPress();
			}
			// The back key is checked on every menu frame, even while a button press is pending.
			CheckAndroidBackButton();
		}
	}

	public bool IsIpodMusicPlaying()
	{
		return false;
	}

	/// <summary>
	/// Places the lite badges over the eight lite slots. Each badge type is checked separately with
	/// one-based location and level numbers, and earned badges are cloned once and then positioned,
	/// while the rest are hidden.
	/// </summary>
	private void RefreshLiteAchievements()
	{
		float livesX = achievementLivesMaster.position.x;
		float livesY = achievementLivesMaster.position.y;
		float scoreX = achievementScoreMaster.position.x;
		float scoreY = achievementScoreMaster.position.y;
		float tokenX = achievementTokenMaster.position.x;
		float tokenY = achievementTokenMaster.position.y;
		int levelNumber = 0;
		int locationNumber = 0;
		// Starts from the current page's first level, giving 0 on page 1.
		int levelIndex = (GlobalSettings.currentPageNumber - 1) * GlobalSettings.numberOfLevelsPerLevelSelectPage;
		int slot = 0;
		for (int i = 0; i < 2; i++)
		{
			for (int j = 0; j < 4; j++)
			{
				// Same two-per-location mapping as the lite buttons, then shifted to one-based
				// location and level numbers for HasAchievement.
				locationNumber = (int)(levelIndex / 2f);
				levelNumber = levelIndex % 2;
				locationNumber++;
				levelNumber++;
				levelIndex++;
				// Badge positions use the master's own x and y plus the grid offset, so each badge
				// keeps its offset from the button it sits on.
				float livesPosX = livesX + (float)j * levelSelectButtonGapX;
				float livesPosY = livesY + (float)i * levelSelectButtonGapY;
				float scorePosX = scoreX + (float)j * levelSelectButtonGapX;
				float scorePosY = scoreY + (float)i * levelSelectButtonGapY;
				float tokenPosX = tokenX + (float)j * levelSelectButtonGapX;
				float tokenPosY = tokenY + (float)i * levelSelectButtonGapY;
				// A badge that is not earned keeps this far z value; an earned badge takes the
				// master's z and is moved to its slot.
				float livesZ = 9999999f;
				if (GlobalSettings.HasAchievement(locationNumber, levelNumber, GlobalSettings.ACHIEVE_TYPE_LIVES))
				{
					livesZ = achievementLivesMaster.position.z;
					if (achievementLivesList[slot] == null)
					{
						// A badge clone is created once per slot and reused on later refreshes.
						achievementLivesList[slot] = (Transform)Instantiate(achievementLivesMaster, achievementLivesMaster.position, achievementLivesMaster.rotation);
					}
					// The absolute position also brings back a badge that HideGUIButton moved away
					// earlier, without needing ShowGUIButton.
					achievementLivesList[slot].position = new Vector3(livesPosX, livesPosY, livesZ);
				}
				else
				{
					// HideGUIButton ignores null, so slots whose badge was never created are
					// skipped safely.
					HideGUIButton(achievementLivesList[slot]);
				}
				float scoreZ = 9999999f;
				if (GlobalSettings.HasAchievement(locationNumber, levelNumber, GlobalSettings.ACHIEVE_TYPE_SCORE))
				{
					scoreZ = achievementScoreMaster.position.z;
					if (achievementScoreList[slot] == null)
					{
						achievementScoreList[slot] = (Transform)Instantiate(achievementScoreMaster, achievementScoreMaster.position, achievementScoreMaster.rotation);
					}
					achievementScoreList[slot].position = new Vector3(scorePosX, scorePosY, scoreZ);
				}
				else
				{
					HideGUIButton(achievementScoreList[slot]);
				}
				float tokenZ = 9999999f;
				if (GlobalSettings.HasAchievement(locationNumber, levelNumber, GlobalSettings.ACHIEVE_TYPE_TOKENS))
				{
					tokenZ = achievementTokenMaster.position.z;
					if (achievementTokenList[slot] == null)
					{
						achievementTokenList[slot] = (Transform)Instantiate(achievementTokenMaster, achievementTokenMaster.position, achievementTokenMaster.rotation);
					}
					achievementTokenList[slot].position = new Vector3(tokenPosX, tokenPosY, tokenZ);
				}
				else
				{
					HideGUIButton(achievementTokenList[slot]);
				}
				slot++;
			}
		}
	}

	/// <summary>
	/// Places the three badge types over every slot of the current page, cloning each badge the
	/// first time it is earned and hiding badges that are not earned.
	/// </summary>
	private void RefreshAchievements()
	{
		Debug.Log("SHOULD BE SHOWING LEVEL SELECT BUTTONS HERE 1!");
		// Master objects are briefly shown while clones are made and then hidden again, so clones
		// copy visible positions rather than hidden ones.
		ShowGUIButton(masterControlsParent);
		if (GlobalSettings.liteMode && (!GlobalSettings.freeFullVersion))
		{
			RefreshLiteAchievements();
			HideGUIButton(masterControlsParent);
		}
		else
		{
			// Master x and y are read while the masters are shown, so each badge is offset from
			// the masters' on-screen position.
			float livesX = achievementLivesMaster.position.x;
			float livesY = achievementLivesMaster.position.y;
			float scoreX = achievementScoreMaster.position.x;
			float scoreY = achievementScoreMaster.position.y;
			float tokenX = achievementTokenMaster.position.x;
			float tokenY = achievementTokenMaster.position.y;
			// Levels are counted from the page start and incremented before use, so the first slot
			// on page 2 asks for level 16.
			int levelNumber = (GlobalSettings.currentPageNumber - 1) * GlobalSettings.numberOfLevelsPerLevelSelectPage;
			int slot = 0;
			for (int i = 0; i < 3; i++)
			{
				for (int j = 0; j < 5; j++)
				{
					levelNumber++;
					float livesPosX = livesX + (float)j * levelSelectButtonGapX;
					float livesPosY = livesY + (float)i * levelSelectButtonGapY;
					float scorePosX = scoreX + (float)j * levelSelectButtonGapX;
					float scorePosY = scoreY + (float)i * levelSelectButtonGapY;
					float tokenPosX = tokenX + (float)j * levelSelectButtonGapX;
					float tokenPosY = tokenY + (float)i * levelSelectButtonGapY;
					float livesZ = 9999999f;
					// The location is the current level select location, and levelNumber is one
					// based and continues across pages.
					if (GlobalSettings.HasAchievement(GlobalSettings.levelSelectCurrentLocationNumber, levelNumber, GlobalSettings.ACHIEVE_TYPE_LIVES))
					{
						livesZ = achievementLivesMaster.position.z;
						if (achievementLivesList[slot] == null)
						{
							achievementLivesList[slot] = (Transform)Instantiate(achievementLivesMaster, achievementLivesMaster.position, achievementLivesMaster.rotation);
						}
						achievementLivesList[slot].position = new Vector3(livesPosX, livesPosY, livesZ);
					}
					else
					{
						HideGUIButton(achievementLivesList[slot]);
					}
					float scoreZ = 9999999f;
					if (GlobalSettings.HasAchievement(GlobalSettings.levelSelectCurrentLocationNumber, levelNumber, GlobalSettings.ACHIEVE_TYPE_SCORE))
					{
						scoreZ = achievementScoreMaster.position.z;
						if (achievementScoreList[slot] == null)
						{
							achievementScoreList[slot] = (Transform)Instantiate(achievementScoreMaster, achievementScoreMaster.position, achievementScoreMaster.rotation);
						}
						achievementScoreList[slot].position = new Vector3(scorePosX, scorePosY, scoreZ);
					}
					else
					{
						HideGUIButton(achievementScoreList[slot]);
					}
					float tokenZ = 9999999f;
					if (GlobalSettings.HasAchievement(GlobalSettings.levelSelectCurrentLocationNumber, levelNumber, GlobalSettings.ACHIEVE_TYPE_TOKENS))
					{
						tokenZ = achievementTokenMaster.position.z;
						if (achievementTokenList[slot] == null)
						{
							achievementTokenList[slot] = (Transform)Instantiate(achievementTokenMaster, achievementTokenMaster.position, achievementTokenMaster.rotation);
						}
						achievementTokenList[slot].position = new Vector3(tokenPosX, tokenPosY, tokenZ);
					}
					else
					{
						HideGUIButton(achievementTokenList[slot]);
					}
					slot++;
				}
			}
			HideGUIButton(masterControlsParent);
		}
	}

	/// <summary>
	/// Returns -1, -1 when keys are disabled, which is off screen for any caller.
	/// </summary>
	private Vector2 GetButtonDownPos()
	{
		if (keysEnabled)
		{
			return new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		}
		return new Vector2(-1f, -1f);
	}

	/// <summary>
	/// Rebuilds the saved page only for pro pack owners; other players keep the single page made in
	/// Start.
	/// </summary>
	private void SetCurrentProPackPage()
	{
		if (GlobalSettings.purchasedProPack)
		{
			SetProPackPage(GlobalSettings.currentPageNumber);
		}
	}

	/// <summary>
	/// Sets the background, title and button master materials for a location; it must run before
	/// the grid is cloned so that new buttons take the location's material.
	/// </summary>
	private void SetMenuLevelSelectMode(int locationNumber)
	{
		if (debuggingMenu)
		{
			return;
		}
		// Clears any tint on the background to plain white.
		levelSelectBackground.renderer.material.color = new Color(1f, 1f, 1f, 1f);
		if (GlobalSettings.liteMode == false || GlobalSettings.freeFullVersion)
		{
			// Loads a texture named by location from a Resources folder, so location 2 asks for
			// location2_background; Resources.Load returns null when no such asset exists.
			levelSelectBackground.renderer.material.mainTexture = (Texture)Resources.Load("location" + locationNumber + "_background", typeof(Texture));
		}
		// Lite builds replace the whole background material, so the texture load above is skipped
		// for them. Locations outside 1 to 4 leave the title and master materials unchanged.
		if (GlobalSettings.liteMode && (!GlobalSettings.freeFullVersion))
		{
			levelSelectBackground.renderer.material = levelSelectBackgroundMaterialLITE;
			levelSelectTitle.renderer.material = levelSelectTitleLITEMaterial;
			levelSelectButton_MASTER.renderer.material = levelSelectButtonLocation1Material;
		}
		else if (locationNumber == 1)
		{
			levelSelectTitle.renderer.material = levelSelectLocation1Material;
			levelSelectButton_MASTER.renderer.material = levelSelectButtonLocation1Material;
		}
		else if (locationNumber == 2)
		{
			levelSelectTitle.renderer.material = levelSelectLocation2Material;
			levelSelectButton_MASTER.renderer.material = levelSelectButtonLocation2Material;
		}
		else if (locationNumber == 3)
		{
			levelSelectTitle.renderer.material = levelSelectLocation3Material;
			levelSelectButton_MASTER.renderer.material = levelSelectButtonLocation3Material;
		}
		else if (locationNumber == 4)
		{
			levelSelectTitle.renderer.material = levelSelectLocation4Material;
			levelSelectButton_MASTER.renderer.material = levelSelectButtonLocation4Material;
		}
	}

	/// <summary>
	/// Moves the highlight onto the next uncompleted level's button, or hides it when that level is
	/// not on screen.
	/// </summary>
	private void HighlightSelectedLevelButton(int locationNumber)
	{
		if (GlobalSettings.liteMode == false || GlobalSettings.freeFullVersion)
		{
			// Location 5 is skipped and the highlight stays where it was.
			if (locationNumber < 5)
			{
				// The completed count is used as a zero-based slot, so 4 completed highlights the
				// fifth button.
				int levelToHighlight = GlobalSettings.numberOfLevelsCompleted[locationNumber - 1];
				// Only one page step is subtracted here, so 15 completed stays 15 and hides the
				// highlight, while 16 becomes slot 1.
				if (levelToHighlight > GlobalSettings.numberOfLevelsPerLevelSelectPage)
				{
					levelToHighlight -= GlobalSettings.numberOfLevelsPerLevelSelectPage;
				}
				if (levelToHighlight < GlobalSettings.numberOfLevelsPerLevelSelectPage)
				{
					// Slots that have no unlocked clone are skipped and the highlight does not
					// move.
					if (levelSelectButtonHighlighted != null && levelSelectButtons[levelToHighlight] != null)
					{
						levelSelectButtonHighlighted.position = new Vector3((levelSelectButtons[levelToHighlight].position.x - 0.4f), (levelSelectButtons[levelToHighlight].position.y + 0.4f), levelSelectButtonHighlighted.position.z);
					}
				}
				else HideGUIButton(levelSelectButtonHighlighted);
			}
		}
		else if (GlobalSettings.numberOfLevelsCompleted[0] + GlobalSettings.numberOfLevelsCompleted[1] + GlobalSettings.numberOfLevelsCompleted[2] + GlobalSettings.numberOfLevelsCompleted[3] < 8)
		{
			// In lite builds the slot is the total completed across all locations; with 3
			// completed it is slot 3, the fourth button. The sum is under 8 here, so the slot
			// stays inside the eight-button grid.
			int levelToHighlight = GlobalSettings.numberOfLevelsCompleted[0] + GlobalSettings.numberOfLevelsCompleted[1] + GlobalSettings.numberOfLevelsCompleted[2] + GlobalSettings.numberOfLevelsCompleted[3];
			Debug.Log("levelNumberToHighlight:" + levelToHighlight + " theButton:" + levelSelectButtons[levelToHighlight]);
			// This path reads the button without a null check, so that slot's unlocked clone must
			// already exist.
			levelSelectButtonHighlighted.position = new Vector3((levelSelectButtons[levelToHighlight].position.x - 0.4f), (levelSelectButtons[levelToHighlight].position.y + 0.4f), levelSelectButtonHighlighted.position.z);
		}
		else HideGUIButton(levelSelectButtonHighlighted);
	}

	/// <summary>
	/// Escape maps to the Android back key and returns to the main menu.
	/// </summary>
	private void CheckAndroidBackButton()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			LoadMainMenu();
		}
	}

	/// <summary>
	/// Runs each frame while a press is pending and acts on the recorded ID only after the delay
	/// has passed and the button has been released.
	/// </summary>
	private void UpdateButtonPressed()
	{
		buttonPressedTimer += Time.deltaTime;
		// A press fires only after at least 0.2 s and once the pointer is released, so holding a
		// button never triggers it.
		if (buttonPressedTimer >= buttonPressedDelay && !CheckButtonDown())
		{
			// Only the page and purchase buttons get their colour reset here; level buttons and
			// the back button keep the pressed tint until the scene changes.
			ResetButtonColours();
			buttonPressedTimer = 0f;
			// Level buttons 1 to 15 pass their own number as the button number with the current
			// panel as the location; LoadSelectedLevel then adds the page offset.
			if (currentButtonID == BUTTON_LEVEL_SELECT_BACK)
			{
				LoadMainMenu();
			}
			else if (currentButtonID == BUTTON_LEVEL_SELECT_1)
			{
				LoadSelectedLevel(GlobalSettings.menuCurrentPanelNumber, 1);
			}
			else if (currentButtonID == BUTTON_LEVEL_SELECT_2)
			{
				LoadSelectedLevel(GlobalSettings.menuCurrentPanelNumber, 2);
			}
			else if (currentButtonID == BUTTON_LEVEL_SELECT_3)
			{
				LoadSelectedLevel(GlobalSettings.menuCurrentPanelNumber, 3);
			}
			else if (currentButtonID == BUTTON_LEVEL_SELECT_4)
			{
				Debug.Log("GRRRR ERE 4");
				LoadSelectedLevel(GlobalSettings.menuCurrentPanelNumber, 4);
			}
			else if (currentButtonID == BUTTON_LEVEL_SELECT_5)
			{
				Debug.Log("GRRRR ERE 5");
				LoadSelectedLevel(GlobalSettings.menuCurrentPanelNumber, 5);
			}
			else if (currentButtonID == BUTTON_LEVEL_SELECT_6)
			{
				Debug.Log("GRRRR ERE 6");
				LoadSelectedLevel(GlobalSettings.menuCurrentPanelNumber, 6);
			}
			else if (currentButtonID == BUTTON_LEVEL_SELECT_7)
			{
				LoadSelectedLevel(GlobalSettings.menuCurrentPanelNumber, 7);
			}
			else if (currentButtonID == BUTTON_LEVEL_SELECT_8)
			{
				LoadSelectedLevel(GlobalSettings.menuCurrentPanelNumber, 8);
			}
			else if (currentButtonID == BUTTON_LEVEL_SELECT_9)
			{
				LoadSelectedLevel(GlobalSettings.menuCurrentPanelNumber, 9);
			}
			else if (currentButtonID == BUTTON_LEVEL_SELECT_10)
			{
				LoadSelectedLevel(GlobalSettings.menuCurrentPanelNumber, 10);
			}
			else if (currentButtonID == BUTTON_LEVEL_SELECT_11)
			{
				LoadSelectedLevel(GlobalSettings.menuCurrentPanelNumber, 11);
			}
			else if (currentButtonID == BUTTON_LEVEL_SELECT_12)
			{
				LoadSelectedLevel(GlobalSettings.menuCurrentPanelNumber, 12);
			}
			else if (currentButtonID == BUTTON_LEVEL_SELECT_13)
			{
				LoadSelectedLevel(GlobalSettings.menuCurrentPanelNumber, 13);
			}
			else if (currentButtonID == BUTTON_LEVEL_SELECT_14)
			{
				LoadSelectedLevel(GlobalSettings.menuCurrentPanelNumber, 14);
			}
			else if (currentButtonID == BUTTON_LEVEL_SELECT_15)
			{
				LoadSelectedLevel(GlobalSettings.menuCurrentPanelNumber, 15);
			}
			else if (currentButtonID == BUTTON_LEVEL_SELECT_PAGE_PREV)
			{
				// There are only two pages, so previous always goes to page 1 and next always to
				// page 2.
				SetProPackPage(1);
			}
			else if (currentButtonID == BUTTON_LEVEL_SELECT_PAGE_NEXT)
			{
				SetProPackPage(2);
			}
			else if (currentButtonID == BUTTON_LEVEL_SELECT_BUY_PRO_PACK)
			{
				// Buying the pro pack is handed to the main menu through this flag rather than
				// started here.
				GlobalSettings.buyingProPack = true;
				LoadMainMenu();
			}
			else if (currentButtonID == BUTTON_LEVEL_SELECT_BUY_FULL)
			{
				// Opens the paid version link and stays on this screen; the press state has
				// already been cleared above.
				Application.OpenURL(GlobalSettings.paidVersionLink);
			}
		}
	}

	private void LoadProPackLevel(int locationNumber, int levelNumber)
	{
		// Pro pack levels continue numbering across pages, 15 per page; page 2, button 3 gives
		// level 18.
		int proPackLevelNumber = (GlobalSettings.currentPageNumber - 1) * GlobalSettings.numberOfLevelsPerLevelSelectPage + levelNumber;
		LoadSelectedLevel(locationNumber, proPackLevelNumber, true);
	}

	/// <summary>
	/// Changes the visible page. The global page number is set first because
	/// CreateLevelSelectButtons and RefreshAchievements read GlobalSettings.currentPageNumber
	/// rather than this argument.
	/// </summary>
	private void SetProPackPage(int pageNumber)
	{
		GlobalSettings.currentPageNumber = pageNumber;
		CreateLevelSelectButtons(pageNumber);
		RefreshAchievements();
		// Page 1 or lower shows only the next arrow and moves the selected dot over the first page
		// dot; any higher page shows only the previous arrow and moves the dot over the second.
		if (GlobalSettings.currentPageNumber <= 1)
		{
			Debug.Log("ere2pp");
			ShowGUIButton(levelSelectPageNextButton);
			HideGUIButton(levelSelectPagePrevButton);
			// Only the dot's x changes; it keeps its own y and depth.
			levelSelectPageDotPageSelected.position = new Vector3(levelSelectPageDotPage1.position.x, levelSelectPageDotPageSelected.position.y, levelSelectPageDotPageSelected.position.z);
		}
		else
		{
			Debug.Log("ere3pp");
			ShowGUIButton(levelSelectPagePrevButton);
			HideGUIButton(levelSelectPageNextButton);
			levelSelectPageDotPageSelected.position = new Vector3(levelSelectPageDotPage2.position.x, levelSelectPageDotPageSelected.position.y, levelSelectPageDotPageSelected.position.z);
		}
		RefreshAchievements();
	}

	private void HideGUIButton(Transform buttonToHide)
	{
		// Controls are hidden by shifting x left by 99999 rather than deactivating; any x at or
		// below -200 counts as already hidden, so a second hide does not push the object further
		// away.
		if (buttonToHide == null || buttonToHide.position.x <= -200f)
		{
			return;
		}
		// Hide and show must stay paired on the same 99999 offset; a button laid out at x 10 moves
		// to -99989 and returns to exactly 10.
		buttonToHide.position = new Vector3((buttonToHide.position.x - 99999f), buttonToHide.position.y, buttonToHide.position.z);
	}

	/// <summary>
	/// Mirror of HideGUIButton: adds back 99999 only when x is at or below -200, so a visible
	/// control placed at x below -200 in the scene would be shoved off screen by this call.
	/// </summary>
	private void ShowGUIButton(Transform buttonToShow)
	{
		if (buttonToShow == null || buttonToShow.position.x >= -200f)
		{
			return;
		}
		buttonToShow.position = new Vector3((buttonToShow.position.x + 99999f), buttonToShow.position.y, buttonToShow.position.z);
	}

	/// <summary>
	/// Turns a lite button number, counted across all locations, into a location and a level within
	/// it, then starts the load.
	/// </summary>
	private void LoadSelectedLevelLite(int locationNumber, int levelButtonHit)
	{
		GlobalSettings.levelSelectMode = true;
		// The start level stored here is the raw button number across locations, not the
		// per-location level.
		GlobalSettings.resetStartLevel = levelButtonHit;
		GlobalSettings.ResetLevelSelectGame();
		// Lite buttons are numbered across locations; with two levels per location, button 3 maps
		// to location 2, level 1.
		if (levelButtonHit <= GlobalSettings.numberOfLevelsPerLocation_LITE)
		{
			GlobalSettings.levelSelectCurrentLocationNumber = 1;
			GlobalSettings.levelSelectCurrentLevelNumber = levelButtonHit;
		}
		else if (levelButtonHit <= GlobalSettings.numberOfLevelsPerLocation_LITE * 2)
		{
			GlobalSettings.levelSelectCurrentLocationNumber = 2;
			GlobalSettings.levelSelectCurrentLevelNumber = levelButtonHit - GlobalSettings.numberOfLevelsPerLocation_LITE;
		}
		else if (levelButtonHit <= GlobalSettings.numberOfLevelsPerLocation_LITE * 3)
		{
			GlobalSettings.levelSelectCurrentLocationNumber = 3;
			GlobalSettings.levelSelectCurrentLevelNumber = levelButtonHit - GlobalSettings.numberOfLevelsPerLocation_LITE * 2;
		}
		else
		{
			GlobalSettings.levelSelectCurrentLocationNumber = 4;
			GlobalSettings.levelSelectCurrentLevelNumber = levelButtonHit - GlobalSettings.numberOfLevelsPerLocation_LITE * 3;
		}
		// Pulls the hourglass forward to a visible depth; Start parks it far away at z 9999999.
		levelSelectHourglass.position = new Vector3(levelSelectHourglass.position.x, levelSelectHourglass.position.y, -0.08f);
		LoadInGame();
	}

	private void LoadSelectedLevel(int locationNumber, int levelButtonHit)
	{
		LoadSelectedLevel(locationNumber, levelButtonHit, false);
	}

	/// <summary>
	/// Starts loading a level in full builds; lite builds without the free full version go to the
	/// lite mapping instead.
	/// </summary>
	private void LoadSelectedLevel(int locationNumber, int levelButtonHit, bool proPack)
	{
		if (GlobalSettings.liteMode && (!GlobalSettings.freeFullVersion))
		{
			LoadSelectedLevelLite(locationNumber, levelButtonHit);
			return;
		}
		GlobalSettings.levelSelectMode = true;
		// Page offset turns a button number into a level number; page 2, button 1 gives level 16
		// with 15 per page.
		int levelNumber = levelButtonHit + (GlobalSettings.currentPageNumber - 1) * GlobalSettings.numberOfLevelsPerLevelSelectPage;
		// The page-adjusted number is stored as both the reset start level and the current level.
		GlobalSettings.resetStartLevel = levelNumber;
		GlobalSettings.ResetLevelSelectGame();
		// The location comes from the caller; UpdateButtonPressed passes menuCurrentPanelNumber.
		GlobalSettings.levelSelectCurrentLocationNumber = locationNumber;
		GlobalSettings.levelSelectCurrentLevelNumber = levelNumber;
		// Same hourglass reveal as the lite path; both paths must show it before the scene load
		// begins.
		levelSelectHourglass.position = new Vector3(levelSelectHourglass.position.x, levelSelectHourglass.position.y, -0.08f);
		Debug.Log("LOAD INGAME HERE 3");
		LoadInGame();
	}

	/// <summary>
	/// Both branches read the left mouse button, so keysEnabled has no effect on the result.
	/// </summary>
	private bool CheckButtonDown()
	{
		if (keysEnabled)
		{
			return Input.GetMouseButton(0);
		}
		return Input.GetMouseButton(0);
	}

	/// <summary>
	/// Looks for a tap this frame and records which control it hit. Every Fire1 press returns true
	/// and resets the timer, even when it hits nothing, but only a hit sets a pending press.
	/// </summary>
	private bool CheckForButtonPress()
	{
		tappedOutsideButtons = false;
		if (Input.GetButtonDown("Fire1"))
		{
			Debug.Log("BUTTON PRESSSSSED: " + Time.time);
			// Each check does its own raycast and the first match wins, so the back button is
			// tested before the grid, paging and purchase controls.
			if (CheckButtonHit(levelSelectBackButton))
			{
				OnButtonPressed(BUTTON_LEVEL_SELECT_BACK);
			}
			else if (CheckButtonHit(levelSelectButtons[0]))
			{
				OnButtonPressed(BUTTON_LEVEL_SELECT_1);
			}
			else if (CheckButtonHit(levelSelectButtons[1]))
			{
				OnButtonPressed(BUTTON_LEVEL_SELECT_2);
			}
			else if (CheckButtonHit(levelSelectButtons[2]))
			{
				OnButtonPressed(BUTTON_LEVEL_SELECT_3);
			}
			else if (CheckButtonHit(levelSelectButtons[3]))
			{
				Debug.Log("PRESSED BUTTON DETECTED BUTTON 4");
				OnButtonPressed(BUTTON_LEVEL_SELECT_4);
			}
			else if (CheckButtonHit(levelSelectButtons[4]))
			{
				Debug.Log("PRESSED BUTTON DETECTED BUTTON 5");
				OnButtonPressed(BUTTON_LEVEL_SELECT_5);
			}
			else if (CheckButtonHit(levelSelectButtons[5]))
			{
				Debug.Log("PRESSED BUTTON DETECTED BUTTON 6");
				OnButtonPressed(BUTTON_LEVEL_SELECT_6);
			}
			else if (CheckButtonHit(levelSelectButtons[6]))
			{
				OnButtonPressed(BUTTON_LEVEL_SELECT_7);
			}
			else if (CheckButtonHit(levelSelectButtons[7]))
			{
				OnButtonPressed(BUTTON_LEVEL_SELECT_8);
			}
			else if (CheckButtonHit(levelSelectButtons[8]))
			{
				OnButtonPressed(BUTTON_LEVEL_SELECT_9);
			}
			else if (CheckButtonHit(levelSelectButtons[9]))
			{
				OnButtonPressed(BUTTON_LEVEL_SELECT_10);
			}
			else if (CheckButtonHit(levelSelectButtons[10]))
			{
				OnButtonPressed(BUTTON_LEVEL_SELECT_11);
			}
			else if (CheckButtonHit(levelSelectButtons[11]))
			{
				OnButtonPressed(BUTTON_LEVEL_SELECT_12);
			}
			else if (CheckButtonHit(levelSelectButtons[12]))
			{
				OnButtonPressed(BUTTON_LEVEL_SELECT_13);
			}
			else if (CheckButtonHit(levelSelectButtons[13]))
			{
				OnButtonPressed(BUTTON_LEVEL_SELECT_14);
			}
			else if (CheckButtonHit(levelSelectButtons[14]))
			{
				OnButtonPressed(BUTTON_LEVEL_SELECT_15);
			}
			else if (CheckButtonHit(levelSelectPageNextButton))
			{
				OnButtonPressed(BUTTON_LEVEL_SELECT_PAGE_NEXT);
			}
			else if (CheckButtonHit(levelSelectBuyProPackButton))
			{
				OnButtonPressed(BUTTON_LEVEL_SELECT_BUY_PRO_PACK);
			}
			else if (CheckButtonHit(levelSelectBuyFullVersionLITEButton))
			{
				OnButtonPressed(BUTTON_LEVEL_SELECT_BUY_FULL);
			}
			else if (CheckButtonHit(levelSelectPagePrevButton))
			{
				OnButtonPressed(BUTTON_LEVEL_SELECT_PAGE_PREV);
			}
			else
			{
				// Taps that miss every button play no click sound; the timer is still reset.
				tappedOutsideButtons = true;
			}
			if (!tappedOutsideButtons)
			{
				PlayAudio(soundButtonPress);
			}
			// The miss flag is cleared again so it never carries over into the next call.
			tappedOutsideButtons = false;
			buttonPressedTimer = 0f;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Tints the pressed control and records its ID. Any ID, including one that matches nothing
	/// above, still sets the pending press that UpdateButtonPressed acts on.
	/// </summary>
	private void OnButtonPressed(int buttonID)
	{
		if (buttonID == BUTTON_LEVEL_SELECT_BACK)
		{
			levelSelectBackButton.renderer.material.color = buttonPressedColor;
		}
		else if (buttonID == BUTTON_LEVEL_SELECT_1)
		{
			levelSelectButtons[0].renderer.material.color = buttonPressedColor;
		}
		else if (buttonID == BUTTON_LEVEL_SELECT_2)
		{
			levelSelectButtons[1].renderer.material.color = buttonPressedColor;
		}
		else if (buttonID == BUTTON_LEVEL_SELECT_3)
		{
			levelSelectButtons[2].renderer.material.color = buttonPressedColor;
		}
		else if (buttonID == BUTTON_LEVEL_SELECT_4)
		{
			levelSelectButtons[3].renderer.material.color = buttonPressedColor;
		}
		else if (buttonID == BUTTON_LEVEL_SELECT_5)
		{
			levelSelectButtons[4].renderer.material.color = buttonPressedColor;
		}
		else if (buttonID == BUTTON_LEVEL_SELECT_6)
		{
			levelSelectButtons[5].renderer.material.color = buttonPressedColor;
		}
		else if (buttonID == BUTTON_LEVEL_SELECT_7)
		{
			levelSelectButtons[6].renderer.material.color = buttonPressedColor;
		}
		else if (buttonID == BUTTON_LEVEL_SELECT_8)
		{
			levelSelectButtons[7].renderer.material.color = buttonPressedColor;
		}
		else if (buttonID == BUTTON_LEVEL_SELECT_9)
		{
			levelSelectButtons[8].renderer.material.color = buttonPressedColor;
		}
		else if (buttonID == BUTTON_LEVEL_SELECT_10)
		{
			levelSelectButtons[9].renderer.material.color = buttonPressedColor;
		}
		else if (buttonID == BUTTON_LEVEL_SELECT_11)
		{
			levelSelectButtons[10].renderer.material.color = buttonPressedColor;
		}
		else if (buttonID == BUTTON_LEVEL_SELECT_12)
		{
			levelSelectButtons[11].renderer.material.color = buttonPressedColor;
		}
		else if (buttonID == BUTTON_LEVEL_SELECT_13)
		{
			levelSelectButtons[12].renderer.material.color = buttonPressedColor;
		}
		else if (buttonID == BUTTON_LEVEL_SELECT_14)
		{
			levelSelectButtons[13].renderer.material.color = buttonPressedColor;
		}
		else if (buttonID == BUTTON_LEVEL_SELECT_15)
		{
			levelSelectButtons[14].renderer.material.color = buttonPressedColor;
		}
		else if (buttonID == BUTTON_LEVEL_SELECT_PAGE_NEXT)
		{
			levelSelectPageNextButton.renderer.material.color = buttonPressedColor;
		}
		else if (buttonID == BUTTON_LEVEL_SELECT_PAGE_PREV)
		{
			levelSelectPagePrevButton.renderer.material.color = buttonPressedColor;
		}
		else if (buttonID == BUTTON_LEVEL_SELECT_BUY_PRO_PACK)
		{
			levelSelectBuyProPackButton.renderer.material.color = buttonPressedColor;
		}
		else if (buttonID == BUTTON_LEVEL_SELECT_BUY_FULL)
		{
			levelSelectBuyFullVersionLITEButton.renderer.material.color = buttonPressedColor;
		}
		currentButtonID = buttonID;
		buttonPressed = true;
	}

	/// <summary>
	/// Clears the tint on the four paging and purchase controls and ends the pending press, which
	/// lets Update check for new taps again.
	/// </summary>
	private void ResetButtonColours()
	{
		levelSelectBuyProPackButton.renderer.material.color = buttonReleasedColor;
		levelSelectBuyFullVersionLITEButton.renderer.material.color = buttonReleasedColor;
		levelSelectPageNextButton.renderer.material.color = buttonReleasedColor;
		levelSelectPagePrevButton.renderer.material.color = buttonReleasedColor;
		buttonPressed = false;
	}

	/// <summary>
	/// True when the nearest collider under the pointer belongs to the given transform;
	/// Physics.Raycast reports only the closest hit, so a control behind another collider never
	/// registers.
	/// </summary>
	private bool CheckButtonHit(Transform buttonCheck)
	{
		Vector2 mousePos = Input.mousePosition;
		// Hit testing uses Camera.main, so the level select camera must carry the MainCamera tag
		// for taps to register.
		if (Physics.Raycast(Camera.main.ScreenPointToRay(mousePos), out RaycastHit rayCastHit) && rayCastHit.transform.Equals(buttonCheck))
		{
			return true;
		}
		return false;
	}

	private void PlayAudio(GameObject audioObj)
	{
		if (GlobalSettings.soundEnabled)
		{
			// Volume is stored as 0 to 100; 75 becomes 0.75.
			audioObj.audio.volume = GlobalSettings.soundVolume / 100f * 1f;
			audioObj.audio.Play();
		}
	}

	private void StopAllSounds()
	{
		soundMenuMusicB.audio.Stop();
	}

	private void DisableAllCameras()
	{
		levelSelectMenuCamera.enabled = false;
	}

	/// <summary>
	/// Both level select modes enable the same camera and store the mode; any other value changes
	/// nothing, including currentMenuMode.
	/// </summary>
	private void SetMenuMode(int menuMode)
	{
		if (menuMode == MENU_LEVEL_SELECT)
		{
			DisableAllCameras();
			levelSelectMenuCamera.enabled = true;
			currentMenuMode = menuMode;
		}
		else if (menuMode == MENU_LEVEL_SELECT_PRO_PACK)
		{
			DisableAllCameras();
			levelSelectMenuCamera.enabled = true;
			currentMenuMode = menuMode;
		}
	}

	/// <summary>
	/// Starts the in-game scene load. It first switches Update to the loading animation and moves
	/// the loading panel in front of the menu camera.
	/// </summary>
	private void LoadInGame()
	{
		Debug.Log("HERE IN LOAD IN GAME");
		showLoadingIngame = true;
		// The loading panel is centred on the menu camera only when a level select mode is set;
		// SetMenuMode sets one in Start.
		if (currentMenuMode == MENU_LEVEL_SELECT || currentMenuMode == MENU_LEVEL_SELECT_PRO_PACK)
		{
			// Only the panel's x and y follow the camera, while it keeps its own depth.
			loadingPanelParent.position = new Vector3(levelSelectMenuCamera.transform.position.x, levelSelectMenuCamera.transform.position.y, loadingPanelParent.position.z);
		}
		GlobalSettings.ResetLevelSelectGame();
		AdMobAndroid.destroyBanner();
		// Async load returns at once; Update then only animates the loading text until the new
		// scene replaces this one.
		Application.LoadLevelAsync(GlobalSettings.SCENE_INGAME);
	}

	/// <summary>
	/// Returns to the main menu scene, with the same loading panel and animation as LoadInGame.
	/// </summary>
	private void LoadMainMenu()
	{
		showLoadingIngame = true;
		if (currentMenuMode == MENU_LEVEL_SELECT || currentMenuMode == MENU_LEVEL_SELECT_PRO_PACK)
		{
			loadingPanelParent.position = new Vector3(levelSelectMenuCamera.transform.position.x, levelSelectMenuCamera.transform.position.y, loadingPanelParent.position.z);
		}
		// Tells the main menu scene it was entered from this screen.
		GlobalSettings.loadingMenuAFromB = true;
		GlobalSettings.ResetLevelSelectGame();
		AdMobAndroid.destroyBanner();
		Application.LoadLevelAsync(GlobalSettings.SCENE_MENU_A);
	}

	/// <summary>
	/// Runs every frame after a load starts; it adds one dot every 0.6 s and writes the current
	/// text to the loading mesh.
	/// </summary>
	private void UpdateLoadingInGame()
	{
		animateTimer += Time.deltaTime;
		if (animateTimer > animateDelay)
		{
			dotCount++;
			// Dots cycle one to four every 0.6 s, then the count wraps to zero so the next tick
			// shows one dot.
			if (dotCount == 1)
			{
				loadText = "Loading.";
			}
			else if (dotCount == 2)
			{
				loadText = "Loading..";
			}
			else if (dotCount == 3)
			{
				loadText = "Loading...";
			}
			else if (dotCount == 4)
			{
				loadText = "Loading....";
				dotCount = 0;
			}
			animateTimer = 0f;
		}
		// The text is written every frame, even when it has not changed.
		loadingTextMesh.text = loadText;
	}
}
