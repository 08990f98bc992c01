using UnityEngine;
using System;
using System.Collections.Generic;

public class MenuScript_A : MonoBehaviour {
	
	/// <summary>
	/// Start shows the FREE caption only in lite mode without freeFullVersion, and the PRO caption
	/// only once the pro pack is owned; otherwise both stay hidden.
	/// </summary>
	public Transform mainMenuCaptionFREE;
	public Transform mainMenuCaptionPRO;

	public Material IAPComingSoon;
	
	/// <summary>
	/// Each ride has up to three looks that PopulateIAPScreen swaps onto its shop button: Buy while
	/// unpurchased, On for the currently selected ride, Off for a ride that is owned but not
	/// selected. The snowboard has no Buy material because it is always treated as owned.
	/// </summary>
	public Material IAPSnowOff;
	public Material IAPSnowOn;
	
	public Material IAPDishBuy;
	public Material IAPDishOff;
	public Material IAPDishOn;
	
	public Material IAPSkiBuy;
	public Material IAPSkiOff;
	public Material IAPSkiOn;
	
	public Material IAPSk8Buy;
	public Material IAPSk8Off;
	public Material IAPSk8On;
	
	
	public Material IAPBlingBuy;
	public Material IAPBlingOff;
	public Material IAPBlingOn;
	
	public Material IAPBMXBuy;
	public Material IAPBMXOff;
	public Material IAPBMXOn;
	

	/// <summary>
	/// Shop buttons in a fixed order that PopulateIAPScreen and CheckForButtonPress both rely on: 1
	/// snowboard, 2 dish, 3 ski, 4 snowskate, 5 bling, 6 BMX.
	/// </summary>
	public Transform IAPButton1;
	public Transform IAPButton2;
	public Transform IAPButton3;
	public Transform IAPButton4;
	public Transform IAPButton5;
	public Transform IAPButton6;
	
	public Transform moreGamesBack;
	public Transform moreGamesSkater;
	public Transform moreGamesBMX;
	public Transform moreGamesTitle;
	

	/// <summary>
	/// These three buttons share an atlas; Start gives each its own rectangle through SetGuiUV.
	/// </summary>
	public Transform moreGames3xBMX;
	public Transform moreGames3xSKATER;

	public Transform moreGames3xIHZ;

	
	/// <summary>
	/// Start assigns this to the main menu background on every device.
	/// </summary>
	public Material mainMenuBackgroundMaterialNonRetina;
	
	/// <summary>
	/// One camera per screen. DisableAllCameras switches them all off, and SetMenuMode then enables
	/// the one for the requested screen.
	/// </summary>
	public Camera mainMenuCamera;
	public Camera locationMenuCamera;
	public Camera settingsMenuCamera;
	public Camera extrasMenuCamera;
	public Camera upgradeMenuCamera;
	public Camera moreGamesMenuCamera;
	public Camera buyNowProPackMenuCamera;
	
	public Camera adBannerCamera;

	
	public Transform mainMenuHourglass;
	public Transform mainMenuBUYNOW;
	
	/// <summary>
	/// Back and "get it here" buttons for the two full-screen promos; their taps are only tested
	/// while the matching promo mode is current.
	/// </summary>
	public Transform buyNowBack;
	public Transform buyNowGetItHere;
	

	public Transform buyNowProPackBack;
	public Transform buyNowProPackGetItHere;
	
	
	/// <summary>
	/// Overlay that ShowLoadingScreen shows while a store purchase is pending and HideLoadingScreen
	/// removes; it is positioned per purchase before being shown.
	/// </summary>
	public Transform loadingBackground;
	public Transform loadingHourglass;
	public Transform loadingText;
	/// <summary>
	/// Start writes the player's total score into this text.
	/// </summary>
	public GUIText debugText;
	
	public Transform extrasBackground;
	public Transform extrasBackButton;

	public Transform settingsMusicButton;
	public Transform settingsInfoButton;
	public Transform settingsOnOffSoundButton;
	public Transform settingsOnOffScreamButton;
	public Transform settingsOnOffControlsButton;
	public Transform settingsBackground;
	public Transform settingsTitle;
	public Transform settingsBackButton;
	public Transform settingsChangeRide;
	/// <summary>
	/// Only one of these two panels is visible at a time. Pressing the visible one swaps it for the
	/// other and flips GlobalSettings.levelSelectAutoMode, so the panel on screen is the mode that
	/// will be set next.
	/// </summary>
	public Transform settingsControlsPanelAuto;
	public Transform settingsControlsPanelManual;
	public Transform settingsChooseBackPanel;
	
	
	
	
	/// <summary>
	/// Swapped onto the sound, scream and controls toggles to show their state, both when the
	/// settings screen is filled in and when a toggle is tapped.
	/// </summary>
	public Material onButtonMaterial;
	public Material offButtonMaterial;
	
	public Material manualButtonOnMaterial;
	public Material manualButtonOffMaterial;
	
	public Material autoButtonOnMaterial;
	public Material autoButtonOffMaterial;
	
	
	
	/// <summary>
	/// Main menu buttons, hit-tested in this order by CheckForButtonPress and tinted by
	/// OnButtonPressed.
	/// </summary>
	public Transform mainMenuOptionsButton;
	public Transform mainMenuLeaderboardButton;
	public Transform mainMenuAchievementsButton;
	public Transform mainMenuPlayButton;
	public Transform mainMenuShopButton;
	public Transform mainMenuMoreGamesButton;
	public Transform mainMenuWatchVideoButton;
	public Transform mainMenuBackground;
	
	public Transform locationMenuHourglass;
	public Transform locationMenuBackground;
	public Transform locationMenuBackButton;
	public Transform locationMenuPanel5InApp;
	/// <summary>
	/// Fixed markers under the carousel; SetLocationDotPosition moves locationMenuSelectedDot onto
	/// the marker of the current location.
	/// </summary>
	public Transform locationMenuDot1;
	public Transform locationMenuDot2;
	public Transform locationMenuDot3;
	public Transform locationMenuDot4;
	public Transform locationMenuDot5;
	public Transform locationMenuDot6;
	public Transform locationMenuDot7;
	public Transform locationMenuSelectedDot;
	/// <summary>
	/// Text holders that PopulateLocationPanelTexts fills with progress counts and achievement
	/// percentages for each location.
	/// </summary>
	public Transform locationMenuPanelLevelsUnlocked1;
	public Transform locationMenuPanelLevelsUnlocked2;
	public Transform locationMenuPanelLevelsUnlocked3;
	public Transform locationMenuPanelLevelsUnlocked4;
	public Transform locationMenuPanelRacesUnlocked5;
	public Transform locationMenuPanelAchievements1;
	public Transform locationMenuPanelAchievements2;
	public Transform locationMenuPanelAchievements3;
	public Transform locationMenuPanelAchievements4;
	
	/// <summary>
	/// Objects carrying an AudioSource. soundMenuMusic is handed to GlobalSettings on the first
	/// menu load and kept alive across scene loads by PrepareAudioTrack.
	/// </summary>
	public GameObject soundButtonPress;
	public GameObject soundSwitch;
	public GameObject soundMenuMusic;
	
	
	/// <summary>
	/// Pressed buttons are tinted to 60% grey until ResetButtonColours sets them back to white.
	/// </summary>
	private Color buttonPressedColor = new Color(0.6f, 0.6f, 0.6f, 1);
	private Color buttonReleasedColor = Color.white;
	
	
	
	/// <summary>
	/// Loading-mode codes are compared only by equality in ShowLoadingScreen, so each value just
	/// has to differ from the others.
	/// </summary>
	private int LOADING_INAPP_SNOWSKATE = 1;
	private int LOADING_INAPP_SKI = 2;
	private int LOADING_INAPP_DISH = 3;
	private int LOADING_INAPP_BLINGSON = 4;
	private int LOADING_INAPP_BMX = 4455;
	private int LOADING_INAPP_PRO_PACK = 5;
	private int LOADING_GAMECENTER_AUTHENTICATE = 6;

	/// <summary>
	/// While loadingScreen is true, Update only spins the hourglass and runs the purchase timeout,
	/// so no button input is read until the overlay is hidden.
	/// </summary>
	private bool loadingScreen;
	private int currentLoadingMode;
	
	/// <summary>
	/// Screen codes passed to SetMenuMode. Codes that have no branch there (level select, race,
	/// more games) leave the current screen unchanged.
	/// </summary>
	private int MENU_LOCATION = 1;
	private int MENU_LEVEL_SELECT = 2;
	private int MENU_RACE = 3;
	private int MENU_SETTINGS = 4;
	private int MENU_IAP = 5;
	private int MENU_BUY_NOW = 6;
	private int MENU_MORE_GAMES = 7;
	private int MENU_BUY_NOW_PRO_PACK = 8;
	private int MENU_AD_BANNER = 9;
	
	/// <summary>
	/// Decides which buttons CheckForButtonPress tests and whether Update runs carousel dragging.
	/// It starts at 0, which is MENU_MAIN.
	/// </summary>
	private int currentMenuMode;
	private int MENU_MAIN = 0;
	
	/// <summary>
	/// Button IDs are compared only by equality in OnButtonPressed and UpdateButtonPressed, so each
	/// must stay unique among all of them.
	/// </summary>
	private int BUTTON_NONE = 0;
	private int BUTTON_MAIN_MENU_SETTINGS = 1;
	private int BUTTON_MAIN_MENU_LEADERBOARD = 2;
	private int BUTTON_MAIN_MENU_ACHIEVEMENTS = 3;
	private int BUTTON_MAIN_MENU_PLAY = 4;
	private int BUTTON_MAIN_MENU_IAP = 5;
	private int BUTTON_MAIN_MENU_BUY_NOW = 9995;
	private int BUTTON_MAIN_MENU_PRO_PACK_BUY_NOW = 92215;
	private int BUTTON_MAIN_MENU_MORE_GAMES = 9196;
	private int BUTTON_MAIN_MENU_WATCH_VIDEO = 9197;
	
	private int BUTTON_MORE_GAMES_BACK = 101001;
	private int BUTTON_MORE_GAMES_SKATER = 101002;
	private int BUTTON_MORE_GAMES_BMX = 101003;
	
	private int BUTTON_MORE_GAMES_3X_SKATER = 101031;
	private int BUTTON_MORE_GAMES_3X_BMX = 101032;
	private int BUTTON_MORE_GAMES_3X_IHZ = 101033;
	
	private int BUTTON_LOCATION_BACK = 6;
	private int BUTTON_LOCATION_PANEL_1 = 7;
	private int BUTTON_LOCATION_PANEL_2 = 8;
	private int BUTTON_LOCATION_PANEL_3 = 9;
	private int BUTTON_LOCATION_PANEL_4 = 10;
	private int BUTTON_LOCATION_PANEL_5 = 11999;
	private int BUTTON_LOCATION_PANEL_6 = 12999;
	private int BUTTON_LOCATION_PANEL_7 = 13999;
	
	private int BUTTON_SETTINGS_ON_OFF_SOUND = 45;
	private int BUTTON_SETTINGS_ON_OFF_SCREAM = 46;
	private int BUTTON_SETTINGS_ON_OFF_CONTROLS = 47;
	private int BUTTON_SETTINGS_CONTROLS_AUTO = 48;
	private int BUTTON_SETTINGS_CONTROLS_MANUAL = 49;
	private int BUTTON_SETTINGS_IN_APP = 50;
	private int BUTTON_SETTINGS_BACK = 51;
	private int BUTTON_SETTINGS_MUSIC = 52;
	private int BUTTON_SETTINGS_INFO = 53;
	private int BUTTON_SETTINGS_CHOOSE_SKATER = 54;
	private int BUTTON_SETTINGS_CHOOSE_BMX = 55;
	
	
	private int BUTTON_IAP_BACK = 56;
	private int BUTTON_IAP_SNOW = 57;
	private int BUTTON_IAP_DISH = 58;
	private int BUTTON_IAP_SKI = 59;
	private int BUTTON_IAP_SNOWSKATE = 60;
	private int BUTTON_IAP_BLING = 61;
	private int BUTTON_IAP_BMX = 61012;
	
	private int BUTTON_BUYNOW_GET_IT_HERE = 62;
	private int BUTTON_BUYNOW_BACK = 64;
	private int BUTTON_BUYNOW_PRO_PACK_BACK = 65;
	private int BUTTON_BUYNOW_PRO_PACK_GET_IT_HERE = 66;
	
	
	/// <summary>
	/// Carousel dragging is skipped while this is true; UpdateSlidingToLocation clears it each time
	/// a slide finishes.
	/// </summary>
	private bool notDragging;
	/// <summary>
	/// True only in the editor (set in Start). It makes CheckButtonDown, GetButtonDownPos and the
	/// carousel code read the mouse instead of touches.
	/// </summary>
	private bool keysEnabled;
	/// <summary>
	/// Minimum time in seconds a pressed button keeps its tint before UpdateButtonPressed acts on
	/// it.
	/// </summary>
	private float buttonPressedDelay = 0.2f;
	
	/// <summary>
	/// Pending-press state: the timer counts up from the press, currentButtonID holds what was hit,
	/// and buttonPressed keeps Update in UpdateButtonPressed until ResetButtonColours clears it.
	/// </summary>
	private float buttonPressedTimer;
	private int currentButtonID;
	private bool buttonPressed;
	private bool firstRun = true;
	
	/// <summary>
	/// Set in Start for tablet aspect ratios; it makes UpdateLocationDrag halve finger movement.
	/// </summary>
	private bool iPadMode;
	
	private int menuModeBeforeBanner;
	
	/// <summary>
	/// Remembers which ride button started a purchase, so a successful purchase selects that ride
	/// only if it matches. Start seeds it with the snowboard button, so a success that no ride
	/// button started leaves the selected ride as it was.
	/// </summary>
	private int lastIAPButtonPressed;
	
	private string reviewOKButtonText = "Review Now";
	private string purchaseCancelButtonText = "Cancel";
	private string reviewCancelButtonText = "No Thanks...";
	private string reviewBuyNowButtonText = "Buy Now";
	private bool confirmPurchase;
	
	
	private bool playerClickedOnAchievements;
	private bool playerClickedOnLeaderboards;
	
	private int callCount = 1;
	
	private Texture[] levelSelectBackgroundTextures;
	
	/// <summary>
	/// When set, a failed or back-dismissed content request is followed by a "phmoregames" request,
	/// and the flag is cleared so this happens once.
	/// </summary>
	private bool pressedMoreGames;
	
	private bool authenticatingThisRound;
	
	public static int adShowCount = 0;
	
	
	/// <summary>
	/// Each handler added here is removed in OnDisable, so callbacks do not stack up if the
	/// component is disabled and enabled again.
	/// </summary>
	void OnEnable()
	{
		//needed to show android store menus
		StoreHelper.RegisterEventHandlers();
		AdHelper.RegisterEventHandlers();
		
		//upsight functionality
		UpsightManager.contentDidDisplayEvent += upsightContentShown;
		UpsightManager.contentDismissedEvent += upsightContentDismissed;
		UpsightManager.contentRequestFailedEvent += upsightContentError;
		
	}

	void OnDisable()
	{
		StoreHelper.DeregisterEventHandlers();
		AdHelper.DeregisterEventHandlers();
		
		//upsight functionality
		UpsightManager.contentDidDisplayEvent -= upsightContentShown;
		UpsightManager.contentDismissedEvent -= upsightContentDismissed;
		UpsightManager.contentRequestFailedEvent -= upsightContentError;
			
	}
	
	private void mediaPlayerCancelled()
	{
		
	}
	
	
	/// <summary>
	/// On the very first main-menu play it only consumes the first-play flag and marks the
	/// interstitial as shown, so no ad appears. Later calls show an interstitial only while
	/// AdHelper.AllowAdmobWaterfall is true. The flag is cleared before showing, so further calls
	/// (for example from dismissal callbacks) show nothing until Start sets it again.
	/// </summary>
	void ShowAdMobInterstitialWaterfall()
	{
		if(GlobalSettings.MainMenuIsFirstPlay())
		{
			GlobalSettings.DisableMainMenuFirstPlay();
			GlobalSettings.interstitialHasShownOnce = true;
			return;
		}
		
		//chartboost will re-open game, ensure only loads admob once, then toggles bool to let chartboost through
		if(AdHelper.AllowAdmobWaterfall)
		{
			AdHelper.AllowAdmobWaterfall = false;
			AdHelper.AdmobShowInterstitial();
		}
		
	}
	
	// Listen to failed content requests
	private void upsightContentError(string placement, string error)
	{
		// A failed request while more games is pending is retried once as a "phmoregames" request.
		// The ad waterfall below still runs either way.
		if(pressedMoreGames)
		{
			pressedMoreGames = false;
			Upsight.sendContentRequest("phmoregames", true, true);
		}
		
		ShowAdMobInterstitialWaterfall();
	}
	
	// Listen to content events
	private void upsightContentShown(string placement)
	{
		Debug.Log("CALLED CONTENT SHOWN HERE BH101");
		// Pause the game here
		Time.timeScale = 0;
	}
	
	// Listen to content dismissal events
	private void upsightContentDismissed(string placementId, string dismissType)
	{
		Debug.Log("BH101 PlayHaven DISMISSED HERE:"+placementId);
		// Unpause the game
		Time.timeScale = 1;
		
		if (dismissType.Equals("contentunittriggereddismiss", StringComparison.OrdinalIgnoreCase))
		{
			ShowAdMobInterstitialWaterfall();
		}
		else if (dismissType.Equals("BackButton", StringComparison.OrdinalIgnoreCase))
		{
			// A back-button dismiss with more games pending opens the more-games placement.
			// Otherwise it counts as the interstitial having been shown, and the next in-game
			// placement is preloaded only for players who have never bought anything.
			if(pressedMoreGames)
			{
				pressedMoreGames = false;
				Upsight.sendContentRequest("phmoregames", true, true);
			}
			else
			{
				GlobalSettings.interstitialHasShownOnce = true;
				
				
	            if (!GlobalSettings.HasPurchasedPreviously())
	            {
	                // Preload the next content to be shown.
					Upsight.preloadContentRequest("ingamefinish");
				}
				
			}
			
		}
	}
	
	/// <summary>
	/// Hides the main menu hourglass once authentication completes.
	/// </summary>
	private void playerAuthenticated()
	{
		authenticatingThisRound = false;
		HideGUIButton(mainMenuHourglass);
		
	}
	
	private void playerFailedToAuthenticate(string errorMsg)
	{
		
	}
	
	/// <summary>
	/// Handles the actual store/product actions that need to occur
	/// </summary>
	private void HandleStorePurchaseAndQueryActions()
	{
		StoreHelper.MessageInfo messageInfo = StoreHelper.GetStoreMessageInfo();

		// Called from every Update, so a null result simply means no store message is waiting this
		// frame.
		if(messageInfo == null) return;

		// The purchase overlay is closed for every message type, including failures, so the player
		// is never left on the loading screen after the store answers.
		HideLoadingScreen();

		if (messageInfo.Type == StoreHelper.Message.PurchaseSucceeded)
		{
			HandleStorePurchaseSucceeded(messageInfo);
		}
		else if (messageInfo.Type == StoreHelper.Message.PurchaseFailed)
		{
			// treat 'already owned' restore purcahse as a success
			if (messageInfo.AlreadyOwned)
			{
				EtceteraAndroid.showAlert("Purchase Restored", "Purchase Restored. You already own this product. ", "Done");
				HandleStorePurchaseSucceeded(messageInfo);
			}
			else
			{
				// A failure with no error message closes the overlay silently, with no alert.
				if (messageInfo.ErrorMessage != null)
				{
					EtceteraAndroid.showAlert("Purchase Failed", ""+messageInfo.ErrorMessage, "Done");
				}
			}
		}
		else if (messageInfo.Type == StoreHelper.Message.QuerySucceeded)
		{
			HandleStoreQuerySucceeded(messageInfo);
		}
	}
	
	
	/// <summary>
	/// Processes any Store successes
	/// </summary>
	/// <param name='messageInfo'>
	/// Message info.
	/// </param>
	private void HandleStorePurchaseSucceeded(StoreHelper.MessageInfo messageInfo) {
		// The ID is upper-cased before comparison, so it matches only GlobalSettings IDs that are
		// themselves upper case.
		string productID = messageInfo.ProductId.ToUpperInvariant();

		HideLoadingScreen();
		
		// The purchased-before flag is set once on the first successful purchase. Start and the
		// dismissal handler check it to skip interstitial caching and preloading.
		if(!GlobalSettings.HasPurchasedPreviously())
		{
			GlobalSettings.SetHasPurchasedPreviously();
		}
		
		if (productID.Equals(GlobalSettings.productIDSki)) 
		{
			// Each ride branch is guarded by its purchased flag, so a repeat success for something
			// already owned changes nothing, not even the shop display.
			if(!GlobalSettings.purchasedSki)
			{
				GlobalSettings.PurchaseSki();
				// The new ride becomes the selected vehicle only if its own shop button started
				// the purchase. For example, a restored dish success while lastIAPButtonPressed
				// still holds the snowboard ID unlocks the dish but keeps the snowboard selected.
				if(lastIAPButtonPressed == BUTTON_IAP_SKI) GlobalSettings.currentVehicleType = GlobalSettings.VehicleType.SKI;
				PopulateIAPScreen();
				GlobalSettings.SaveLevelSelectUserData();
			}
		}
		else if (productID.Equals(GlobalSettings.productIDDish))
		{
			if(!GlobalSettings.purchasedDish)
			{
				GlobalSettings.PurchaseDish();
				if(lastIAPButtonPressed == BUTTON_IAP_DISH) GlobalSettings.currentVehicleType = GlobalSettings.VehicleType.DISH;
				PopulateIAPScreen();
				GlobalSettings.SaveLevelSelectUserData();
			}
		}
		else if (productID.Equals(GlobalSettings.productIDSkate))
		{
			if(!GlobalSettings.purchasedSnowSkate)
			{
				GlobalSettings.PurchaseSnowSkate();
				if(lastIAPButtonPressed == BUTTON_IAP_SNOWSKATE) GlobalSettings.currentVehicleType = GlobalSettings.VehicleType.SNOWSKATE;
				PopulateIAPScreen();
				GlobalSettings.SaveLevelSelectUserData();
			}
		}
		else if (productID.Equals(GlobalSettings.productIDBling))
		{
			if(!GlobalSettings.purchasedBling)
			{
				GlobalSettings.PurchaseBling();
				if(lastIAPButtonPressed == BUTTON_IAP_BLING) GlobalSettings.currentVehicleType = GlobalSettings.VehicleType.BLINGSON;
				PopulateIAPScreen();
				GlobalSettings.SaveLevelSelectUserData();
			}
		}
		
		else if (productID.Equals(GlobalSettings.productIDBMX))
		{
			if(!GlobalSettings.purchasedBMX)
			{
				GlobalSettings.PurchaseBMX();
				if(lastIAPButtonPressed == BUTTON_IAP_BMX) GlobalSettings.currentVehicleType = GlobalSettings.VehicleType.BMX;
				PopulateIAPScreen();
				GlobalSettings.SaveLevelSelectUserData();
			}
		}
		
		else if (productID.Equals(GlobalSettings.productIDProPack) && !GlobalSettings.purchasedProPack)
		{
			GlobalSettings.PurchaseProPack();
			// The pro pack raises the level count per location and saves 16 unlocked levels for
			// each of locations 1 to 4. It then points the carousel at panel 1, saves, and reloads
			// SCENE_MENU_B, so nothing after this runs in the current menu.
			GlobalSettings.numberOfLevelsPerLocation = GlobalSettings.numberOfLevelsPerLocationProPack;
			GlobalSettings.SaveNumberOfLevelsUnlocked(1,16);
			GlobalSettings.SaveNumberOfLevelsUnlocked(2,16);
			GlobalSettings.SaveNumberOfLevelsUnlocked(3,16);
			GlobalSettings.SaveNumberOfLevelsUnlocked(4,16);
			GlobalSettings.SaveMenuCurrentPanel(1);
			SlideToLocation(1);
			GlobalSettings.SaveLevelSelectUserData();
			Debug.Log("NUMBER LEVS UNLOCK:"+GlobalSettings.numberOfLevelsUnlocked[0]);
			Application.LoadLevel(GlobalSettings.SCENE_MENU_B);
		}
		
		
	}

	/// <summary>
	/// Processes any Store Queries
	/// </summary>
	/// <param name='messageInfo'>
	/// Message info.
	/// </param>
	private void HandleStoreQuerySucceeded(StoreHelper.MessageInfo messageInfo)
	{
		HideLoadingScreen();

		// we only want to restore information on app load
		if (!StoreHelper.HasRestoredPurchases())
		{
			bool restoredPurchase = false;
			
			foreach(StoreHelper.ProductInfo prodInfo in messageInfo.ProductInfoQueryResults)
			{
				// Products the store does not report as previously purchased are skipped.
				if (!prodInfo.PreviouslyPurchased)
				{
					continue;
				}
				else
				{
					restoredPurchase = true;
					
					
					string productID = prodInfo.ProductId.ToUpperInvariant();

					// Restored rides are unlocked without changing the selected vehicle, unlike
					// the purchase path.
					if (productID.Equals(GlobalSettings.productIDSki) && !GlobalSettings.purchasedSki) 
					{
						GlobalSettings.PurchaseSki();
					}
					else if (productID.Equals(GlobalSettings.productIDDish) && !GlobalSettings.purchasedDish)
					{
						GlobalSettings.PurchaseDish();
					}
					else if (productID.Equals(GlobalSettings.productIDSkate) && !GlobalSettings.purchasedSnowSkate)
					{
						GlobalSettings.PurchaseSnowSkate();
					}
					else if (productID.Equals(GlobalSettings.productIDBling) && !GlobalSettings.purchasedBling)
					{
						GlobalSettings.PurchaseBling();
					}
					else if (productID.Equals(GlobalSettings.productIDBMX) && !GlobalSettings.purchasedBMX)
					{
						GlobalSettings.PurchaseBMX();
					}
					else if (productID.Equals(GlobalSettings.productIDProPack) && !GlobalSettings.purchasedProPack)
					{
						// Same pro pack unlock as a fresh purchase, but without reloading the
						// scene; the sprite rebuild below makes the change visible instead.
						GlobalSettings.PurchaseProPack();
						GlobalSettings.numberOfLevelsPerLocation = GlobalSettings.numberOfLevelsPerLocationProPack;
						GlobalSettings.SaveNumberOfLevelsUnlocked(1,16);
						GlobalSettings.SaveNumberOfLevelsUnlocked(2,16);
						GlobalSettings.SaveNumberOfLevelsUnlocked(3,16);
						GlobalSettings.SaveNumberOfLevelsUnlocked(4,16);
					}
				}
				
			}
			
			// Save all modifications to the users purchases since we saved new info
			if(restoredPurchase)
			{
				GlobalSettings.SaveLevelSelectUserData();
				// Old quads are destroyed before CreateGeneratedSprites overwrites the fields that
				// refer to them. Unity's Destroy takes effect at the end of the frame, so old and
				// new quads exist together briefly.
				DestroyGeneratedSprites();
				CreateGeneratedSprites();
				LockUnlockLocationPanels();
								
				if(!GlobalSettings.HasPurchasedPreviously())
				{
					GlobalSettings.SetHasPurchasedPreviously();
				}
			}
			StoreHelper.SetHasRestoredPurchases();
			
		}
		
	}
	
	private void purchaseFailed( string error )
	{
	}
	
	
	private void purchaseCancelled( string error )
	{
	}
	
	
	/// <summary>
	/// Runs the same unlock steps as a real pro pack purchase, including the scene reload, but
	/// never marks the player as having purchased before. UpdateButtonPressed calls it from panel 7
	/// only in the editor.
	/// </summary>
	private void SimulateProPackPurchase()
	{
		GlobalSettings.PurchaseProPack();
		GlobalSettings.numberOfLevelsPerLocation = GlobalSettings.numberOfLevelsPerLocationProPack;
		GlobalSettings.SaveNumberOfLevelsUnlocked(1,16);
		GlobalSettings.SaveNumberOfLevelsUnlocked(2,16);
		GlobalSettings.SaveNumberOfLevelsUnlocked(3,16);
		GlobalSettings.SaveNumberOfLevelsUnlocked(4,16);
		GlobalSettings.SaveMenuCurrentPanel(1);
		SlideToLocation(1);
		GlobalSettings.SaveLevelSelectUserData();
		Debug.Log("NUMBER LEVS UNLOCK:"+GlobalSettings.numberOfLevelsUnlocked[0]);
		Application.LoadLevel(GlobalSettings.SCENE_MENU_B);
	}
	
	
	/// <summary>
	/// Only an exact, case-sensitive match with purchaseCancelButtonText closes the purchase
	/// overlay; any other button leaves it up.
	/// </summary>
	private void alertButtonClicked(string buttonText )
	{
		if( buttonText.Equals( purchaseCancelButtonText ) )
		{
			HideLoadingScreen();
		}
	}
	
	private void promptCancelled()
	{
	}
	
	
	void Start()
	{

		
		// Products are queried only until StoreHelper reports purchases as restored, so later menu
		// loads skip the query and HandleStoreQuerySucceeded's restore block.
		if(!StoreHelper.HasRestoredPurchases())
		{
			string[] productIds = new string[] {
				GlobalSettings.productIDSki,
				GlobalSettings.productIDDish,
				GlobalSettings.productIDSkate, 
				GlobalSettings.productIDBling,
				GlobalSettings.productIDBMX,
				GlobalSettings.productIDProPack
			};
			StoreHelper.QueryProducts(productIds);	
		}
		
		
		
		
		Vector3 buttonPos;
		// Moves the shop button along x only, keeping its y and z.
		buttonPos = mainMenuShopButton.position;
		mainMenuShopButton.position = new Vector3(119.723f, buttonPos.y, buttonPos.z);
		
		
		
		
		AdMobAndroid.destroyBanner();
		
		// An interstitial is cached only for players who have never bought anything, and only when
		// one is not already cached.
		if (!GlobalSettings.HasPurchasedPreviously() && !ChartboostAndroid.hasCachedInterstitial("HomeScreen"))
		{
			ChartboostAndroid.cacheInterstitial("HomeScreen");
		}
		// Seeds the purchase-origin ride with the snowboard so that restored or unrelated purchase
		// successes do not change the selected vehicle.
		lastIAPButtonPressed = BUTTON_IAP_SNOW;
		
		Debug.Log("1  GlobalSettings.numberOfLevelsUnlocked[0]"+GlobalSettings.numberOfLevelsUnlocked[0]);
		
		if(GlobalSettings.IsIpadAspect())
		{
			iPadMode = true;
		}
		
		PrepareAudioTrack();
		
		mainMenuBackground.GetComponent<Renderer>().sharedMaterial = mainMenuBackgroundMaterialNonRetina;
		
		
		
		
		
		// The in-game loading panel starts hidden, and its TextMesh is cached here because
		// UpdateLoadingInGame writes to it on every frame of a scene load.
		HideGUIButton(loadingPanelParent);
		loadingTextMesh = (TextMesh) loadingPanel3DText.GetComponent("TextMesh");
		levelSelectBackgroundTextures = new Texture[4];
		
		
		
		HideGUIButton(mainMenuHourglass);
		
		callCount++;
		HideGUIButton(settingsMusicButton);
		HideGUIButton(loadingBackground);
		HideGUIButton(loadingText);
		HideGUIButton(loadingHourglass);
		HideGUIButton(locationMenuHourglass);

		
		// Saved data and achievements must be loaded before anything below reads level counts,
		// purchases or settings from GlobalSettings.
		GlobalSettings.LoadLevelSelectUserData();
		GlobalSettings.LoadAchievements();

		// On the first menu load of an app session, default values are initialised only if the
		// game has never been played. Then the play count is raised and saved.
		if(GlobalSettings.firstLoadApp)
		{
			if(GlobalSettings.timesPlayed == 0)
			{
				GlobalSettings.InitLevelSelectUserValues();
			}
			
			GlobalSettings.firstLoadApp = false;
			GlobalSettings.timesPlayed++;
			GlobalSettings.SaveLevelSelectUserData();
		}

		
		// Must run before ResetButtonColours, JumpToLocation and LockUnlockLocationPanels, because
		// they all use the generated carousel quads.
		CreateGeneratedSprites();
		ResetButtonColours();
		GlobalSettings.LoadLevelScores();
		
		keysEnabled = false;
		if(Application.isEditor) keysEnabled = true;
		
		createdButtons = true;
		
		DisableAllCameras();
		mainMenuCamera.enabled = true;
		bool adPromoSet = false;


		// Picks the opening screen in priority order: buy-now promo, pro-pack promo, shop redirect
		// from a level, return from a level (main menu in lite mode, otherwise the carousel), and
		// main menu by default. adPromoSet records that a promo was shown so the interstitial
		// below is skipped.
		if(GlobalSettings.showBuyNowFullScreen)
		{
			adPromoSet = true;
			SetMenuMode(MENU_BUY_NOW);
			GlobalSettings.showBuyNowFullScreen = false;
		}
		else if(GlobalSettings.showProPackBuyNowFullScreen)
		{
			adPromoSet = true;
			SetMenuMode(MENU_BUY_NOW_PRO_PACK);
			GlobalSettings.showProPackBuyNowFullScreen = false;
		}
		else if(GlobalSettings.redirectShopFromIngame)
		{
			SetMenuMode(MENU_IAP);
		}
		else if(GlobalSettings.inGame)
		{
			if(GlobalSettings.liteMode && !GlobalSettings.freeFullVersion)
			{
				SetMenuMode(MENU_MAIN);
			}
			else
			{
				SetMenuMode(MENU_LOCATION);	
			}
		}
		else
		{
			SetMenuMode(MENU_MAIN);
		}
		// A stored panel of 0 would match no case in JumpToLocation and leave the camera where it
		// is, so it is raised to panel 1.
		if(GlobalSettings.menuCurrentPanelNumber == 0)
		{
			GlobalSettings.menuCurrentPanelNumber = 1;
			
		}
		
		JumpToLocation(GlobalSettings.menuCurrentPanelNumber);
		SetLocationDotPosition(GlobalSettings.menuCurrentPanelNumber);		
		
		LockUnlockLocationPanels();
		PopulateLocationPanelTexts();
		PopulateSettingsMenu();
		debugText.text =  "TOTAL SCORE:"+GlobalSettings.GetTotalScore();
		
		// When arriving back from menu B, full versions open on the carousel. A pending pro pack
		// purchase is started immediately, with its overlay centred on the carousel camera.
		if(GlobalSettings.loadingMenuAFromB)
		{
			GlobalSettings.loadingMenuAFromB = false;
			
			if(!GlobalSettings.liteMode || GlobalSettings.freeFullVersion)
			{
				SetMenuMode(MENU_LOCATION);
				if(GlobalSettings.buyingProPack)
				{
					GlobalSettings.buyingProPack = false;
					ShowLoadingScreen(LOADING_INAPP_PRO_PACK);
					
				}
				
			}
		}
		
		// The interstitial waterfall runs only when the ad flag is set, no promo or shop redirect
		// took over the screen, and the player has never bought anything.
		if(GlobalSettings.showAdBannerFullScreen && !adPromoSet && !GlobalSettings.redirectShopFromIngame && !GlobalSettings.HasPurchasedPreviously())
		{
			AdHelper.AllowAdmobWaterfall = true;
			ShowAdMobInterstitialWaterfall();			
		}
		
		
		SetRelativeControlPositions();
		//FreeVersion adjustments
		if(GlobalSettings.liteMode && !GlobalSettings.freeFullVersion)
		{
			
			ShowGUIButton(mainMenuCaptionFREE);
			HideGUIButton(mainMenuCaptionPRO);
			
		}
		else
		{
			if(GlobalSettings.purchasedProPack)
			{
				ShowGUIButton(mainMenuCaptionPRO);
				HideGUIButton(mainMenuCaptionFREE);
			}
			else
			{
				
				HideGUIButton(mainMenuCaptionPRO);
				HideGUIButton(mainMenuCaptionFREE);
			}
		}
		
		
		
		// In the full version the play and options buttons shift 17 units right of their lite-mode
		// placement.
		if(!GlobalSettings.liteMode)
		{
			mainMenuPlayButton.position = new Vector3(mainMenuPlayButton.position.x + 17, mainMenuPlayButton.position.y, mainMenuPlayButton.position.z);
			mainMenuOptionsButton.position = new Vector3(mainMenuOptionsButton.position.x + 17, mainMenuOptionsButton.position.y, mainMenuOptionsButton.position.z);
			
		}
		Debug.Log("2 GlobalSettings.numberOfLevelsUnlocked[0]"+GlobalSettings.numberOfLevelsUnlocked[0]);
		
		
		
		// Atlas rectangles are given as left, top, right, bottom pixels in a 1024 atlas. For
		// example, {0,670,512,940} gives a texture offset of (0, 84/1024 ≈ 0.082) and a scale of
		// (0.5, 270/1024 ≈ 0.264).
		SetGuiUV(moreGames3xIHZ,new float[]{0,83,1024,657},1024);
		SetGuiUV(moreGames3xBMX,new float[]{512,670,1024,940},1024);
		SetGuiUV(moreGames3xSKATER,new float[]{0,670,512,940},1024);

		
		
	}
	/// <summary>
	/// Locations above 4 are never locked. Location n is locked only when
	/// numberOfLevelsUnlocked[n-1] is 0, so location 3 reads index 2. Location numbers must be 1 or
	/// more.
	/// </summary>
	public bool IsLocationLocked(int locationNumber)
	{
		if(locationNumber > 4) return false;
		
		if(GlobalSettings.numberOfLevelsUnlocked[locationNumber-1] == 0) return true;
		
		return false;
	}
	

	/// <summary>
	/// Runs from Start and from every Update, so changing the sound setting starts or stops the
	/// music within a frame.
	/// </summary>
	void PrepareAudioTrack()
	{
		// The first menu scene's music object is adopted and marked DontDestroyOnLoad, so it
		// survives scene loads. Later menu loads keep the adopted one and leave their own copy
		// unused.
		if(GlobalSettings.soundMenuMusic == null)
		{
			GlobalSettings.soundMenuMusic = soundMenuMusic;
			DontDestroyOnLoad(GlobalSettings.soundMenuMusic);
		}
		
		if(GlobalSettings.soundEnabled)
		{
			if(IsIpodMusicPlaying())
			{
				GlobalSettings.soundMenuMusic.GetComponent<AudioSource>().Stop();
			}
			else
			{
				// Play is called only when the music is not already playing, so calling this every
				// frame never restarts the track.
				if(!GlobalSettings.soundMenuMusic.GetComponent<AudioSource>().isPlaying)
				{
					GlobalSettings.soundMenuMusic.GetComponent<AudioSource>().Play();
				}
			}
		}
		else
		{
			GlobalSettings.soundMenuMusic.GetComponent<AudioSource>().Stop();
		}
	}

	/// <summary>
	/// Only locations 2 to 4 have locked artwork. Each pair shows exactly one of its unlocked and
	/// locked quads according to IsLocationLocked.
	/// </summary>
	void LockUnlockLocationPanels()
	{
		if(!IsLocationLocked(2))
		{
			HideGUIButton(GUI_locationPanel2Locked);
			ShowGUIButton(GUI_locationPanel2);
		}
		else
		{
			ShowGUIButton(GUI_locationPanel2Locked);
			HideGUIButton(GUI_locationPanel2);
		}
		
		if(!IsLocationLocked(3))
		{
			HideGUIButton(GUI_locationPanel3Locked);
			ShowGUIButton(GUI_locationPanel3);
		}
		else
		{
			ShowGUIButton(GUI_locationPanel3Locked);
			HideGUIButton(GUI_locationPanel3);
		}
		
		if(!IsLocationLocked(4))
		{
			HideGUIButton(GUI_locationPanel4Locked);
			ShowGUIButton(GUI_locationPanel4);
		}
		else
		{
			ShowGUIButton(GUI_locationPanel4Locked);
			HideGUIButton(GUI_locationPanel4);
		}
	}

	
	void Update()
	{
		// Store messages are handled before the early returns below, so a purchase result can
		// close the overlay even while the loading screen is blocking input.
		HandleStorePurchaseAndQueryActions();
		
		PrepareAudioTrack();
		
		// Once a level or menu scene load has started, only the loading text animates and all
		// input is ignored.
		if(showLoadingIngame)
		{
			UpdateLoadingInGame();
			return;
		}
		
		if(firstRun)
		{
			firstRun = false;
			
		}
		
		
			
			
		if(loadingScreen)
		{
			UpdateLoadingScreen();
			return;
		}
			
		// A pending press is finished before any new press is looked for, so at most one button is
		// acted on at a time.
		if(buttonPressed)
		{
			UpdateButtonPressed();
		}
		else
		{
			CheckForButtonPress();
		}
				
		if(slidingToLocation)
		{
			UpdateSlidingToLocation();
		}
		
		
		if(currentMenuMode == MENU_LOCATION)
		{
			// Touch devices swipe through UpdateLocationSwipe; the editor drags with the mouse instead.
			if(!keysEnabled)
			{
				UpdateLocationSwipe();
			}
			else
			{  //mouse / keyboard
				// In the editor, holding the mouse drags the carousel unless a finished slide has
				// not yet cleared notDragging, and releasing ends the drag.
				if(CheckButtonDown())
				{
					if(currentMenuMode ==  MENU_LOCATION && !notDragging) UpdateLocationDrag();
				}
				else
				{
					if(dragging) OnDragEnd();
				}
			}
			
		}
		// Turns 1.2 degrees per frame, so its speed depends on frame rate.
		mainMenuHourglass.Rotate(0,1.2f,0);
		CheckAndroidBackButton();
		
		
	}

	/// <summary>
	/// Unity maps the Android back key to KeyCode.Escape. From the carousel it goes back to the
	/// main menu; on any other screen, including shop and settings, it quits the app.
	/// </summary>
	void CheckAndroidBackButton()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if(currentMenuMode == MENU_LOCATION)
			{
				SetMenuMode(MENU_MAIN);
			}
			else
			{
				Application.Quit();
			}
		}
	}
	
	/// <summary>
	/// Returns a constant false, so PrepareAudioTrack always lets the menu music follow the sound
	/// setting.
	/// </summary>
	public bool IsIpodMusicPlaying()
	{
		return false;
		
	}
	
	/// <summary>
	/// Each location panel shows completed over per-location levels, such as "5/16" after five
	/// levels with the pro pack count of 16. Achievements are shown as percentages, and panel 5
	/// shows races completed out of the race count.
	/// </summary>
	void PopulateLocationPanelTexts()
	{
		int levelsUnlocked = GlobalSettings.numberOfLevelsUnlocked[0];
		
		TextMesh panelText1 = (TextMesh) locationMenuPanelLevelsUnlocked1.GetComponent("TextMesh");
		TextMesh panelText2 = (TextMesh) locationMenuPanelLevelsUnlocked2.GetComponent("TextMesh");
		TextMesh panelText3 = (TextMesh) locationMenuPanelLevelsUnlocked3.GetComponent("TextMesh");
		TextMesh panelText4 = (TextMesh) locationMenuPanelLevelsUnlocked4.GetComponent("TextMesh");
		TextMesh panelText5 = (TextMesh) locationMenuPanelRacesUnlocked5.GetComponent("TextMesh");
		
		
		TextMesh panelTextAchieve1 = (TextMesh) locationMenuPanelAchievements1.GetComponent("TextMesh");
		TextMesh panelTextAchieve2 = (TextMesh) locationMenuPanelAchievements2.GetComponent("TextMesh");
		TextMesh panelTextAchieve3 = (TextMesh) locationMenuPanelAchievements3.GetComponent("TextMesh");	
		TextMesh panelTextAchieve4 = (TextMesh) locationMenuPanelAchievements4.GetComponent("TextMesh");
		
		int levelsCompleted1 = GlobalSettings.numberOfLevelsCompleted[0];
		int levelsCompleted2 = GlobalSettings.numberOfLevelsCompleted[1];
	    int levelsCompleted3 = GlobalSettings.numberOfLevelsCompleted[2];
	    int levelsCompleted4 = GlobalSettings.numberOfLevelsCompleted[3];
		int racesCompleted = GlobalSettings.numberOfRacesCompleted;
		
		panelText1.text = "" + levelsCompleted1 + "/" + GlobalSettings.numberOfLevelsPerLocation;
		panelText2.text = "" + levelsCompleted2 + "/" + GlobalSettings.numberOfLevelsPerLocation;
		panelText3.text = "" + levelsCompleted3 + "/" + GlobalSettings.numberOfLevelsPerLocation;
		panelText4.text = "" + levelsCompleted4 + "/" + GlobalSettings.numberOfLevelsPerLocation;
		
		
		
		panelTextAchieve1.text = ""+GlobalSettings.GetTotalAchievementsPercentageForLocation(1) +"%";
		panelTextAchieve2.text = ""+GlobalSettings.GetTotalAchievementsPercentageForLocation(2) +"%";
		panelTextAchieve3.text = ""+GlobalSettings.GetTotalAchievementsPercentageForLocation(3) +"%";
		panelTextAchieve4.text = ""+GlobalSettings.GetTotalAchievementsPercentageForLocation(4) +"%";
		
		panelText5.text = "" + racesCompleted + "/" + GlobalSettings.numberOfRaces;
	}

	void SetRelativeControlPositions()
	{	
		// Back buttons are pinned at fixed offsets from the top-left corner of each screen's
		// camera, so they stay in the corner on any aspect ratio.
		GlobalSettings.SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_TOP_LEFT, 42, 35, locationMenuBackButton, locationMenuCamera);
		GlobalSettings.SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_TOP_LEFT, 42, 35, settingsBackButton, settingsMenuCamera);
		
		// After a redirect from a level, the shop's back button is pinned to the top-right corner
		// instead and its rotation is reset.
		if(GlobalSettings.redirectShopFromIngame)
		{
			GlobalSettings.SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_TOP_RIGHT, 42, 35, extrasBackButton, extrasMenuCamera);
			extrasBackButton.Rotate(new Vector3(0,0,180));
			extrasBackButton.rotation = Quaternion.Euler(new Vector3(270,0,0));
		}
		else
		{	
			GlobalSettings.SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_TOP_LEFT, 42, 35, extrasBackButton, extrasMenuCamera);
		}
		// Wide aspects (tablet, or ratio above 0.7) shrink the more-games button and use tighter
		// corner offsets. Narrow ones below 0.57 push it further in from the corner.
		if(GlobalSettings.IsIpadAspect() || GlobalSettings.GetAspectRatio() > 0.7)
		{
			
			// Scales the current size, so each call shrinks the button again: two calls would
			// leave it at 0.85 × 0.85 ≈ 72%. Start calls this method once.
			mainMenuMoreGamesButton.localScale = new Vector3(mainMenuMoreGamesButton.localScale.x*0.85f, mainMenuMoreGamesButton.localScale.y*0.85f, mainMenuMoreGamesButton.localScale.z*0.85f);
			GlobalSettings.SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_BOTTOM_RIGHT, 38, 54, mainMenuMoreGamesButton, mainMenuCamera);
			GlobalSettings.SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_TOP_LEFT, 25, 25, moreGamesBack, moreGamesMenuCamera);
			
			GlobalSettings.SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_BOTTOM_LEFT, 43, 25, mainMenuWatchVideoButton, mainMenuCamera);
		}
		else
		{
			if(GlobalSettings.GetAspectRatio() < 0.57)
			{
				GlobalSettings.SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_BOTTOM_RIGHT, 65, 64, mainMenuMoreGamesButton, mainMenuCamera);
			}
			else
			{
				GlobalSettings.SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_BOTTOM_RIGHT, 55, 64, mainMenuMoreGamesButton, mainMenuCamera);
			}
			
			GlobalSettings.SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_TOP_LEFT, 35, 35, moreGamesBack, moreGamesMenuCamera);
			GlobalSettings.SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_BOTTOM_LEFT, 49, 25, mainMenuWatchVideoButton, mainMenuCamera);
		}
		
		
		
		
		GlobalSettings.SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_TOP_LEFT, 29, 31, buyNowBack, upgradeMenuCamera);
		
		GlobalSettings.SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_TOP_LEFT, 29, 31, buyNowProPackBack, buyNowProPackMenuCamera);
		
		
		
		
		
		// Lite-mode button visibility is applied last, after every position has been set.
		HideAndShowLiteModeButtons();
	}

	
	/// <summary>
	/// Mouse position in the editor, otherwise the first touch. Returns (-1,-1) when no touch is
	/// down.
	/// </summary>
	Vector2 GetButtonDownPos()
	{
		if(keysEnabled)
		{
			return new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		}
		
		if(CheckButtonDown())
		{
			return new Vector2(Input.touches[0].position.x, Input.touches[0].position.y);
		}
		
		return new Vector2(-1,-1);
	}
		
	/// <summary>
	/// Records where the finger and the carousel camera were at the start, so UpdateLocationDrag
	/// can move the camera by the offset from these anchors.
	/// </summary>
	void OnDragStart()
	{
		dragging = true;
		dragScreenStartPos = GetButtonDownPos();
		
		if(currentMenuMode == MENU_LOCATION)
		{
			cameraDragStartPos = locationMenuCamera.transform.position;
		}
	}

	/// <summary>
	/// The camera's direction of travel during the drag decides which neighbouring panel to settle
	/// on. A camera that moved less than 10 units is treated as a tap and tested against the panels
	/// first.
	/// </summary>
	void OnDragEnd()
	{
		dragging = false;
		dragScreenEndPos = GetButtonDownPos();
		if(currentMenuMode == MENU_LOCATION)
		{
			cameraDragEndPos = locationMenuCamera.transform.position;
			// A larger start x than end x means the camera moved left, so the slide favours the
			// lower-numbered panel.
			if(cameraDragStartPos.x > cameraDragEndPos.x)
			{
				leftDragMomentum = true;
				
			}
			else
			{
				leftDragMomentum = false;
			}
			
			if(Mathf.Abs(Vector3.Distance(cameraDragStartPos, cameraDragEndPos)) < 10)
			{
				if(CheckLocationPanelHit())
				{
					Debug.Log("PANEL HIT HERE 1");
					return;
				}
			}
			
			// Panels sit 300 units apart from x=670 (panel 1) to x=2470 (panel 7). For example,
			// release at x=1100 falls between panel 2 (970) and panel 3 (1270), so a leftward drag
			// slides to 2 and a rightward drag to 3.
			float currentPosX = locationMenuCamera.transform.position.x;
			
			if(currentPosX <= locationPanel1Position.x)
			{
				SlideToLocation(1);
			}
			else if(currentPosX >= locationPanel1Position.x && currentPosX <= locationPanel2Position.x)
			{
				if(leftDragMomentum)
				{
					SlideToLocation(1);
				}
				else
				{
					SlideToLocation(2);
				}
			}
			else if(currentPosX >= locationPanel2Position.x && currentPosX <= locationPanel3Position.x)
			{
				if(leftDragMomentum)
				{
					SlideToLocation(2);
				}
				else
				{
					SlideToLocation(3);
				}
			}
			else if(currentPosX >= locationPanel3Position.x && currentPosX <= locationPanel4Position.x)
			{
				if(leftDragMomentum)
				{
					SlideToLocation(3);
				}
				else
				{
					SlideToLocation(4);
				}
			}
			else if(currentPosX >= locationPanel4Position.x && currentPosX <= locationPanel5Position.x)
			{
				if(leftDragMomentum)
				{
					SlideToLocation(4);
				}
				else
				{
					SlideToLocation(5);
				}
			}
			else if(currentPosX >= locationPanel5Position.x && currentPosX <= locationPanel6Position.x)
			{
				if(leftDragMomentum)
				{
					SlideToLocation(5);
				}
				else
				{
					SlideToLocation(6);
				}
			}
			else if(currentPosX >= locationPanel6Position.x && currentPosX <= locationPanel7Position.x)
			{
				if(leftDragMomentum)
				{
					SlideToLocation(6);
				}
				else
				{
					SlideToLocation(7);
				}
			}
			else if(currentPosX >= locationPanel7Position.x)
			{
				SlideToLocation(7);
			}
		}
	}
	/// <summary>
	/// How far the camera may be dragged past the first or last panel: with panel 1 at x=670 and
	/// panel 7 at x=2470, camera x stays within 600 to 2540.
	/// </summary>
	float overDragLimit = 70;
	/// <summary>
	/// Camera x is the drag-start x plus the finger's travel divided by divisionFactor. For
	/// example, a finger moving 200 pixels left moves the camera 200 units right, or 100 on tablet
	/// or retina aspects where the factor is 2. The result is then clamped to the over-drag limits.
	/// </summary>
	void UpdateLocationDrag()
	{
		if(!dragging) OnDragStart();
		
			Vector2 dragScreenPos = GetButtonDownPos();
			if(currentMenuMode == MENU_LOCATION)
			{	
				// divisionFactor is a field that is never set back to 1, so once raised it stays
				// at 2.
				if(iPadMode || GlobalSettings.IsRetinaAspect()) divisionFactor = 2;
				locationMenuCamera.transform.position = new Vector3(cameraDragStartPos.x + (dragScreenStartPos.x - dragScreenPos.x)/divisionFactor, locationMenuCamera.transform.position.y, locationMenuCamera.transform.position.z);
				if(locationMenuCamera.transform.position.x < GUI_locationPanel1.position.x - overDragLimit)
				{
					locationMenuCamera.transform.position = new Vector3(GUI_locationPanel1.position.x - overDragLimit, locationMenuCamera.transform.position.y, locationMenuCamera.transform.position.z);
				}
				else if(locationMenuCamera.transform.position.x > GUI_locationPanel7.position.x + overDragLimit)
				{
					locationMenuCamera.transform.position = new Vector3(GUI_locationPanel7.position.x + overDragLimit, locationMenuCamera.transform.position.y, locationMenuCamera.transform.position.z);
				}
			}
		
		
		
	}
	
	/// <summary>
	/// Saves the chosen panel and starts an async load of SCENE_MENU_B. Setting showLoadingIngame
	/// makes Update only animate the loading text from now on, and the loading panel is centred on
	/// the carousel camera.
	/// </summary>
	void SetMenuLevelSelectMode(int locationNumber)
	{
		GlobalSettings.menuCurrentPanelNumber = locationNumber;
		showLoadingIngame = true;
		
		loadingPanelParent.position = new Vector3(locationMenuCamera.transform.position.x, locationMenuCamera.transform.position.y, loadingPanelParent.position.z);
		Application.LoadLevelAsync(GlobalSettings.SCENE_MENU_B);
	}
	
	/// <summary>
	/// A purchase overlay that gets no store answer is hidden after timeoutDelay (30 s). Only the
	/// overlay closes; no store call is made here.
	/// </summary>
	void UpdateLoadingScreen()
	{
		loadingHourglass.Rotate(0,1.2f,0);
		if(!confirmPurchase)
		{
			timeoutTimer += Time.deltaTime;
			if(timeoutTimer > timeoutDelay)
			{
				timeoutTimer = 0;
				HideLoadingScreen();
			}
		}
	}
	
	/// <summary>
	/// The timer and confirmation flag are reset before the overlay is shown, so each purchase gets
	/// a full timeout.
	/// </summary>
	void ShowLoadingScreen(int loadingMode)
	{
		timeoutTimer = 0;
		confirmPurchase = false;
		ShowGUIButton(loadingBackground);
		ShowGUIButton(loadingText);
		ShowGUIButton(loadingHourglass);
		
		
		currentLoadingMode = loadingMode;
		loadingScreen = true;
		// Each ride centres the overlay on the shop background, with the hourglass 25 units below
		// and the text 25 units above. It then starts the store purchase at once. A mode with no
		// branch shows the overlay without a purchase, and the timeout later closes it.
		if(loadingMode == LOADING_INAPP_SKI)
		{
			loadingBackground.position = new Vector3(extrasBackground.position.x, extrasBackground.position.y, loadingBackground.position.z);
			loadingHourglass.position = new Vector3(extrasBackground.position.x, extrasBackground.position.y-25, loadingHourglass.position.z - 0.2f);
			loadingText.position = new Vector3(extrasBackground.position.x, extrasBackground.position.y+25, loadingText.position.z);
			StoreHelper.PurchaseProduct(GlobalSettings.productIDSki);
		}
		else if(loadingMode == LOADING_INAPP_SNOWSKATE)
		{
			loadingBackground.position = new Vector3(extrasBackground.position.x, extrasBackground.position.y, loadingBackground.position.z);
			loadingHourglass.position = new Vector3(extrasBackground.position.x, extrasBackground.position.y-25, loadingHourglass.position.z - 0.2f);
			loadingText.position = new Vector3(extrasBackground.position.x, extrasBackground.position.y+25, loadingText.position.z);
			StoreHelper.PurchaseProduct(GlobalSettings.productIDSkate);
		}
		else if(loadingMode == LOADING_INAPP_DISH)
		{
			loadingBackground.position = new Vector3(extrasBackground.position.x, extrasBackground.position.y, loadingBackground.position.z);
			loadingHourglass.position = new Vector3(extrasBackground.position.x, extrasBackground.position.y-25, loadingHourglass.position.z - 0.2f);
			loadingText.position = new Vector3(extrasBackground.position.x, extrasBackground.position.y+25, loadingText.position.z);
			StoreHelper.PurchaseProduct(GlobalSettings.productIDDish);
		}
		else if(loadingMode == LOADING_INAPP_BLINGSON)
		{
			loadingBackground.position = new Vector3(extrasBackground.position.x, extrasBackground.position.y, loadingBackground.position.z);
			loadingHourglass.position = new Vector3(extrasBackground.position.x, extrasBackground.position.y-25, loadingHourglass.position.z - 0.2f);
			loadingText.position = new Vector3(extrasBackground.position.x, extrasBackground.position.y+25, loadingText.position.z);
			StoreHelper.PurchaseProduct(GlobalSettings.productIDBling);
			
		}
		else if(loadingMode == LOADING_INAPP_BMX)
		{
			loadingBackground.position = new Vector3(extrasBackground.position.x, extrasBackground.position.y, loadingBackground.position.z);
			loadingHourglass.position = new Vector3(extrasBackground.position.x, extrasBackground.position.y-25, loadingHourglass.position.z - 0.2f);
			loadingText.position = new Vector3(extrasBackground.position.x, extrasBackground.position.y+25, loadingText.position.z);
			StoreHelper.PurchaseProduct(GlobalSettings.productIDBMX);
		}
		else if(loadingMode == LOADING_INAPP_PRO_PACK)
		{
			// The pro pack can be bought from the carousel, so its overlay is centred on the
			// carousel camera instead.
			loadingBackground.position = new Vector3(locationMenuCamera.transform.position.x, locationMenuCamera.transform.position.y, loadingBackground.position.z);
			loadingHourglass.position = new Vector3(locationMenuCamera.transform.position.x, locationMenuCamera.transform.position.y-25, loadingHourglass.position.z);
			loadingText.position = new Vector3(locationMenuCamera.transform.position.x, locationMenuCamera.transform.position.y+25, loadingText.position.z);
			StoreHelper.PurchaseProduct(GlobalSettings.productIDProPack);
		}
		
	}
	
	/// <summary>
	/// Restores input handling in Update by clearing loadingScreen. HideGUIButton only shifts a
	/// visible element, so calling this when nothing is shown does no harm.
	/// </summary>
	void HideLoadingScreen()
	{
		HideGUIButton(loadingBackground);
		HideGUIButton(loadingText);
		HideGUIButton(loadingHourglass);
		loadingScreen = false;
	}
	
	/// <summary>
	/// Called whenever ownership or the selected ride changes, and by SetMenuMode before the shop
	/// appears, so its buttons always reflect GlobalSettings.
	/// </summary>
	void PopulateIAPScreen()
	{
		if(GlobalSettings.currentVehicleType == GlobalSettings.VehicleType.SNOWBOARD)
		{
			IAPButton1.GetComponent<Renderer>().sharedMaterial = IAPSnowOn;
		}
		else
		{
			IAPButton1.GetComponent<Renderer>().sharedMaterial = IAPSnowOff;
		}
		
		if(GlobalSettings.purchasedDish)
		{
			if(GlobalSettings.currentVehicleType == GlobalSettings.VehicleType.DISH)
			{
				IAPButton2.GetComponent<Renderer>().sharedMaterial = IAPDishOn;
			}
			else
			{
				IAPButton2.GetComponent<Renderer>().sharedMaterial = IAPDishOff;
			}
		}
		else
		{
			IAPButton2.GetComponent<Renderer>().sharedMaterial = IAPDishBuy;
		}
		
		if(GlobalSettings.purchasedSki)
		{
			if(GlobalSettings.currentVehicleType == GlobalSettings.VehicleType.SKI)
			{
				IAPButton3.GetComponent<Renderer>().sharedMaterial = IAPSkiOn;
			}
			else
			{
				IAPButton3.GetComponent<Renderer>().sharedMaterial = IAPSkiOff;
			}
		}
		else
		{
			IAPButton3.GetComponent<Renderer>().sharedMaterial = IAPSkiBuy;
		}
		
		if(GlobalSettings.purchasedSnowSkate)
		{
			if(GlobalSettings.currentVehicleType == GlobalSettings.VehicleType.SNOWSKATE)
			{
				IAPButton4.GetComponent<Renderer>().sharedMaterial = IAPSk8On;
			}
			else
			{
				IAPButton4.GetComponent<Renderer>().sharedMaterial = IAPSk8Off;
			}
		}
		else
		{
			IAPButton4.GetComponent<Renderer>().sharedMaterial = IAPSk8Buy;
		}
		
		if(GlobalSettings.purchasedBling)
		{
			if(GlobalSettings.currentVehicleType == GlobalSettings.VehicleType.BLINGSON)
			{
				IAPButton5.GetComponent<Renderer>().sharedMaterial = IAPBlingOn;
			}
			else
			{
				IAPButton5.GetComponent<Renderer>().sharedMaterial = IAPBlingOff;
			}
		}
		else
		{
			IAPButton5.GetComponent<Renderer>().sharedMaterial = IAPBlingBuy;
		}
		
		if(GlobalSettings.purchasedBMX)
		{
			if(GlobalSettings.currentVehicleType == GlobalSettings.VehicleType.BMX)
			{
				IAPButton6.GetComponent<Renderer>().sharedMaterial = IAPBMXOn;
			}
			else
			{
				IAPButton6.GetComponent<Renderer>().sharedMaterial = IAPBMXOff;
			}
		}
		else
		{
			IAPButton6.GetComponent<Renderer>().sharedMaterial = IAPBMXBuy;
		}
	}
	
	/// <summary>
	/// The action fires only after the tint has shown for at least buttonPressedDelay and the
	/// button is up again, so holding a button delays it indefinitely. ResetButtonColours clears
	/// buttonPressed, which returns Update to CheckForButtonPress.
	/// </summary>
	void UpdateButtonPressed()
	{
		
			buttonPressedTimer += Time.deltaTime;
			
			if(buttonPressedTimer >= buttonPressedDelay && CheckButtonDown() == false )
			{
				ResetButtonColours();
				buttonPressedTimer  = 0;
							
				if(currentButtonID == BUTTON_MAIN_MENU_PLAY)
				{
					if(GlobalSettings.liteMode  && !GlobalSettings.freeFullVersion)
					{
						
						Debug.Log("GlobalSettings.numberOfLevelsUnlocked[0]"+GlobalSettings.numberOfLevelsUnlocked[0]);
						
						// In lite mode with only the first level unlocked, play goes straight into
						// level 1 of location 1. Otherwise it loads the level-select scene.
						if(GlobalSettings.numberOfLevelsUnlocked[0] == 1)
						{
							GlobalSettings.levelSelectCurrentLevelNumber = 1;
							GlobalSettings.levelSelectCurrentLocationNumber = 1;
							
							ShowGUIButton(locationMenuHourglass);
							
							showLoadingIngame = true;
							loadingPanelParent.position = new Vector3(mainMenuCamera.transform.position.x, mainMenuCamera.transform.position.y, loadingPanelParent.position.z);
							
							LoadInGame();
						}
						else
						{
							showLoadingIngame = true;
							loadingPanelParent.position = new Vector3(mainMenuCamera.transform.position.x, mainMenuCamera.transform.position.y, loadingPanelParent.position.z);
							Application.LoadLevelAsync(GlobalSettings.SCENE_MENU_B);
						}
					}
					else
					{
						SetMenuMode(MENU_LOCATION);
					}
				}
				
				else if(currentButtonID == BUTTON_MAIN_MENU_MORE_GAMES)
				{
					// Marks the main menu as the place to return to, then opens the store search
					// in the platform's app store.
					lastMenuPressed = MENU_MAIN;
					Application.OpenURL("market://search?q=pub:Example+Studio");
					
				}
				else if(currentButtonID == BUTTON_MAIN_MENU_WATCH_VIDEO)
				{
					ShowVideo();
					
				}
				else if(currentButtonID == BUTTON_MAIN_MENU_IAP)
				{
					lastMenuPressed = MENU_MAIN;
					SetMenuMode(MENU_IAP);
				}
				else if(currentButtonID == BUTTON_MAIN_MENU_ACHIEVEMENTS || currentButtonID == BUTTON_MAIN_MENU_LEADERBOARD)
				{
					
					
				}
				else if(currentButtonID == BUTTON_MAIN_MENU_SETTINGS)
				{
					SetMenuMode(MENU_SETTINGS);
				}
				else if(currentButtonID == BUTTON_SETTINGS_IN_APP)
				{
					ShowVideo();
				}
				else if(currentButtonID == BUTTON_SETTINGS_INFO)
				{
					// Loads SCENE_ENDGAME synchronously, so this menu ends here.
					loadingPanelParent.position = new Vector3(settingsMenuCamera.transform.position.x, settingsMenuCamera.transform.position.y, loadingPanelParent.position.z);
					Application.LoadLevel(GlobalSettings.SCENE_ENDGAME);
				}
				else if(currentButtonID == BUTTON_SETTINGS_MUSIC)
				{
					
				}
				else if(currentButtonID == BUTTON_SETTINGS_CONTROLS_AUTO)
				{
					
					// The auto panel is the one on screen while auto mode is on, so pressing it
					// switches to manual.
					HideGUIButton(settingsControlsPanelAuto);
					ShowGUIButton(settingsControlsPanelManual);
					
					GlobalSettings.levelSelectAutoMode = false; 
					GlobalSettings.SaveLevelSelectUserData();
				}
				else if(currentButtonID == BUTTON_SETTINGS_CONTROLS_MANUAL)
				{
					ShowGUIButton(settingsControlsPanelAuto);
					HideGUIButton(settingsControlsPanelManual);
					
					GlobalSettings.levelSelectAutoMode = true;
					GlobalSettings.SaveLevelSelectUserData();
				}
				
				
				else if(currentButtonID == BUTTON_SETTINGS_BACK)
				{
					SetMenuMode(MENU_MAIN);
				}
				else if(currentButtonID == BUTTON_BUYNOW_GET_IT_HERE)
				{
					// Logs the current level number with the promo click before opening the
					// paid-version link.
					Dictionary<string, string> flurryParams = new Dictionary<string, string>();
					
					flurryParams.Add("CLICKED_BUY_NOW", ""+GlobalSettings.levelSelectCurrentLevelNumber);
					FlurryHelper.logEventWithParameters("FULLSCREEN_PROMO_GET_IT_HERE", flurryParams, false);
					
					Application.OpenURL(GlobalSettings.paidVersionLink);
				}
				else if(currentButtonID == BUTTON_BUYNOW_PRO_PACK_GET_IT_HERE)
				{
					
					// Switches to the carousel first because the pro pack overlay is positioned on
					// the carousel camera.
					SetMenuMode(MENU_LOCATION);
					
					ShowLoadingScreen(LOADING_INAPP_PRO_PACK);
				}
				else if(currentButtonID == BUTTON_BUYNOW_BACK)
				{
					SetMenuMode(MENU_MAIN);
				}
				else if(currentButtonID == BUTTON_BUYNOW_PRO_PACK_BACK)
				{
					SetMenuMode(MENU_IAP);
				}
				else if(currentButtonID == BUTTON_IAP_BACK)
				{
					// When the shop was opened from inside a level, back restores that level and
					// location and loads straight into the game instead of returning to a menu.
					if(GlobalSettings.redirectShopFromIngame)
					{
						GlobalSettings.redirectShopFromIngame = false;
						GlobalSettings.levelSelectCurrentLevelNumber = GlobalSettings.redirectShopFromIngameLevelNumber;
						GlobalSettings.levelSelectCurrentLocationNumber = GlobalSettings.redirectShopFromIngameLocationNumber;
						ShowGUIButton(locationMenuHourglass);
						
						showLoadingIngame = true;
						loadingPanelParent.position = new Vector3(mainMenuCamera.transform.position.x, mainMenuCamera.transform.position.y, loadingPanelParent.position.z);
						
						LoadInGame();
					}
					else
					{
					// lastMenuPressed starts at 0 (MENU_MAIN), so back goes to the main menu
					// unless another screen set it.
					SetMenuMode(lastMenuPressed);
					}
				}
				else if(currentButtonID == BUTTON_IAP_SNOW)
				{
					// The snowboard needs no purchase, so it is always selectable.
					GlobalSettings.currentVehicleType = GlobalSettings.VehicleType.SNOWBOARD;
					GlobalSettings.SaveLevelSelectUserData();
					PopulateIAPScreen();
				}
				else if(currentButtonID == BUTTON_IAP_DISH)
				{
					// An owned ride is selected and saved. An unowned one records the button and
					// starts a purchase, and HandleStorePurchaseSucceeded selects it on success.
					if(GlobalSettings.purchasedDish)
					{
						GlobalSettings.currentVehicleType = GlobalSettings.VehicleType.DISH;
						GlobalSettings.SaveLevelSelectUserData();
						PopulateIAPScreen();
					}
					else
					{
						lastIAPButtonPressed = BUTTON_IAP_DISH;
						ShowLoadingScreen(LOADING_INAPP_DISH);
					}
				}
				else if(currentButtonID == BUTTON_IAP_SKI)
				{
					if(GlobalSettings.purchasedSki)
					{
						GlobalSettings.currentVehicleType = GlobalSettings.VehicleType.SKI;
						GlobalSettings.SaveLevelSelectUserData();
						PopulateIAPScreen();
					}
					else
					{
						
						lastIAPButtonPressed = BUTTON_IAP_SKI;
						ShowLoadingScreen(LOADING_INAPP_SKI);
					}
				}
				else if(currentButtonID == BUTTON_IAP_SNOWSKATE)
				{
					if(GlobalSettings.purchasedSnowSkate)
					{
						GlobalSettings.currentVehicleType = GlobalSettings.VehicleType.SNOWSKATE;
						GlobalSettings.SaveLevelSelectUserData();
						PopulateIAPScreen();
					}
					else
					{						
						lastIAPButtonPressed = BUTTON_IAP_SNOWSKATE;
						ShowLoadingScreen(LOADING_INAPP_SNOWSKATE);
					}
				}
				else if(currentButtonID == BUTTON_IAP_BLING)
				{
					if(GlobalSettings.purchasedBling)
					{
						GlobalSettings.currentVehicleType = GlobalSettings.VehicleType.BLINGSON;
						GlobalSettings.SaveLevelSelectUserData();
						PopulateIAPScreen();
					}
					else
					{						
						lastIAPButtonPressed = BUTTON_IAP_BLING;
						ShowLoadingScreen(LOADING_INAPP_BLINGSON);
						
					}
				}
				else if(currentButtonID == BUTTON_IAP_BMX)
				{
					if(GlobalSettings.purchasedBMX)
					{
						GlobalSettings.currentVehicleType = GlobalSettings.VehicleType.BMX;
						GlobalSettings.SaveLevelSelectUserData();
						PopulateIAPScreen();
					}
					else
					{						
						lastIAPButtonPressed = BUTTON_IAP_BMX;
						ShowLoadingScreen(LOADING_INAPP_BMX);
					}
				}
				else if(currentButtonID == BUTTON_MORE_GAMES_BACK)
				{
					SetMenuMode(lastMenuPressed);
				}
				else if(currentButtonID == BUTTON_MORE_GAMES_SKATER)
				{
					
					Application.OpenURL(GlobalSettings.skaterFreeUrl);
					
				}
				else if(currentButtonID == BUTTON_MORE_GAMES_BMX)
				{
					Application.OpenURL(GlobalSettings.bmxFreeUrl);
				}
				else if(currentButtonID == BUTTON_MAIN_MENU_BUY_NOW)
				{
					Dictionary<string, string> flurryParams = new Dictionary<string, string>();
					
					flurryParams.Add("CLICKED_BUY_NOW", ""+GlobalSettings.levelSelectCurrentLevelNumber);
					FlurryHelper.logEventWithParameters("MAIN_MENU_BUY_NOW", flurryParams, false);
					
					Application.OpenURL(GlobalSettings.paidVersionLink);
				}
				else if(currentButtonID == BUTTON_LOCATION_BACK)
				{
					GlobalSettings.SaveLevelSelectUserData();
					SetMenuMode(MENU_MAIN);
				}
				else if(currentButtonID == BUTTON_LOCATION_PANEL_1)
				{
					
					GlobalSettings.SaveMenuCurrentPanel(1);
					SlideToLocation(1);
					// With at most one level unlocked in location 1, level select is skipped and
					// level 1 loads directly.
					if(GlobalSettings.numberOfLevelsUnlocked[0] <= 1)
					{
						GlobalSettings.levelSelectCurrentLevelNumber = 1;
						GlobalSettings.levelSelectCurrentLocationNumber = 1;
						ShowGUIButton(locationMenuHourglass);
						LoadInGame();
					}
					else
					{
						SetMenuLevelSelectMode(1);
					}
					
				}
				else if(currentButtonID == BUTTON_LOCATION_PANEL_2)
				{
					
					GlobalSettings.SaveMenuCurrentPanel(2);
					SlideToLocation(2);
					SetMenuLevelSelectMode(2);
				}
				else if(currentButtonID == BUTTON_LOCATION_PANEL_3)
				{
					
					GlobalSettings.SaveMenuCurrentPanel(3);
					SlideToLocation(3);
					SetMenuLevelSelectMode(3);
				}
				else if(currentButtonID == BUTTON_LOCATION_PANEL_4)
				{
					
					GlobalSettings.SaveMenuCurrentPanel(4);
					SlideToLocation(4);
					SetMenuLevelSelectMode(4);
				}
				else if(currentButtonID == BUTTON_LOCATION_PANEL_5)
				{
					// Panel 5 opens the shop, with back returning to the carousel.
					GlobalSettings.SaveMenuCurrentPanel(5);
					SlideToLocation(5);
					
					lastMenuPressed = MENU_LOCATION;
					SetMenuMode(MENU_IAP);
				}
				else if(currentButtonID == BUTTON_LOCATION_PANEL_6)
				{
					
					GlobalSettings.SaveMenuCurrentPanel(6);
					SlideToLocation(6);
					lastMenuPressed = MENU_LOCATION;
					Application.OpenURL("market://search?q=pub:Example+Studio");
				}
				else if(currentButtonID == BUTTON_LOCATION_PANEL_7)
				{
					
					GlobalSettings.SaveMenuCurrentPanel(7);
					SlideToLocation(7);
					// Once the pro pack is owned, panel 7 plays the video. Before that it starts
					// the purchase, or in the editor simulates it.
					if(GlobalSettings.purchasedProPack)
					{
						ShowVideo();
					}
					else
					{
						
						if(UnityEngine.Application.isEditor)
						{
							SimulateProPackPurchase();
						}
						else
						{
							ShowLoadingScreen(LOADING_INAPP_PRO_PACK);
						}
					}
				}
				
			}
		
	}
	
	/// <summary>
	/// Hiding shifts x by 99999 only when x is above -500, so repeated hides do not compound. For
	/// example, a button at x=120 moves to -99879, and ShowGUIButton moves it back because that is
	/// below -500.
	/// </summary>
	private void HideGUIButton(Transform buttonToHide)
	{
		if(buttonToHide == null) return;
		
		if(buttonToHide.position.x > -500) buttonToHide.position = new Vector3(buttonToHide.position.x - 99999, buttonToHide.position.y, buttonToHide.position.z);
	}
	private void ShowGUIButton(Transform buttonToShow)
	{
		if(buttonToShow == null) return;
		
		if(buttonToShow.position.x < -500) buttonToShow.position = new Vector3(buttonToShow.position.x + 99999, buttonToShow.position.y, buttonToShow.position.z);
	}
	
	
	
	/// <summary>
	/// Editor uses mouse button 0; devices treat any touch as held.
	/// </summary>
	bool CheckButtonDown()
	{
		if(keysEnabled)
		{
			return Input.GetMouseButton(0);
		}
		else
		{
			return Input.touchCount > 0;
		}
			
	}
	
	/// <summary>
	/// Moves the selected dot onto the chosen location's marker, keeping its own z so it stays
	/// layered in front. Numbers outside 1 to 7 leave it where it is.
	/// </summary>
	void SetLocationDotPosition(int locationNumber)
	{
		if(locationNumber == 1)
		{
			locationMenuSelectedDot.position = new Vector3(locationMenuDot1.position.x, locationMenuDot1.position.y, locationMenuSelectedDot.position.z);
		}
		else if(locationNumber == 2)
		{
			locationMenuSelectedDot.position = new Vector3(locationMenuDot2.position.x, locationMenuDot2.position.y, locationMenuSelectedDot.position.z);
		}
		else if(locationNumber == 3)
		{
			locationMenuSelectedDot.position = new Vector3(locationMenuDot3.position.x, locationMenuDot3.position.y, locationMenuSelectedDot.position.z);
		}
		else if(locationNumber == 4)
		{
			locationMenuSelectedDot.position = new Vector3(locationMenuDot4.position.x, locationMenuDot4.position.y, locationMenuSelectedDot.position.z);
		}
		else if(locationNumber == 5)
		{
			locationMenuSelectedDot.position = new Vector3(locationMenuDot5.position.x, locationMenuDot5.position.y, locationMenuSelectedDot.position.z);
		}
		else if(locationNumber == 6)
		{
			locationMenuSelectedDot.position = new Vector3(locationMenuDot6.position.x, locationMenuDot6.position.y, locationMenuSelectedDot.position.z);
		}
		else if(locationNumber == 7)
		{
			locationMenuSelectedDot.position = new Vector3(locationMenuDot7.position.x, locationMenuDot7.position.y, locationMenuSelectedDot.position.z);
		}
	}
	
	
	/// <summary>
	/// Returns to menuModeBeforeBanner, which is 0 (MENU_MAIN) unless set elsewhere.
	/// </summary>
	public void CloseADBanner()
	{
		Debug.Log("CLOSING AD BANNER");
		SetMenuMode(menuModeBeforeBanner);
	}
	
	/// <summary>
	/// Runs only on the frame the press begins. Buttons are tested in order, so the first hit wins.
	/// On the main and carousel screens, a miss returns false with no sound. On the other screens,
	/// a miss sets tappedOutsideButtons, which mutes the click but still returns true.
	/// </summary>
	bool CheckForButtonPress()
	{
		tappedOutsideButtons = false;
		if(Input.GetButtonDown("Fire1"))
		{
			if(currentMenuMode == MENU_MAIN)
			{
				if(CheckButtonHit(mainMenuOptionsButton)) OnButtonPressed(BUTTON_MAIN_MENU_SETTINGS);
				else if(CheckButtonHit(mainMenuLeaderboardButton)) OnButtonPressed(BUTTON_MAIN_MENU_LEADERBOARD);
				else if(CheckButtonHit(mainMenuAchievementsButton)) OnButtonPressed(BUTTON_MAIN_MENU_ACHIEVEMENTS);
				else if(CheckButtonHit(mainMenuPlayButton)) OnButtonPressed(BUTTON_MAIN_MENU_PLAY);
				else if(CheckButtonHit(mainMenuShopButton)) OnButtonPressed(BUTTON_MAIN_MENU_IAP);
				else if(CheckButtonHit(mainMenuMoreGamesButton)) OnButtonPressed(BUTTON_MAIN_MENU_MORE_GAMES);
				else if(CheckButtonHit(mainMenuWatchVideoButton)) OnButtonPressed(BUTTON_MAIN_MENU_WATCH_VIDEO);
				
				else if(CheckButtonHit(mainMenuBUYNOW)) OnButtonPressed(BUTTON_MAIN_MENU_BUY_NOW);
				else return false;
			}
			else if(currentMenuMode == MENU_LOCATION)
			{
				
				// Panel taps here apply only to mouse input; touch taps arrive through UpdateLocationSwipe.
				// Tapping a panel other than the current one slides to it and returns false, so no
				// click plays.
				if(CheckButtonHit(locationMenuBackButton)) OnButtonPressed(BUTTON_LOCATION_BACK);
				else if(keysEnabled)
				{
				
					if(CheckButtonHit(GUI_locationPanel1)) 
					{
						if(currentLocationNumber == 1)
						{
							if(!IsLocationLocked(1))
							{
								OnButtonPressed(BUTTON_LOCATION_PANEL_1);
							}
						}
						else
						{
							SlideToLocation(1); return false;
						}
					}
					else if(CheckButtonHit(GUI_locationPanel2)) 
					{
						if(currentLocationNumber == 2)
						{
							if(!IsLocationLocked(2))
							{
								OnButtonPressed(BUTTON_LOCATION_PANEL_2);
							}
						}
						else
						{
							SlideToLocation(2); return false;
						}
					}
					else if(CheckButtonHit(GUI_locationPanel3)) 
					{
						
						if(currentLocationNumber == 3)
						{
							if(!IsLocationLocked(3))
							{
								OnButtonPressed(BUTTON_LOCATION_PANEL_3);
							}
						}
						else
						{
							SlideToLocation(3); return false;
						}
					}
					else if(CheckButtonHit(GUI_locationPanel4)) 
					{
						
						if(currentLocationNumber == 4)
						{
							
							if(!IsLocationLocked(4))
							{
								OnButtonPressed(BUTTON_LOCATION_PANEL_4);
							}
						}
						else
						{
							SlideToLocation(4); return false;
						}
					}
					
					else if(CheckButtonHit(GUI_locationPanel5) || CheckButtonHit(locationMenuPanel5InApp))
					{
						if(currentLocationNumber == 5)
						{
							OnButtonPressed(BUTTON_LOCATION_PANEL_5);
						}
						else
						{
							SlideToLocation(5); return false;
						}
					}
					
					
					else if(CheckButtonHit(GUI_locationPanel6))
					{
						if(currentLocationNumber == 6)
						{
							OnButtonPressed(BUTTON_LOCATION_PANEL_6);
						}
						else
						{
							SlideToLocation(6); return false;
						}
					}
					
					else if(CheckButtonHit(GUI_locationPanel7))
					{
						if(currentLocationNumber == 7)
						{
							OnButtonPressed(BUTTON_LOCATION_PANEL_7);
						}
						else
						{
							SlideToLocation(7); return false;
						}
					}
					
					else return false;
				}
				else return false;
			}
			
			else if(currentMenuMode == MENU_BUY_NOW_PRO_PACK)
			{
				
				if(CheckButtonHit(buyNowProPackBack)) OnButtonPressed(BUTTON_BUYNOW_PRO_PACK_BACK);
				else if(CheckButtonHit(buyNowProPackGetItHere)) OnButtonPressed(BUTTON_BUYNOW_PRO_PACK_GET_IT_HERE);
				else tappedOutsideButtons = true;
			}
			
			else if(currentMenuMode == MENU_BUY_NOW)
			{
				
				if(CheckButtonHit(buyNowBack)) OnButtonPressed(BUTTON_BUYNOW_BACK);
				else if(CheckButtonHit(buyNowGetItHere)) OnButtonPressed(BUTTON_BUYNOW_GET_IT_HERE);
				else tappedOutsideButtons = true;
			}
			
			else if(currentMenuMode == MENU_MORE_GAMES)
			{
				if(CheckButtonHit(moreGamesBack)) OnButtonPressed(BUTTON_MORE_GAMES_BACK);
				else if(CheckButtonHit(moreGamesSkater)) OnButtonPressed(BUTTON_MORE_GAMES_SKATER);
				else if(CheckButtonHit(moreGamesBMX)) OnButtonPressed(BUTTON_MORE_GAMES_BMX);
				
				else if(CheckButtonHit(moreGames3xBMX)) OnButtonPressed(BUTTON_MORE_GAMES_3X_BMX);
				else if(CheckButtonHit(moreGames3xSKATER)) OnButtonPressed(BUTTON_MORE_GAMES_3X_SKATER);
				else if(CheckButtonHit(moreGames3xIHZ)) OnButtonPressed(BUTTON_MORE_GAMES_3X_IHZ);
				else tappedOutsideButtons = true;
			}
			else if(currentMenuMode == MENU_IAP)
			{
				
				if(CheckButtonHit(extrasBackButton)) OnButtonPressed(BUTTON_IAP_BACK);
				else if(CheckButtonHit(IAPButton1)) OnButtonPressed(BUTTON_IAP_SNOW);
				else if(CheckButtonHit(IAPButton2)) OnButtonPressed(BUTTON_IAP_DISH);
				else if(CheckButtonHit(IAPButton3)) OnButtonPressed(BUTTON_IAP_SKI);
				else if(CheckButtonHit(IAPButton4)) OnButtonPressed(BUTTON_IAP_SNOWSKATE);
				else if(CheckButtonHit(IAPButton5)) OnButtonPressed(BUTTON_IAP_BLING);
				else if(CheckButtonHit(IAPButton6)) OnButtonPressed(BUTTON_IAP_BMX);
				else tappedOutsideButtons = true;
			}
			else if(currentMenuMode == MENU_SETTINGS)
			{
				
				if(CheckButtonHit(settingsBackButton)) OnButtonPressed(BUTTON_SETTINGS_BACK);
				else if(CheckButtonHit(settingsControlsPanelAuto)) OnButtonPressed(BUTTON_SETTINGS_CONTROLS_AUTO);
				else if(CheckButtonHit(settingsChangeRide)) OnButtonPressed(BUTTON_SETTINGS_IN_APP);
				else if(CheckButtonHit(settingsControlsPanelManual)) OnButtonPressed(BUTTON_SETTINGS_CONTROLS_MANUAL);
				else if(CheckButtonHit(settingsMusicButton)) OnButtonPressed(BUTTON_SETTINGS_MUSIC);
				else if(CheckButtonHit(settingsInfoButton)) OnButtonPressed(BUTTON_SETTINGS_INFO);
				else if(CheckButtonHit(settingsOnOffSoundButton))
				{
					// Toggles act at once without OnButtonPressed, so no tint or delayed action
					// follows. They set tappedOutsideButtons only to suppress the generic click,
					// because soundSwitch is played directly.
					if(GlobalSettings.soundEnabled)
					{
						settingsOnOffSoundButton.GetComponent<Renderer>().material = offButtonMaterial;
						GlobalSettings.soundEnabled = false;
						// Music stops immediately; PrepareAudioTrack would otherwise stop it on
						// the next frame.
						StopAllSounds();
					}
					else
					{
						settingsOnOffSoundButton.GetComponent<Renderer>().material = onButtonMaterial;
						GlobalSettings.soundEnabled = true;
					}
					
					soundSwitch.GetComponent<AudioSource>().volume = (GlobalSettings.soundVolume / 100f) * (1f);
					soundSwitch.GetComponent<AudioSource>().Play();
					if(!tappedOutsideButtons) tappedOutsideButtons = true;
					GlobalSettings.SaveLevelSelectUserData();
				}
				else if(CheckButtonHit(settingsOnOffScreamButton))
				{
					if(GlobalSettings.screamEnabled)
					{
						settingsOnOffScreamButton.GetComponent<Renderer>().material = offButtonMaterial;
						GlobalSettings.screamEnabled = false;
						
					}
					else
					{
						settingsOnOffScreamButton.GetComponent<Renderer>().material = onButtonMaterial;
						GlobalSettings.screamEnabled = true;
					}
					
					soundSwitch.GetComponent<AudioSource>().volume = (GlobalSettings.soundVolume / 100f) * (1f);
					soundSwitch.GetComponent<AudioSource>().Play();
					if(!tappedOutsideButtons) tappedOutsideButtons = true;
					GlobalSettings.SaveLevelSelectUserData();
				}
				else if(CheckButtonHit(settingsOnOffControlsButton))
				{
					if(GlobalSettings.showControls)
					{
						settingsOnOffControlsButton.GetComponent<Renderer>().material = offButtonMaterial;
						GlobalSettings.showControls = false;
					}
					else
					{
						settingsOnOffControlsButton.GetComponent<Renderer>().material = onButtonMaterial;
						GlobalSettings.showControls = true;
					}
					
					soundSwitch.GetComponent<AudioSource>().volume = (GlobalSettings.soundVolume / 100f) * (1f);
					soundSwitch.GetComponent<AudioSource>().Play();
					if(!tappedOutsideButtons) tappedOutsideButtons = true;
					GlobalSettings.SaveLevelSelectUserData();
				}
				
				else tappedOutsideButtons = true;
			}
			
			// The click sound is skipped for toggles and outside taps, and for any press while the
			// ad banner screen is current.
			if(!tappedOutsideButtons && currentMenuMode != MENU_AD_BANNER)
			{
				PlayAudio(soundButtonPress);
			}
			tappedOutsideButtons = false;
			// The hold timer restarts from this press, so UpdateButtonPressed measures
			// buttonPressedDelay from here.
			buttonPressedTimer = 0;
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Brings the toggle materials and the auto/manual panel in line with saved settings; Start
	/// calls it after loading user data.
	/// </summary>
	void PopulateSettingsMenu()
	{
		if(GlobalSettings.soundEnabled)
		{
			settingsOnOffSoundButton.GetComponent<Renderer>().material = onButtonMaterial;
		}
		else
		{
			settingsOnOffSoundButton.GetComponent<Renderer>().material = offButtonMaterial;
		}
		if(GlobalSettings.screamEnabled)
		{
			settingsOnOffScreamButton.GetComponent<Renderer>().material = onButtonMaterial;
		}
		else
		{
			settingsOnOffScreamButton.GetComponent<Renderer>().material = offButtonMaterial;
		}
		if(GlobalSettings.showControls)
		{
			settingsOnOffControlsButton.GetComponent<Renderer>().material = onButtonMaterial;
		}
		else
		{
			settingsOnOffControlsButton.GetComponent<Renderer>().material = offButtonMaterial;
		}
		
		if(GlobalSettings.levelSelectAutoMode)
		{
			HideGUIButton(settingsControlsPanelManual);
			ShowGUIButton(settingsControlsPanelAuto);
		}
		else
		{
			ShowGUIButton(settingsControlsPanelManual);
			HideGUIButton(settingsControlsPanelAuto);
		}
	}
	
	
	/// <summary>
	/// Tints the pressed button's own material instance, since reading Renderer.material gives each
	/// renderer its own copy. The ID is recorded and buttonPressed is set even for IDs with no tint
	/// branch, so the next Update hands the press to UpdateButtonPressed.
	/// </summary>
	void OnButtonPressed(int buttonID)
	{
		if(buttonID == BUTTON_MAIN_MENU_PLAY)
		{
			mainMenuPlayButton.GetComponent<Renderer>().material.color = buttonPressedColor;
		}
		else if(buttonID == BUTTON_MAIN_MENU_ACHIEVEMENTS)
		{
			mainMenuAchievementsButton.GetComponent<Renderer>().material.color = buttonPressedColor;
		}
		else if(buttonID == BUTTON_MAIN_MENU_LEADERBOARD)
		{
			mainMenuLeaderboardButton.GetComponent<Renderer>().material.color = buttonPressedColor;
		}
		else if(buttonID == BUTTON_MAIN_MENU_SETTINGS)
		{
			mainMenuOptionsButton.GetComponent<Renderer>().material.color = buttonPressedColor;
		}
		else if(buttonID == BUTTON_MAIN_MENU_IAP)
		{
			mainMenuShopButton.GetComponent<Renderer>().material.color = buttonPressedColor;
		}
		else if(buttonID == BUTTON_MAIN_MENU_MORE_GAMES)
		{
			mainMenuMoreGamesButton.GetComponent<Renderer>().material.color = buttonPressedColor;
		}
		else if(buttonID == BUTTON_MAIN_MENU_WATCH_VIDEO)
		{
			mainMenuWatchVideoButton.GetComponent<Renderer>().material.color = buttonPressedColor;
		}
		else if(buttonID == BUTTON_LOCATION_BACK)
		{
			locationMenuBackButton.GetComponent<Renderer>().material.color = buttonPressedColor;
		}
		else if(buttonID == BUTTON_LOCATION_PANEL_1)
		{
			GUI_locationPanel1.GetComponent<Renderer>().material.color = buttonPressedColor;
		}
		else if(buttonID == BUTTON_LOCATION_PANEL_2)
		{
			GUI_locationPanel2.GetComponent<Renderer>().material.color = buttonPressedColor;
		}
		else if(buttonID == BUTTON_LOCATION_PANEL_3)
		{
			GUI_locationPanel3.GetComponent<Renderer>().material.color = buttonPressedColor;
		}
		else if(buttonID == BUTTON_LOCATION_PANEL_4)
		{
			GUI_locationPanel4.GetComponent<Renderer>().material.color = buttonPressedColor;
		}
		else if(buttonID == BUTTON_LOCATION_PANEL_5)
		{
			GUI_locationPanel5.GetComponent<Renderer>().material.color = buttonPressedColor;
			locationMenuPanel5InApp.GetComponent<Renderer>().material.color = buttonPressedColor;
		}
		else if(buttonID == BUTTON_LOCATION_PANEL_6)
		{
			GUI_locationPanel6.GetComponent<Renderer>().material.color = buttonPressedColor;
		}
		else if(buttonID == BUTTON_LOCATION_PANEL_7)
		{
			GUI_locationPanel7.GetComponent<Renderer>().material.color = buttonPressedColor;
		}
		
		else if(buttonID == BUTTON_BUYNOW_BACK)
		{
			buyNowBack.GetComponent<Renderer>().material.color = buttonPressedColor;
		}
		else if(buttonID == BUTTON_BUYNOW_PRO_PACK_GET_IT_HERE)
		{
			buyNowProPackGetItHere.GetComponent<Renderer>().material.color = buttonPressedColor;
		}
		else if(buttonID == BUTTON_BUYNOW_PRO_PACK_BACK)
		{
			buyNowProPackBack.GetComponent<Renderer>().material.color = buttonPressedColor;
		}
		else if(buttonID == BUTTON_MORE_GAMES_BACK)
		{
			moreGamesBack.GetComponent<Renderer>().material.color = buttonPressedColor;
		}
		else if(buttonID == BUTTON_MORE_GAMES_3X_BMX)
		{
			moreGames3xBMX.GetComponent<Renderer>().material.color = buttonPressedColor;
		}
		else if(buttonID == BUTTON_MORE_GAMES_3X_SKATER)
		{
			moreGames3xSKATER.GetComponent<Renderer>().material.color = buttonPressedColor;
		}
		else if(buttonID == BUTTON_MORE_GAMES_3X_IHZ)
		{
			moreGames3xIHZ.GetComponent<Renderer>().material.color = buttonPressedColor;
		}
		
		else if(buttonID == BUTTON_MORE_GAMES_SKATER)
		{
			moreGamesSkater.GetComponent<Renderer>().material.color = buttonPressedColor;
		}
		else if(buttonID == BUTTON_MORE_GAMES_BMX)
		{
			moreGamesBMX.GetComponent<Renderer>().material.color = buttonPressedColor;
		}
		else if(buttonID == BUTTON_MAIN_MENU_BUY_NOW)
		{
			mainMenuBUYNOW.GetComponent<Renderer>().material.color = buttonPressedColor;
		}
		else if(buttonID == BUTTON_BUYNOW_GET_IT_HERE)
		{
			buyNowGetItHere.GetComponent<Renderer>().material.color = buttonPressedColor;
		}
		else if(buttonID == BUTTON_SETTINGS_BACK)
		{
			settingsBackButton.GetComponent<Renderer>().material.color = buttonPressedColor;
		}
		else if(buttonID == BUTTON_SETTINGS_MUSIC)
		{
			settingsMusicButton.GetComponent<Renderer>().material.color = buttonPressedColor;
		}
		else if(buttonID == BUTTON_SETTINGS_INFO)
		{
			settingsInfoButton.GetComponent<Renderer>().material.color = buttonPressedColor;
		}
		else if(buttonID == BUTTON_IAP_BACK)
		{
			extrasBackButton.GetComponent<Renderer>().material.color = buttonPressedColor;
		}
		else if(buttonID == BUTTON_IAP_SNOW)
		{
			IAPButton1.GetComponent<Renderer>().material.color = buttonPressedColor;
		}
		else if(buttonID == BUTTON_IAP_DISH)
		{
			IAPButton2.GetComponent<Renderer>().material.color = buttonPressedColor;
		}
		else if(buttonID == BUTTON_IAP_SKI)
		{
			IAPButton3.GetComponent<Renderer>().material.color = buttonPressedColor;
		}
		else if(buttonID == BUTTON_IAP_SNOWSKATE)
		{
			IAPButton4.GetComponent<Renderer>().material.color = buttonPressedColor;
		}
		else if(buttonID == BUTTON_IAP_BLING)
		{
			IAPButton5.GetComponent<Renderer>().material.color = buttonPressedColor;
		}
		else if(buttonID == BUTTON_IAP_BMX)
		{
			IAPButton6.GetComponent<Renderer>().material.color = buttonPressedColor;
		}
		else if(buttonID == BUTTON_SETTINGS_CONTROLS_AUTO)
		{
			settingsControlsPanelAuto.GetComponent<Renderer>().material.color = buttonPressedColor;
		}
		else if(buttonID == BUTTON_SETTINGS_IN_APP)
		{
			settingsChangeRide.GetComponent<Renderer>().material.color = buttonPressedColor;
		}
		else if(buttonID == BUTTON_SETTINGS_CONTROLS_MANUAL)
		{
			settingsControlsPanelManual.GetComponent<Renderer>().material.color = buttonPressedColor;
		}

		
		
		currentButtonID = buttonID;
		buttonPressed = true;
	}
	
	/// <summary>
	/// Whitens every tintable button, including the generated carousel quads, so it must run after
	/// CreateGeneratedSprites. It also clears buttonPressed, which ends the pending press.
	/// </summary>
	void ResetButtonColours()
	{
		mainMenuPlayButton.GetComponent<Renderer>().material.color = buttonReleasedColor;
		mainMenuAchievementsButton.GetComponent<Renderer>().material.color = buttonReleasedColor;
		mainMenuLeaderboardButton.GetComponent<Renderer>().material.color = buttonReleasedColor;
		mainMenuShopButton.GetComponent<Renderer>().material.color = buttonReleasedColor;
		mainMenuMoreGamesButton.GetComponent<Renderer>().material.color = buttonReleasedColor;
		mainMenuWatchVideoButton.GetComponent<Renderer>().material.color = buttonReleasedColor;
		mainMenuOptionsButton.GetComponent<Renderer>().material.color = buttonReleasedColor;
		
		locationMenuBackButton.GetComponent<Renderer>().material.color = buttonReleasedColor;
		
		
		
		
		GUI_locationPanel1.GetComponent<Renderer>().material.color = buttonReleasedColor;
		GUI_locationPanel2.GetComponent<Renderer>().material.color = buttonReleasedColor;
		GUI_locationPanel3.GetComponent<Renderer>().material.color = buttonReleasedColor;
		GUI_locationPanel4.GetComponent<Renderer>().material.color = buttonReleasedColor;
		GUI_locationPanel5.GetComponent<Renderer>().material.color = buttonReleasedColor;
		GUI_locationPanel6.GetComponent<Renderer>().material.color = buttonReleasedColor;
		GUI_locationPanel7.GetComponent<Renderer>().material.color = buttonReleasedColor;
		locationMenuPanel5InApp.GetComponent<Renderer>().material.color = buttonReleasedColor;
		
		settingsControlsPanelAuto.GetComponent<Renderer>().material.color = buttonReleasedColor;
		settingsControlsPanelManual.GetComponent<Renderer>().material.color = buttonReleasedColor;
		settingsChangeRide.GetComponent<Renderer>().material.color = buttonReleasedColor;
		settingsBackButton.GetComponent<Renderer>().material.color = buttonReleasedColor;
		settingsMusicButton.GetComponent<Renderer>().material.color = buttonReleasedColor;
		settingsInfoButton.GetComponent<Renderer>().material.color = buttonReleasedColor;
		
		extrasBackButton.GetComponent<Renderer>().material.color = buttonReleasedColor;
		IAPButton1.GetComponent<Renderer>().material.color = buttonReleasedColor;
		IAPButton2.GetComponent<Renderer>().material.color = buttonReleasedColor;
		IAPButton3.GetComponent<Renderer>().material.color = buttonReleasedColor;
		IAPButton4.GetComponent<Renderer>().material.color = buttonReleasedColor;
		IAPButton5.GetComponent<Renderer>().material.color = buttonReleasedColor;
		IAPButton6.GetComponent<Renderer>().material.color = buttonReleasedColor;
		
		moreGamesBack.GetComponent<Renderer>().material.color = buttonReleasedColor;
		moreGamesSkater.GetComponent<Renderer>().material.color = buttonReleasedColor;
		moreGamesBMX.GetComponent<Renderer>().material.color = buttonReleasedColor;
		
		moreGames3xBMX.GetComponent<Renderer>().material.color = buttonReleasedColor;
		moreGames3xSKATER.GetComponent<Renderer>().material.color = buttonReleasedColor;
		moreGames3xIHZ.GetComponent<Renderer>().material.color = buttonReleasedColor;
		
		
		buyNowGetItHere.GetComponent<Renderer>().material.color = buttonReleasedColor;
		buyNowBack.GetComponent<Renderer>().material.color = buttonReleasedColor;
		buyNowProPackGetItHere.GetComponent<Renderer>().material.color = buttonReleasedColor;
		buyNowProPackBack.GetComponent<Renderer>().material.color = buttonReleasedColor;
		mainMenuBUYNOW.GetComponent<Renderer>().material.color = buttonReleasedColor;
		
		buttonPressed = false;
	}
	
	/// <summary>
	/// Places the carousel camera on a panel instantly, using panel 1's y for every panel. Numbers
	/// outside 1 to 7 leave both the camera and currentLocationNumber unchanged.
	/// </summary>
	void JumpToLocation(int locationNumber)
	{
		if(locationNumber == 1)
		{
			locationMenuCamera.transform.position = new Vector3(GUI_locationPanel1.transform.position.x, GUI_locationPanel1.transform.position.y, locationMenuCamera.transform.position.z);
			currentLocationNumber = 1;
		}
		else if(locationNumber == 2)
		{
			locationMenuCamera.transform.position = new Vector3(GUI_locationPanel2.transform.position.x, GUI_locationPanel1.transform.position.y, locationMenuCamera.transform.position.z);
			currentLocationNumber = 2;
		}
		else if(locationNumber == 3)
		{
			locationMenuCamera.transform.position = new Vector3(GUI_locationPanel3.transform.position.x, GUI_locationPanel1.transform.position.y, locationMenuCamera.transform.position.z);
			currentLocationNumber = 3;
		}
		else if(locationNumber == 4)
		{
			locationMenuCamera.transform.position = new Vector3(GUI_locationPanel4.transform.position.x, GUI_locationPanel1.transform.position.y, locationMenuCamera.transform.position.z);
			currentLocationNumber = 4;
		}
		else if(locationNumber == 5)
		{
			locationMenuCamera.transform.position = new Vector3(GUI_locationPanel5.transform.position.x, GUI_locationPanel1.transform.position.y, locationMenuCamera.transform.position.z);
			currentLocationNumber = 5;
		}
		else if(locationNumber == 6)
		{
			locationMenuCamera.transform.position = new Vector3(GUI_locationPanel6.transform.position.x, GUI_locationPanel1.transform.position.y, locationMenuCamera.transform.position.z);
			currentLocationNumber = 6;
		}
		else if(locationNumber == 7)
		{
			locationMenuCamera.transform.position = new Vector3(GUI_locationPanel7.transform.position.x, GUI_locationPanel1.transform.position.y, locationMenuCamera.transform.position.z);
			currentLocationNumber = 7;
		}
	}
	
	/// <summary>
	/// Only sets the target; UpdateSlidingToLocation moves the camera on later frames.
	/// currentLocationNumber changes right away, so a tap during the slide already counts as the
	/// new panel. Numbers outside 1 to 7 are ignored.
	/// </summary>
	void SlideToLocation(int locationNumber)
	{
		if(locationNumber == 1)
		{
			locationCameraStartPos = locationMenuCamera.transform.position;
			locationCameraEndPos = new Vector3(locationPanel1Position.x, locationPanel1Position.y, locationMenuCamera.transform.position.z);
			slidingToLocation = true;
			slidingToLocationNumber = 1;
			currentLocationNumber = 1;
		}
		else if(locationNumber == 2)
		{
			locationCameraStartPos = locationMenuCamera.transform.position;
			locationCameraEndPos = new Vector3(locationPanel2Position.x, locationPanel2Position.y, locationMenuCamera.transform.position.z);
			slidingToLocation = true;
			slidingToLocationNumber = 2;
			currentLocationNumber = 2;
		}
		else if(locationNumber == 3)
		{
			locationCameraStartPos = locationMenuCamera.transform.position;
			locationCameraEndPos = new Vector3(locationPanel3Position.x, locationPanel3Position.y, locationMenuCamera.transform.position.z);
			slidingToLocation = true;
			slidingToLocationNumber = 3;
			currentLocationNumber = 3;
		}
		else if(locationNumber == 4)
		{
			locationCameraStartPos = locationMenuCamera.transform.position;
			locationCameraEndPos = new Vector3(locationPanel4Position.x, locationPanel4Position.y, locationMenuCamera.transform.position.z);
			slidingToLocation = true;
			slidingToLocationNumber = 4;
			currentLocationNumber = 4;
		}
		else if(locationNumber == 5)
		{
			locationCameraStartPos = locationMenuCamera.transform.position;
			locationCameraEndPos = new Vector3(locationPanel5Position.x, locationPanel5Position.y, locationMenuCamera.transform.position.z);
			slidingToLocation = true;
			slidingToLocationNumber = 5;
			currentLocationNumber = 5;
		}
		else if(locationNumber == 6)
		{
			locationCameraStartPos = locationMenuCamera.transform.position;
			locationCameraEndPos = new Vector3(locationPanel6Position.x, locationPanel6Position.y, locationMenuCamera.transform.position.z);
			slidingToLocation = true;
			slidingToLocationNumber = 6;
			currentLocationNumber = 6;
		}
		else if(locationNumber == 7)
		{
			locationCameraStartPos = locationMenuCamera.transform.position;
			locationCameraEndPos = new Vector3(locationPanel7Position.x, locationPanel7Position.y, locationMenuCamera.transform.position.z);
			slidingToLocation = true;
			slidingToLocationNumber = 7;
			currentLocationNumber = 7;
		}
	}
	
	/// <summary>
	/// The camera moves 750 units per second toward the target, about 12.5 units per frame at 60
	/// fps, so one 300-unit panel step takes 0.4 s. Direction is re-chosen every frame.
	/// </summary>
	void UpdateSlidingToLocation()
	{
		
		if(locationCameraEndPos.x < locationMenuCamera.transform.position.x)
		{
			slidingLeft = true;
			slidingAmount = -750;
		}
		else if(locationCameraEndPos.x > locationMenuCamera.transform.position.x)
		{
			slidingLeft = false;
			slidingAmount = 750;
		}
		
		locationMenuCamera.transform.position = new Vector3(locationMenuCamera.transform.position.x + (slidingAmount*Time.deltaTime), locationMenuCamera.transform.position.y, locationMenuCamera.transform.position.z);
		
		// The camera snaps exactly onto the target once it reaches or passes it, which ends the
		// slide, re-enables dragging and moves the selected dot.
		if((locationMenuCamera.transform.position.x <= locationCameraEndPos.x  && slidingLeft) || (locationMenuCamera.transform.position.x >= locationCameraEndPos.x  && !slidingLeft) )

		{
			locationMenuCamera.transform.position = locationCameraEndPos;
			slidingToLocation = false;
			notDragging = false;
			currentLocationNumber = slidingToLocationNumber;
			
			SetLocationDotPosition(slidingToLocationNumber);
		}
	}
	
	/// <summary>
	/// Opens the video link outside the app.
	/// </summary>
	void ShowVideo()
	{
		Application.OpenURL(GlobalSettings.snowboardVideoURL);
	}
	
	/// <summary>
	/// Casts a ray from Camera.main through the mouse position and reports true only if the nearest
	/// collider belongs to buttonCheck. A button hidden behind another collider therefore never
	/// registers.
	/// </summary>
	bool CheckButtonHit(Transform buttonCheck)
	{
		Vector2 mousePos = Input.mousePosition;
		RaycastHit hit;
		Ray ray;
		
		ray = Camera.main.ScreenPointToRay(mousePos);
		if(Physics.Raycast(ray, out hit))
		{
			if(hit.transform.Equals(buttonCheck))
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Panels 1 to 5 respond only when unlocked (5 always is); panels 6 and 7 always respond. The
	/// click sounds only on touch devices, because in the editor CheckForButtonPress plays it.
	/// </summary>
	bool CheckLocationPanelHit()
	{
		bool panelHit = false;
		if(CheckButtonHit(GUI_locationPanel1) && !IsLocationLocked(1))
		{
			OnButtonPressed(BUTTON_LOCATION_PANEL_1);
			panelHit = true;
		}
		else if(CheckButtonHit(GUI_locationPanel2) && !IsLocationLocked(2))
		{
			OnButtonPressed(BUTTON_LOCATION_PANEL_2);
			panelHit = true;
		}
		else if(CheckButtonHit(GUI_locationPanel3) && !IsLocationLocked(3))
		{
			OnButtonPressed(BUTTON_LOCATION_PANEL_3);
			panelHit = true;
		}
		else if(CheckButtonHit(GUI_locationPanel4) && !IsLocationLocked(4))
		{
			OnButtonPressed(BUTTON_LOCATION_PANEL_4);
			panelHit = true;
		}
		else if(CheckButtonHit(GUI_locationPanel5) && !IsLocationLocked(5))
		{
			OnButtonPressed(BUTTON_LOCATION_PANEL_5);
			panelHit = true;
		}
		else if(CheckButtonHit(GUI_locationPanel6))
		{
			OnButtonPressed(BUTTON_LOCATION_PANEL_6);
			panelHit = true;
		}
		else if(CheckButtonHit(GUI_locationPanel7))
		{
			OnButtonPressed(BUTTON_LOCATION_PANEL_7);
			panelHit = true;
		}
		else
		{
			panelHit = false;
		}
		
		if(panelHit && !keysEnabled)
		{
			PlayAudio(soundButtonPress);
		}
		return panelHit;
	}
	
	/// <summary>
	/// Volume is soundVolume as a percentage; for example 80 gives 0.8. Nothing plays while sound
	/// is off.
	/// </summary>
	void PlayAudio(GameObject audioObj)
	{
		if(GlobalSettings.soundEnabled)
		{
			audioObj.GetComponent<AudioSource>().volume = (GlobalSettings.soundVolume / 100f) * (1f);
			audioObj.GetComponent<AudioSource>().Play();
		}
	}
	
	/// <summary>
	/// A moving touch starts or continues a drag and remembers its finger. When that finger lifts,
	/// the drag ends and the carousel snaps. A touch that ends without having dragged, such as a
	/// simple tap, is tested as a panel tap instead.
	/// </summary>
	void UpdateLocationSwipe()
	{
		int fingerID = 0;
		for(int i= 0; i< Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			fingerID = touch.fingerId;
			
			if( touch.phase == TouchPhase.Began)
			{
			}
			
			else if(touch.phase == TouchPhase.Moved)
			{
				if(!notDragging)
				{
					if(CheckButtonHit(GUI_locationPanel1))
					{
						locationPanelTouchedID = 1;
					}
					if(!dragging)
					{
						OnDragStart();
						dragging = true;
						draggingFingerID = fingerID;
					}
					UpdateLocationDrag();
				}
			}
			
			else if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				// draggingFingerID is set back to -1 so that a later stationary tap is not taken
				// for the end of a drag.
				if(fingerID == draggingFingerID)
				{
					OnDragEnd();
					draggingFingerID = -1;
				}
				else
				{
					CheckLocationPanelHit();
				}
			}
		}
	}
	
	void StopAllSounds()
	{
		GlobalSettings.soundMenuMusic.GetComponent<AudioSource>().Stop();
	}
	
	void HideAndShowLiteModeButtons()
	{
		// Lite mode without the free full version shows the buy-now and video buttons and hides
		// leaderboard, achievements and shop.
		if(GlobalSettings.liteMode && !GlobalSettings.freeFullVersion)
		{	
			ShowGUIButton(mainMenuBUYNOW);
			ShowGUIButton(mainMenuWatchVideoButton);
			
			HideGUIButton(mainMenuLeaderboardButton);
			HideGUIButton(mainMenuAchievementsButton);
			HideGUIButton(mainMenuShopButton);
		}
		else
		{
			HideGUIButton(mainMenuBUYNOW);
			ShowGUIButton(mainMenuLeaderboardButton);
			Debug.Log("ERE 40405");
			if(!GlobalSettings.freeFullVersion)
			{
				ShowGUIButton(mainMenuAchievementsButton);
			}
			ShowGUIButton(mainMenuShopButton);
			
			HideGUIButton(mainMenuLeaderboardButton);
			HideGUIButton(mainMenuAchievementsButton);
			
			HideGUIButton(mainMenuHourglass);
			ShowGUIButton(mainMenuWatchVideoButton);
		}
	}
	
	/// <summary>
	/// Turns off every screen camera so that SetMenuMode can enable one.
	/// </summary>
	void DisableAllCameras()
	{
		mainMenuCamera.enabled = false;
		locationMenuCamera.enabled = false;
		settingsMenuCamera.enabled = false;
		extrasMenuCamera.enabled = false;
		moreGamesMenuCamera.enabled = false;
		upgradeMenuCamera.enabled = false;
		buyNowProPackMenuCamera.enabled = false;
		adBannerCamera.enabled = false;
	}
	
	/// <summary>
	/// Switches screens by camera and records the new mode. The shop is filled in before its camera
	/// turns on, so it never shows stale ride states. Modes without a branch leave the screen and
	/// currentMenuMode untouched.
	/// </summary>
	void SetMenuMode(int menuMode)
	{
		if(menuMode == MENU_MAIN)
		{
			DisableAllCameras();
			mainMenuCamera.enabled = true;
			currentCam = mainMenuCamera;
			currentMenuMode = menuMode;
			HideAndShowLiteModeButtons();
			Debug.Log("SETTING MAIN CAMERA ON!");
		}
		else if(menuMode == MENU_LOCATION)
		{
			DisableAllCameras();
			locationMenuCamera.enabled = true;
			currentCam = locationMenuCamera;
			currentMenuMode = menuMode;
		}
		
		else if(menuMode == MENU_SETTINGS)
		{
			DisableAllCameras();
			settingsMenuCamera.enabled = true;
			currentCam = settingsMenuCamera;
			currentMenuMode = menuMode;
		}
		
		else if(menuMode == MENU_IAP)
		{
			PopulateIAPScreen();
			DisableAllCameras();
			extrasMenuCamera.enabled = true;
			currentCam = extrasMenuCamera;
			currentMenuMode = menuMode;
		}
		
		else if(menuMode == MENU_BUY_NOW)
		{
			DisableAllCameras();
			upgradeMenuCamera.enabled = true;
			currentCam = upgradeMenuCamera;
			currentMenuMode = menuMode;
			Debug.Log("SETTING UPDATE CAMERA ON!");
		}
		else if(menuMode == MENU_BUY_NOW_PRO_PACK)
		{
			DisableAllCameras();
			buyNowProPackMenuCamera.enabled = true;
			currentCam = buyNowProPackMenuCamera;
			currentMenuMode = menuMode;
		}
		
		else if(menuMode == MENU_MORE_GAMES)
		{
		}
		else if(menuMode == MENU_AD_BANNER)
		{
			DisableAllCameras();
			adBannerCamera.enabled = true;
			currentCam = adBannerCamera;
			currentMenuMode = menuMode;
		}
	}
	/// <summary>
	/// Loading text advances one dot every 0.6 seconds.
	/// </summary>
	private float animateTimer;
	private float animateDelay = 0.6f;
	private int dotCount;
	private bool showLoadingIngame;
	
	public Transform loadingPanelParent;
	public Transform loadingPanel3DText;
	private TextMesh loadingTextMesh;
	private string loadText = "Loading";
	
	/// <summary>
	/// Freezes menu input via showLoadingIngame, centres the loading panel on the carousel if that
	/// is the current screen, resets the level-select game state, then loads SCENE_REDIRECT
	/// synchronously.
	/// </summary>
	void LoadInGame()
	{
		showLoadingIngame = true;
		if(currentMenuMode == MENU_LOCATION)
		{
			loadingPanelParent.position = new Vector3(locationMenuCamera.transform.position.x, locationMenuCamera.transform.position.y, loadingPanelParent.position.z);
		}
		
		GlobalSettings.ResetLevelSelectGame();
		Application.LoadLevel(GlobalSettings.SCENE_REDIRECT);
	}
	
	/// <summary>
	/// Cycles "Loading." through "Loading...." and back: dotCount runs 1, 2, 3, 4 and is then reset
	/// to 0. The text is rewritten every frame.
	/// </summary>
	void UpdateLoadingInGame()
	{
		
		animateTimer+= Time.deltaTime;
		if(animateTimer > animateDelay)
		{
			dotCount++;
			if(dotCount == 1)
			{
				loadText = "Loading"+".";
			}
			else if(dotCount == 2)
			{
				loadText = "Loading"+"..";
			}
			else if(dotCount == 3)
			{
				loadText = "Loading"+"...";
			}
			else if(dotCount == 4)
			{
				loadText = "Loading"+"....";
				dotCount = 0;
			}
			animateTimer = 0;
		}
		loadingTextMesh.text = loadText;
		
		
		
	}
	
	/// <summary>
	/// Builds a quad centred on its origin, sized quadWidth by quadHeight, with corners running
	/// clockwise from top-left. Atlas coordinates (left, top, right, bottom in pixels) become UVs.
	/// </summary>
	public GameObject CreateQuadMesh(
		string labelText,
		Vector3 pos, 
		float quadWidth, 
		float quadHeight,
		Material objMaterial,
	    float[] atlasCoords,
		float textureWidth,
		float textureHeight,
	    Shader useShader)
	{ 
		GameObject newObj = new GameObject(labelText);
		newObj.AddComponent(typeof(MeshRenderer));
		
		Vector3[] vertices = new Vector3[4];
		Vector2[] uvs = new Vector2[4];
		int[] triangles = new int[6];
		
		newObj.GetComponent<Renderer>().sharedMaterial = objMaterial;
		
		// These settings and the shader change below go to the shared material and its texture, so
		// every object using that material is affected, not just this quad.
		newObj.GetComponent<Renderer>().sharedMaterial.mainTexture.filterMode = FilterMode.Bilinear;
		
		newObj.GetComponent<Renderer>().sharedMaterial.mainTexture.anisoLevel = 0;
		
		//No shader by default
		if(useShader != null)
		{
			newObj.GetComponent<Renderer>().sharedMaterial.shader = useShader;
		}
		else
		{
			newObj.GetComponent<Renderer>().sharedMaterial.shader = Shader.Find("Transparent/Diffuse");
		}
		
		MeshFilter meshFilter = newObj.AddComponent(typeof(MeshFilter)) as MeshFilter;
		Mesh mesh = new Mesh();
		meshFilter.mesh = mesh;
		
		
		Vector3 startPos =  new Vector3( -quadWidth / 2, quadHeight/2, 0 );
		
		vertices[0] = startPos;
		vertices[1] = startPos + new Vector3( quadWidth, 0, 0 );
		vertices[2] = startPos + new Vector3( quadWidth, -quadHeight, 0 );
		vertices[3] = startPos + new Vector3( 0, -quadHeight, 0 );
	
		// Atlas y counts down from the top while UV v counts up from the bottom, hence the 1
		// minus. For example, {256,0,512,256} in a 1024 atlas gives u 0.25 to 0.5 and v 1 to 0.75.
		float uv1u = atlasCoords[0]/textureWidth;
		float uv1v = 1-atlasCoords[1]/textureHeight;
		
		float uv2u = atlasCoords[2]/textureWidth;
		float uv2v = 1-atlasCoords[1]/textureHeight;
		
		float uv3u = atlasCoords[2]/textureWidth;
		float uv3v = 1-atlasCoords[3]/textureHeight;
		
		float uv4u = atlasCoords[0]/textureWidth;
		float uv4v = 1-atlasCoords[3]/textureHeight;
		
		uvs[0] = new Vector2(uv1u,uv1v);
		uvs[1] = new Vector2(uv2u,uv2v);
		uvs[2] = new Vector2(uv3u,uv3v);
		uvs[3] = new Vector2(uv4u,uv4v);
		
		// Two triangles, 0-1-2 and 2-3-0, cover the quad using the clockwise corner order.
		triangles[0] = 0;
		triangles[1] = 1;
		triangles[2] = 2;
		
		triangles[3] = 2;
		triangles[4] = 3;
		triangles[5] = 0;
		
		mesh.vertices = vertices;
		mesh.uv = uvs;
		mesh.triangles = triangles;
		mesh.RecalculateNormals();
		
		newObj.transform.position = pos;
		return newObj;
	}
	
bool createdButtons;
	/// <summary>
	/// Builds the carousel and settings panel quads from one atlas and gives each a MeshCollider so
	/// CheckButtonHit can find it. It overwrites the GUI_locationPanel fields and
	/// settingsChangeRide, so DestroyGeneratedSprites must run before it is called again.
	/// </summary>
	public void CreateGeneratedSprites()
	{
		GameObject go;
		float locationPanelSpacing = 300;
		float panelZ = -0.014f;
		float locationButtonY = -490;
		
		
		// Panels are 300 units apart along x, starting at 670 and sharing y=-490: panel 4 sits at
		// 670 + 3 × 300 = 1570.
		locationPanel1Position = new Vector3(670, locationButtonY, panelZ);
		locationPanel2Position = new Vector3(670 + (1*locationPanelSpacing), locationButtonY, panelZ);
		locationPanel3Position = new Vector3(670 + (2*locationPanelSpacing), locationButtonY,  panelZ);
		locationPanel4Position = new Vector3(670 + (3*locationPanelSpacing), locationButtonY, panelZ);
		locationPanel5Position = new Vector3(670 + (4*locationPanelSpacing), locationButtonY, panelZ);
		locationPanel6Position = new Vector3(670 + (5*locationPanelSpacing), locationButtonY, panelZ);
		locationPanel7Position = new Vector3(670 + (6*locationPanelSpacing), locationButtonY, panelZ);
		
		
		// Locked quads sit 0.06 lower in z than their unlocked panel at the same x and y.
		float locationPanelLockedOffset = 0.06f;
		
		Vector3 locationPanel2LockedPosition = new Vector3(locationPanel2Position.x, locationPanel2Position.y, locationPanel2Position.z - locationPanelLockedOffset);
		Vector3 locationPanel3LockedPosition = new Vector3(locationPanel3Position.x, locationPanel3Position.y, locationPanel3Position.z - locationPanelLockedOffset);
		Vector3 locationPanel4LockedPosition = new Vector3(locationPanel4Position.x, locationPanel4Position.y, locationPanel4Position.z - locationPanelLockedOffset);
		Vector3 locationPanel5LockedPosition = new Vector3(locationPanel5Position.x, locationPanel5Position.y, locationPanel5Position.z - locationPanelLockedOffset);
		
		
		float[] locationPanel1UVandSize = {0,0,256,256};
		float[] locationPanel2UVandSize = {256, 0, 512, 256};
		
		float[] locationPanel3UVandSize = {512, 0, 768, 256};
		float[] locationPanel4UVandSize = {768, 0, 1024, 256};
		
		float[] locationPanel5UVandSize = {0, 256, 256, 512};
		float[] locationPanel6UVandSize = {0, 512, 256, 768};
		float[] locationPanel7UVandSize = {256, 512, 512, 768};
		
		float[] locationLockedPanel2UVandSize = {512, 512, 768, 768};
		
		
		float[] locationLockedPanel3UVandSize = {256, 256, 512, 512};
		float[] locationLockedPanel4UVandSize = {512, 256, 768, 512};
		float[] locationLockedPanel5UVandSize = {768, 256, 1024, 512};
		
		float atlasWidth = 1024;
		
		Material menuMaterial = locationPanel1AtlasMaterial;
		
		// The high-resolution atlas doubles every pixel rectangle and the atlas width together, so
		// the UVs work out the same. For example, {512,0,1024,512} over 2048 gives the same u 0.25
		// to 0.5 as {256,0,512,256} over 1024.
		if(GlobalSettings.IsIpadAspect() || GlobalSettings.IsRetinaAspect())
		{
			menuMaterial = locationPanel1AtlasMaterial_HIGHRES;
			locationPanel1UVandSize = new float[]{0, 0, 512, 512};
			locationPanel2UVandSize = new float[]{ 512, 0, 1024, 512};
			
			locationPanel3UVandSize = new float[]{ 1024, 0, 1536, 512};
			locationPanel4UVandSize = new float[]{ 1536, 0, 2048, 512};
			
			locationPanel5UVandSize = new float[]{0, 512, 512, 1024};
			locationPanel6UVandSize = new float[]{0, 1024, 512, 1536};
			locationPanel7UVandSize = new float[]{ 512, 1024, 1024, 1536};
			
			locationLockedPanel2UVandSize = new float[]{1024, 1024, 1536, 1536};
			
			
			locationLockedPanel3UVandSize = new float[]{512, 512, 1024, 1024};
			locationLockedPanel4UVandSize = new float[]{1024, 512, 1536, 1024};
			locationLockedPanel5UVandSize = new float[]{1536, 512, 2048, 1024};
			
			atlasWidth = 2048;
		}
		
		// With the pro pack owned, panel 7 is drawn with the atlas cell that
		// locationLockedPanel2UVandSize names.
		if(GlobalSettings.purchasedProPack)
		{
			locationPanel7UVandSize = locationLockedPanel2UVandSize;
			Debug.Log("USER HAS ALREADY PURCHASED PRO PACK!");
		}
		
		go = CreateQuadMesh("GEN_LOCATION_PANEL_1",
							locationPanel1Position, 
							213, 
							205, 
							menuMaterial,
							locationPanel1UVandSize,
							atlasWidth,
							atlasWidth,
							null);
		
		go.AddComponent("MeshCollider");
		GUI_locationPanel1 = go.transform;
		
		go = CreateQuadMesh("GEN_LOCATION_PANEL_2",
							locationPanel2Position, 
							213, 
							205, 
							menuMaterial,
							locationPanel2UVandSize,
							atlasWidth,
							atlasWidth,
							null);
		
		go.AddComponent("MeshCollider");
		GUI_locationPanel2 = go.transform;
		
		go = CreateQuadMesh("GEN_LOCATION_PANEL_3",
							locationPanel3Position, 
							213, 
							205, 
							menuMaterial,
							locationPanel3UVandSize,
							atlasWidth,
							atlasWidth,
							null);
		
		go.AddComponent("MeshCollider");
		GUI_locationPanel3 = go.transform;
		
		go = CreateQuadMesh("GEN_LOCATION_PANEL_4",
							locationPanel4Position, 
							213, 
							205, 
							menuMaterial,
							locationPanel4UVandSize,
							atlasWidth,
							atlasWidth,
							null);
		
		go.AddComponent("MeshCollider");
		GUI_locationPanel4 = go.transform;
		
		go = CreateQuadMesh("GEN_LOCATION_PANEL_5",
							locationPanel5Position, 
							213, 
							205, 
							menuMaterial,
							locationPanel5UVandSize,
							atlasWidth,
							atlasWidth,
							null);
		
		go.AddComponent("MeshCollider");
		GUI_locationPanel5 = go.transform;
		
		
		go = CreateQuadMesh("GEN_LOCATION_PANEL_6",
							locationPanel6Position, 
							213, 
							205, 
							menuMaterial,
							locationPanel6UVandSize,
							atlasWidth,
							atlasWidth,
							null);
		
		go.AddComponent("MeshCollider");
		GUI_locationPanel6 = go.transform;
		
		go = CreateQuadMesh("GEN_LOCATION_PANEL_7",
							locationPanel7Position, 
							213, 
							205, 
							menuMaterial,
							locationPanel7UVandSize,
							atlasWidth,
							atlasWidth,
							null);
		
		go.AddComponent("MeshCollider");
		GUI_locationPanel7 = go.transform;
		
		go = CreateQuadMesh("GEN_LOCATION_PANEL_2_LOCKED",
							locationPanel2LockedPosition, 
							213, 
							205, 
							menuMaterial,
							locationLockedPanel3UVandSize,
							atlasWidth,
							atlasWidth,
							null);
		
		go.AddComponent("MeshCollider");
		GUI_locationPanel2Locked = go.transform;
		
		go = CreateQuadMesh("GEN_LOCATION_PANEL_3_LOCKED",
							locationPanel3LockedPosition, 
							213, 
							205, 
							menuMaterial,
							locationLockedPanel4UVandSize,
							atlasWidth,
							atlasWidth,
							null);
		
		go.AddComponent("MeshCollider");
		GUI_locationPanel3Locked = go.transform;
		
		go = CreateQuadMesh("GEN_LOCATION_PANEL_4_LOCKED",
							locationPanel4LockedPosition, 
							213, 
							205, 
							menuMaterial,
							locationLockedPanel5UVandSize,
							atlasWidth,
							atlasWidth,
							null);
		
		go.AddComponent("MeshCollider");
		GUI_locationPanel4Locked = go.transform;
	
	

	
		
		// The settings panel is rebuilt at the old transform's position, using a different atlas
		// cell in lite mode than in full mode, and the field is redirected to the new quad.
		if(GlobalSettings.liteMode && !GlobalSettings.freeFullVersion)
		{
			
			go = CreateQuadMesh("GEN_SETTINGS_MORE_GAMES_PANEL",
							settingsChangeRide.position, 
							160, 
							138, 
							menuMaterial,
							locationLockedPanel2UVandSize,
							atlasWidth,
							atlasWidth,
							null);
		
			go.AddComponent("MeshCollider");
			settingsChangeRide = go.transform;
			
		}
		else
		{
			go = CreateQuadMesh("GEN_SETTINGS_CHANGE_RIDE_PANEL",
							settingsChangeRide.position, 
							160, 
							138, 
							menuMaterial,
							locationPanel5UVandSize,
							atlasWidth,
							atlasWidth,
							null);
		
			go.AddComponent("MeshCollider");
			settingsChangeRide = go.transform;
		}
		
	}
	
	/// <summary>
	/// Removes the quads CreateGeneratedSprites made. settingsChangeRide is checked for null before
	/// it is destroyed.
	/// </summary>
	public void DestroyGeneratedSprites()
	{
		Destroy(GUI_locationPanel1.gameObject);
		Destroy(GUI_locationPanel2.gameObject);
		Destroy(GUI_locationPanel3.gameObject);
		Destroy(GUI_locationPanel4.gameObject);
		Destroy(GUI_locationPanel5.gameObject);
		Destroy(GUI_locationPanel6.gameObject);
		Destroy(GUI_locationPanel7.gameObject);
		
		
		
		Destroy(GUI_locationPanel2Locked.gameObject);
		Destroy(GUI_locationPanel3Locked.gameObject);
		Destroy(GUI_locationPanel4Locked.gameObject);
		
		if(settingsChangeRide != null)
		{
			Destroy(settingsChangeRide.gameObject);
		}
	}
	
	
	Transform currentIcon;
	
	/// <summary>
	/// Drag state: dragging is true between OnDragStart and OnDragEnd, and the camera and screen
	/// positions are the anchors UpdateLocationDrag offsets from.
	/// </summary>
	bool dragging;
	Vector3 cameraDragStartPos;
	Vector3 cameraDragEndPos;
	
	
	Vector2 dragScreenStartPos;
	Vector2 dragScreenEndPos;
	/// <summary>
	/// Divides finger travel when moving the carousel camera; raised to 2 on tablet or retina
	/// aspects.
	/// </summary>
	float divisionFactor = 1;
	bool leftDragMomentum;
	
	
	float timeoutTimer;
	/// <summary>
	/// Seconds a purchase overlay may stay up before UpdateLoadingScreen hides it.
	/// </summary>
	float timeoutDelay = 30;
	
	bool pausedIpod;
	
	bool tappedOutsideButtons;
	
	Vector3 locationCameraEndPos;
	Vector3 locationCameraStartPos;
	/// <summary>
	/// Slide state: slidingToLocation keeps Update calling UpdateSlidingToLocation, and
	/// slidingAmount is the signed speed in units per second.
	/// </summary>
	bool slidingToLocation;
	bool slidingLeft;
	float slidingAmount;
	
	int slidingToLocationNumber = 1;
	/// <summary>
	/// Start overwrites this with the stored panel through JumpToLocation before any input is read.
	/// </summary>
	int currentLocationNumber = 2;
	/// <summary>
	/// -1 means no finger is dragging, so no touch matches it.
	/// </summary>
	int draggingFingerID = -1;
	bool startMenuMusic;
	
	int lastMenuPressed;
	
	
	int locationPanelTouchedID;
	float centerX = 970;
	float centerY = 857;
	
	float[] guiExtrasChangeRideCoords = {3,224,498,678};
	float[] guiExtrasRaceTheAceCoords = {518, 224, 1015, 678};
	float[] guiExtrasUnlockAllCoords = {3, 695, 1019, 874};
	float[] guiExtrasTitleCoords = {1, 3, 805, 196};
	float[] guiExtrasPurchasedCoords = {5, 875, 705, 1020};
	
	Camera currentCam;
	
	public Shader fastShader;
	
	
	
	public Material inGameGuiAtlasMaterial;
	
	Transform GUI_extrasPurchasedChangeRide;
	Transform GUI_extrasPurchasedRaceTheAce;
	Transform GUI_extrasPurchasedUnlockAll;
	Transform GUI_extrasTitle;
	
	/// <summary>
	/// Carousel quads created at runtime by CreateGeneratedSprites; they are null until it runs.
	/// </summary>
	Transform GUI_locationPanel1;
	Transform GUI_locationPanel2;
	Transform GUI_locationPanel3;
	Transform GUI_locationPanel4;
	Transform GUI_locationPanel5;
	Transform GUI_locationPanel6;
	Transform GUI_locationPanel7;
	
	
	Transform GUI_locationPanel2Locked;
	Transform GUI_locationPanel3Locked;
	Transform GUI_locationPanel4Locked;
	Transform GUI_locationPanel5Locked;
	
public Material locationPanel1AtlasMaterial;

public Material locationPanel2AtlasMaterial;

/// <summary>
/// Used instead of the standard atlas on tablet or retina aspects, where the atlas is 2048 wide.
/// </summary>
public Material locationPanel1AtlasMaterial_HIGHRES;
public Material locationPanel2AtlasMaterial_HIGHRES;


/// <summary>
/// Panel target positions for SlideToLocation and the snap ranges in OnDragEnd, all set by
/// CreateGeneratedSprites.
/// </summary>
Vector3 locationPanel1Position;
Vector3 locationPanel2Position;
Vector3 locationPanel3Position;
Vector3 locationPanel4Position;
Vector3 locationPanel5Position;
Vector3 locationPanel6Position;
Vector3 locationPanel7Position;
	
	/// <summary>
	/// Maps a left, top, right, bottom pixel rectangle in a square atlas to a texture offset and
	/// scale, flipping y so the offset measures from the bottom edge. For example,
	/// {512,670,1024,940} over 1024 gives offset (0.5, 0.082) and scale (0.5, 0.264).
	/// </summary>
	void SetGuiUV(Transform buttonTransform, float[] buttonCoords, float atlasWidth)
	{
		buttonTransform.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(buttonCoords[0]/atlasWidth, (atlasWidth - buttonCoords[3])/atlasWidth);
		buttonTransform.GetComponent<Renderer>().material.mainTextureScale = new Vector2((buttonCoords[2] - buttonCoords[0])/atlasWidth, ((buttonCoords[3] - buttonCoords[1])/atlasWidth));
	}
}
