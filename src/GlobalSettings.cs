/*
 * Holds the game's process-wide static state: tile and layout constants, scene and product names,
 * the current run's session values, and the settings, purchases and progress kept in PlayerPrefs.
 * Loaders copy stored values into the fields and savers write them back, under keys equal to the
 * field names or to a prefix plus location and level, such as achievement_2_7. Single-value savers
 * flush with PlayerPrefs.Save at once, while SaveLevelSelectUserData and SaveTable stage a batch
 * and flush once. The achievement and score tables stay null until first use and then load whole.
 * Callers pass location and level numbers from 1, and every array access subtracts one.
 */
using UnityEngine;
using System.Collections;

public static class GlobalSettings
{
	// Tile ids (level-map values)
	// Every one is a slot no location replaces, so it keeps its shape and id everywhere (Tiles.cs).
	public const int finishTileID = 99;
	public const int checkpointTileID1 = 100;
	public const int checkpointTileID2 = 101;
	public const int collectTokenID = 105;
	public const int starTokenID = 106;
	public const int arrowBoostID = 107;
	public const int sawBladeID = 108;
	public const int policeCarID = 64;
	public const int flamingBarrelID = 65;
	// Boulder.IsValidBoulderTile accepts 94, so a boulder may roll off its own cell.
	public const int boulderTerrain1ID = 94;
	public const int boulderTerrain1ReplacementID = 2;
	public const int cliffHangerTileID = 95;
	public const int cliffHangerReplacementTileID = 3;
	public const int whaleSpoutID = 96;
	public const int whaleSpoutReplacementTileID = 2;
	public const int whaleJumpID = 36;
	// A rider placed at GetTilePositionFromXY stands collisionBuffer into the ground that runs along
	// the middle of its row: the spawn y -7.2 is row 1, -tileHeight + skaterHeight / 2.
	public const float tileWidth = 10.2f;
	public const float tileHeight = 10.2f;
	public const float skaterWidth = 4f;
	public const float skaterHeight = 6f;
	public static int maxTilesWide;
	public static int maxTilesHigh;
	// End of tile ids

	public enum VehicleType { SNOWBOARD, DISH, SKI, SNOWSKATE, BLINGSON, BMX }
	public enum GUICorner { CORNER_TOP_LEFT, CORNER_TOP_RIGHT, CORNER_BOTTOM_LEFT, CORNER_BOTTOM_RIGHT }

	// Scene names, as the host registers them
	public const string SCENE_MENU_A = "MENU_A";
	public const string SCENE_MENU_B = "MENU_B";
	public const string SCENE_INGAME = "INGAME";
	public const string SCENE_ENDGAME = "ENDGAME";
	public const string SCENE_REDIRECT = "REDIRECT";

	// Product ids are upper case: MenuScript_A upper-cases the store's id before comparing.
	public const string productIDSki = "SKI";
	public const string productIDDish = "DISH";
	public const string productIDSkate = "SKATE";
	public const string productIDBling = "BLING";
	public const string productIDBMX = "BMX";
	public const string productIDProPack = "PROPACK";

	public const string paidVersionLink = "http://store.example.com/full-version";
	public const string reviewLink = "http://store.example.com/review";
	public const string skaterFreeUrl = "http://store.example.com/skater-free";
	public const string bmxFreeUrl = "http://store.example.com/bmx-free";
	public const string snowboardVideoURL = "http://video.example.com/snowboard";

	public const int numberOfLocations = 4;
	/// <summary>
	/// Not const because buying the pro pack raises it to numberOfLevelsPerLocationProPack; nothing
	/// in this class ever lowers it again.
	/// </summary>
	public static int numberOfLevelsPerLocation = 15;
	public const int numberOfLevelsPerLocationProPack = 30;
	public const int numberOfLevelsPerLocation_LITE = 2;
	public const int numberOfLevelsPerLevelSelectPage = 15;
	public const int numberOfRaces = 4;

	public const int ACHIEVE_TYPE_LIVES = 0;
	public const int ACHIEVE_TYPE_SCORE = 1;
	public const int ACHIEVE_TYPE_TOKENS = 2;

	// Landscape screen width of an iPad, as GetDeviceScreenWidth reports it.
	public const int DEVICE_IPAD = 1024;

	// Points to earn within one level for its score achievement, [location-1, level-1].
	public static int[,] levelScoresToBeat = ScoreTable(numberOfLevelsPerLocationProPack, 2000);
	/// <summary>
	/// ScoreTable gives every location the same ramp: here level 1 needs 1500 and level 2 needs
	/// 1600, while the full table above runs from 2000 up to 2000 + 100 * 29 = 4900 at level 30.
	/// </summary>
	public static int[,] levelScoresToBeat_LITE = ScoreTable(numberOfLevelsPerLocation_LITE, 1500);

	// Build flags; the host sets liteMode for the lite edition.
	public static bool liteMode = false;
	public static bool freeFullVersion = false;
	public static bool scoreLagIssues = false;
	public static bool showAdBannerFullScreen = true;
	public static bool recordingGhost = false;
	public static bool useCustomLevel = false;
	public static string currentCustomLevel = "";

	// Session state
	// Every menu path into a ride runs through level select, so a ride always keeps lives and score.
	public static bool levelSelectMode = true;
	/// <summary>
	/// Numbered from 1; table lookups subtract 1. Neither this nor the level number below is among
	/// the values SaveLevelSelectUserData stores.
	/// </summary>
	public static int levelSelectCurrentLocationNumber = 1;
	public static int levelSelectCurrentLevelNumber = 1;
	public static int currentPageNumber = 1;
	public static int resetStartLevel;
	public static int initNumberOfLives = 5;
	/// <summary>
	/// Static initializers run in text order, so initNumberOfLives is already 5 here; later changes
	/// to it reach this field only when a reset copies it again.
	/// </summary>
	public static int levelSelectNumberOfLives = initNumberOfLives;
	public static float levelSelectCurrentScore;
	public static int levelSelectLevelStartScore;
	public static int levelSelectTokensCollectedLevel;
	public static int levelSelectTokensCollectedTotal;
	public static int levelSelectLastTokenCount;
	public static float levelSelectCurrentCheckpointXPos;
	public static float levelSelectCurrentCheckpointYPos;
	public static int lastLevelOnlyScore;
	public static int lastPlayAchievementCount;
	public static bool lastPlayGotScoreAchievement;
	public static bool lastPlayGotTokensAchievement;
	public static bool lastPlayGotLivesAchievement;
	public static string twitterMessage = "";
	public static bool firstLoadApp = true;
	public static bool inGame;
	public static bool loadingMenuAFromB;
	public static bool buyingProPack;
	public static bool redirectShopFromIngame;
	public static int redirectShopFromIngameLevelNumber;
	public static int redirectShopFromIngameLocationNumber;
	public static bool showBuyNowFullScreen;
	public static bool showProPackBuyNowFullScreen;
	public static int levelsCompleteThisSession;
	public static bool interstitialHasShownOnce;
	// Starts one full gap in the past so the first ad may show.
	public static float lastAdLoadTime = -secondsBetweenAds;
	/// <summary>
	/// Being const, this is already 60 when lastAdLoadTime is initialized above it, so that field
	/// starts at -60 and the first check passes even at Time.time 0, since 0 - (-60) = 60.
	/// </summary>
	const float secondsBetweenAds = 60f;
	public static GameObject soundMenuMusic;
	public static float soundVolume = 100f;

	public static ArrayList boulderList = new ArrayList();
	public static ArrayList boulderStartPositions = new ArrayList();
	public static ArrayList sawList = new ArrayList();
	public static ArrayList whaleJumpList = new ArrayList();
	public static ArrayList whaleSpoutList = new ArrayList();
	public static ArrayList cliffHangerList = new ArrayList();
	public static ArrayList flamingBarrelList = new ArrayList();
	public static ArrayList ghoulList = new ArrayList();
	public static ArrayList shroomList = new ArrayList();
	public static Transform[] lhsWheelList = new Transform[50];
	public static Transform[] rhsWheelList = new Transform[50];

	/// <summary>
	/// The four record arrays are parallel, one slot per recorded frame, and all share this length;
	/// ResetLevelSelectGame sets ghostFrameCount back to 0.
	/// </summary>
	const int ghostCapacity = 3600;
	public static int ghostFrameCount;
	public static int ghostSkaterFrame;
	public static Vector3[] recordGhostPositions = new Vector3[ghostCapacity];
	public static Quaternion[] recordGhostRotations = new Quaternion[ghostCapacity];
	public static float[] recordGhostTimeSlices = new float[ghostCapacity];
	public static int[] recordGhostFrameIndex = new int[ghostCapacity];

	// Persisted (PlayerPrefs keys are the field names)
	public static bool soundEnabled = true;
	public static bool screamEnabled = true;
	public static bool showControls = true;
	public static bool levelSelectAutoMode = true;
	public static VehicleType currentVehicleType = VehicleType.SNOWBOARD;
	public static bool purchasedSki;
	public static bool purchasedDish;
	public static bool purchasedSnowSkate;
	public static bool purchasedBling;
	public static bool purchasedBMX;
	public static bool purchasedProPack;
	/// <summary>
	/// Indexed by location - 1 and stored under the field name plus the location number, so
	/// location 1 uses the key numberOfLevelsUnlocked1.
	/// </summary>
	public static int[] numberOfLevelsUnlocked = new int[numberOfLocations];
	public static int[] numberOfLevelsCompleted = new int[numberOfLocations];
	public static int menuCurrentPanelNumber = 1;
	public static int timesPlayed;
	public static int askedForReviewCount;
	public static bool reachedTourEnd;
	public static int numberOfRacesCompleted;
	public static bool customGrind;
	public static bool pushTrickTip;
	static bool multiTrickTip;
	static int levelSelectSlamCount;
	// [location-1, level-1]; achievements hold one bit per ACHIEVE_TYPE.
	static int[,] achievements;
	/// <summary>
	/// Both score tables are null until EnsureScoresLoaded or LoadLevelScores fills them.
	/// </summary>
	static int[,] highScores;
	static int[,] levelScores;

	/// <summary>
	/// Builds a numberOfLocations-by-levels table in which every location repeats the same ramp:
	/// firstLevelScore, plus 100 for each level after the first.
	/// </summary>
	static int[,] ScoreTable(int levels, int firstLevelScore)
	{
		int[,] table = new int[numberOfLocations, levels];
		for (int loc = 0; loc < numberOfLocations; loc++) {
			for (int lev = 0; lev < levels; lev++) {
				table[loc, lev] = firstLevelScore + 100 * lev;
			}
		}
		return table;
	}

	static bool LoadBool(string key, bool defaultValue)
	{
		// Booleans are stored as ints, and any nonzero stored value reads as true.
		return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
	}

	static void SaveBool(string key, bool value)
	{
		// Each call flushes to storage at once rather than waiting for a batch save.
		PlayerPrefs.SetInt(key, value ? 1 : 0);
		PlayerPrefs.Save();
	}

	static void SaveInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}

	// Level-select user data

	public static void LoadLevelSelectUserData()
	{
		// Reads every persisted setting, purchase and progress value, using the same defaults as
		// the field initializers when a key is absent.
		soundEnabled = LoadBool("soundEnabled", true);
		screamEnabled = LoadBool("screamEnabled", true);
		showControls = LoadBool("showControls", true);
		levelSelectAutoMode = LoadBool("levelSelectAutoMode", true);
		currentVehicleType = (VehicleType)PlayerPrefs.GetInt("currentVehicleType", (int)VehicleType.SNOWBOARD);
		purchasedSki = LoadBool("purchasedSki", false);
		purchasedDish = LoadBool("purchasedDish", false);
		purchasedSnowSkate = LoadBool("purchasedSnowSkate", false);
		purchasedBling = LoadBool("purchasedBling", false);
		purchasedBMX = LoadBool("purchasedBMX", false);
		purchasedProPack = LoadBool("purchasedProPack", false);
		// A stored pro pack raises the level count; without it the count is left as it stands
		// rather than set back to 15.
		if (purchasedProPack) {
			numberOfLevelsPerLocation = numberOfLevelsPerLocationProPack;
		}
		// Keys carry the location number from 1, so the loop reads the suffixes 1 to 4 into slots
		// 0 to 3.
		for (int i = 0; i < numberOfLocations; i++) {
			numberOfLevelsUnlocked[i] = PlayerPrefs.GetInt("numberOfLevelsUnlocked" + (i + 1), 0);
			numberOfLevelsCompleted[i] = PlayerPrefs.GetInt("numberOfLevelsCompleted" + (i + 1), 0);
		}
		menuCurrentPanelNumber = PlayerPrefs.GetInt("menuCurrentPanelNumber", 1);
		timesPlayed = PlayerPrefs.GetInt("timesPlayed", 0);
		askedForReviewCount = PlayerPrefs.GetInt("askedForReviewCount", 0);
		reachedTourEnd = LoadBool("reachedTourEnd", false);
		levelSelectNumberOfLives = PlayerPrefs.GetInt("levelSelectNumberOfLives", initNumberOfLives);
		levelSelectCurrentScore = PlayerPrefs.GetFloat("levelSelectCurrentScore", 0f);
		levelSelectTokensCollectedLevel = PlayerPrefs.GetInt("levelSelectTokensCollectedLevel", 0);
		levelSelectCurrentCheckpointXPos = PlayerPrefs.GetFloat("levelSelectCurrentCheckpointXPos", 0f);
		levelSelectCurrentCheckpointYPos = PlayerPrefs.GetFloat("levelSelectCurrentCheckpointYPos", 0f);
	}

	// Progress and purchases have savers of their own; this saves settings, ride and menu state.
	public static void SaveLevelSelectUserData()
	{
		// Each Set call only stages a value, and the single Save at the end flushes the whole
		// batch. Purchases, level progress, the review count and the tour-end flag are not written
		// here.
		PlayerPrefs.SetInt("soundEnabled", soundEnabled ? 1 : 0);
		PlayerPrefs.SetInt("screamEnabled", screamEnabled ? 1 : 0);
		PlayerPrefs.SetInt("showControls", showControls ? 1 : 0);
		PlayerPrefs.SetInt("levelSelectAutoMode", levelSelectAutoMode ? 1 : 0);
		PlayerPrefs.SetInt("currentVehicleType", (int)currentVehicleType);
		PlayerPrefs.SetInt("menuCurrentPanelNumber", menuCurrentPanelNumber);
		PlayerPrefs.SetInt("timesPlayed", timesPlayed);
		PlayerPrefs.SetInt("levelSelectNumberOfLives", levelSelectNumberOfLives);
		PlayerPrefs.SetFloat("levelSelectCurrentScore", levelSelectCurrentScore);
		PlayerPrefs.SetInt("levelSelectTokensCollectedLevel", levelSelectTokensCollectedLevel);
		PlayerPrefs.SetFloat("levelSelectCurrentCheckpointXPos", levelSelectCurrentCheckpointXPos);
		PlayerPrefs.SetFloat("levelSelectCurrentCheckpointYPos", levelSelectCurrentCheckpointYPos);
		PlayerPrefs.Save();
	}

	// First launch: only location 1 level 1 is open.
	public static void InitLevelSelectUserValues()
	{
		// Memory and stored keys are cleared before the unlock below, because
		// SaveNumberOfLevelsUnlocked writes only a larger value. If a 7 were still in memory, the
		// call for 1 would change nothing.
		for (int i = 0; i < numberOfLocations; i++) {
			numberOfLevelsUnlocked[i] = 0;
			numberOfLevelsCompleted[i] = 0;
			PlayerPrefs.SetInt("numberOfLevelsUnlocked" + (i + 1), 0);
			PlayerPrefs.SetInt("numberOfLevelsCompleted" + (i + 1), 0);
		}
		SaveNumberOfLevelsUnlocked(1, 1);
		currentVehicleType = VehicleType.SNOWBOARD;
		menuCurrentPanelNumber = 1;
		levelSelectCurrentLocationNumber = 1;
		levelSelectCurrentLevelNumber = 1;
		ResetLevelSelectGame();
	}

	// A new run: lives, score, tokens and checkpoint start afresh. The chosen location and level stay.
	public static void ResetLevelSelectGame()
	{
		// initNumberOfLives holds whatever the last ride's start chose for its vehicle, so a reset
		// from the menu inherits that baseline.
		levelSelectNumberOfLives = initNumberOfLives;
		levelSelectCurrentScore = 0f;
		levelSelectLevelStartScore = 0;
		levelSelectTokensCollectedLevel = 0;
		levelSelectCurrentCheckpointXPos = 0f;
		levelSelectCurrentCheckpointYPos = 0f;
		// Only the full reset clears the ghost recording; ResetLevelSelectLevelValues leaves it
		// alone.
		ghostFrameCount = 0;
		SaveLevelSelectUserData();
	}

	// After a finish: the next level starts at its beginning (each ride starts its score at 0).
	public static void ResetLevelSelectLevelValues()
	{
		// Lives, total score and the ghost carry over. Only the level start score, tokens and
		// checkpoint clear, and the zero checkpoint x makes the next ride's start treat it as
		// fresh.
		levelSelectLevelStartScore = 0;
		levelSelectTokensCollectedLevel = 0;
		levelSelectCurrentCheckpointXPos = 0f;
		levelSelectCurrentCheckpointYPos = 0f;
		SaveLevelSelectUserData();
	}

	public static void AddLevelSelectSlamCount()
	{
		// Kept in memory only; no saver in this class writes it.
		levelSelectSlamCount++;
	}

	public static void SaveLevelSelectScore()
	{
		// Stores only the score key, then flushes.
		PlayerPrefs.SetFloat("levelSelectCurrentScore", levelSelectCurrentScore);
		PlayerPrefs.Save();
	}

	public static void SaveLevelSelectUserLives()
	{
		SaveInt("levelSelectNumberOfLives", levelSelectNumberOfLives);
	}

	// Progress only ever rises: replays and re-entered locations pass smaller numbers.
	public static void SaveNumberOfLevelsCompleted(int locationNumber, int levelNumber)
	{
		// For example, with 5 completed in location 2, finishing level 3 again tests 3 > 5, which
		// is false, so neither memory nor storage changes. A location number outside
		// 1..numberOfLocations throws IndexOutOfRangeException.
		if (levelNumber > numberOfLevelsCompleted[locationNumber - 1]) {
			numberOfLevelsCompleted[locationNumber - 1] = levelNumber;
			SaveInt("numberOfLevelsCompleted" + locationNumber, levelNumber);
		}
	}

	public static void SaveNumberOfLevelsUnlocked(int locationNumber, int numberUnlocked)
	{
		if (numberUnlocked > numberOfLevelsUnlocked[locationNumber - 1]) {
			numberOfLevelsUnlocked[locationNumber - 1] = numberUnlocked;
			SaveInt("numberOfLevelsUnlocked" + locationNumber, numberUnlocked);
		}
	}

	public static void SaveMenuCurrentPanel(int panelNumber)
	{
		// Unlike the progress savers, this writes whatever panel it is given, lower or higher.
		menuCurrentPanelNumber = panelNumber;
		SaveInt("menuCurrentPanelNumber", panelNumber);
	}

	public static void SaveSoundSettings()
	{
		SaveBool("soundEnabled", soundEnabled);
	}

	public static void SaveTimesPlayed()
	{
		SaveInt("timesPlayed", timesPlayed);
	}

	public static void SaveAskedForReviewCount()
	{
		SaveInt("askedForReviewCount", askedForReviewCount);
	}

	// Purchases

	public static void PurchaseSki()
	{
		purchasedSki = true;
		SaveBool("purchasedSki", true);
	}

	public static void PurchaseDish()
	{
		purchasedDish = true;
		SaveBool("purchasedDish", true);
	}

	public static void PurchaseSnowSkate()
	{
		purchasedSnowSkate = true;
		SaveBool("purchasedSnowSkate", true);
	}

	public static void PurchaseBling()
	{
		purchasedBling = true;
		SaveBool("purchasedBling", true);
	}

	public static void PurchaseBMX()
	{
		purchasedBMX = true;
		SaveBool("purchasedBMX", true);
	}

	public static void PurchaseProPack()
	{
		purchasedProPack = true;
		// The level count rises in memory at once, so level lists built later in the same session
		// already use 30.
		numberOfLevelsPerLocation = numberOfLevelsPerLocationProPack;
		SaveBool("purchasedProPack", true);
	}

	public static bool HasPurchasedPreviously()
	{
		// Read from storage on every call, because no field caches it.
		return LoadBool("hasPurchasedPreviously", false);
	}

	public static void SetHasPurchasedPreviously()
	{
		SaveBool("hasPurchasedPreviously", true);
	}

	// Achievements

	static int[,] LoadTable(string prefix)
	{
		// Sized for the pro pack's 30 levels whatever was bought, so buying it never needs a
		// larger table, and absent keys read 0. Location 2 level 7 reads the key prefix + 2_7.
		int[,] table = new int[numberOfLocations, numberOfLevelsPerLocationProPack];
		for (int loc = 0; loc < numberOfLocations; loc++) {
			for (int lev = 0; lev < numberOfLevelsPerLocationProPack; lev++) {
				table[loc, lev] = PlayerPrefs.GetInt(prefix + (loc + 1) + "_" + (lev + 1), 0);
			}
		}
		return table;
	}

	static void SaveTable(string prefix, int[,] table)
	{
		for (int loc = 0; loc < numberOfLocations; loc++) {
			for (int lev = 0; lev < numberOfLevelsPerLocationProPack; lev++) {
				// Writes all 4 × 30 = 120 keys, then flushes once.
				PlayerPrefs.SetInt(prefix + (loc + 1) + "_" + (lev + 1), table[loc, lev]);
			}
		}
		PlayerPrefs.Save();
	}

	// The game scene uses achievements and scores without loading them; they load on first use.
	static int[,] Achievements()
	{
		// The first read loads the whole table, so a later explicit LoadAchievements call replaces
		// any bits not yet saved.
		if (achievements == null) LoadAchievements();
		return achievements;
	}

	public static void LoadAchievements()
	{
		achievements = LoadTable("achievement_");
	}

	public static void SaveAchievements()
	{
		SaveTable("achievement_", Achievements());
	}

	// There is no online achievement service in this build: the saved store is the record, so
	// both forms write it out.
	public static void SynchAchievements(bool force = false)
	{
		SaveAchievements();
	}

	public static bool HasAchievement(int locationNumber, int levelNumber, int achieveType)
	{
		// Each cell is a bit set indexed by ACHIEVE_TYPE. A cell of 5, binary 101, holds LIVES
		// (mask 1) and TOKENS (mask 4) but not SCORE (mask 2).
		return (Achievements()[locationNumber - 1, levelNumber - 1] & (1 << achieveType)) != 0;
	}

	public static void AddLevelAchievement(int locationNumber, int levelNumber, int achieveType)
	{
		// Changes memory only, and SaveAchievements or SynchAchievements persists it. Setting the
		// same bit twice leaves the cell unchanged.
		Achievements()[locationNumber - 1, levelNumber - 1] |= 1 << achieveType;
	}

	// Share of the location's achievements earned, 0..100, over its current levels.
	public static int GetTotalAchievementsPercentageForLocation(int locationNumber)
	{
		// Counts three possible achievements per level over the current level count, and integer
		// division rounds down: 10 earned over 15 levels gives 1000 / 45 = 22. Levels past the
		// current count are not counted.
		int earned = 0;
		for (int lev = 1; lev <= numberOfLevelsPerLocation; lev++) {
			for (int type = ACHIEVE_TYPE_LIVES; type <= ACHIEVE_TYPE_TOKENS; type++) {
				if (HasAchievement(locationNumber, lev, type)) earned++;
			}
		}
		return earned * 100 / (numberOfLevelsPerLocation * 3);
	}

	// Scores: the best whole-ride score and the best points within the level, per level

	static void EnsureScoresLoaded()
	{
		// Tests only highScores because LoadLevelScores always fills both tables together.
		if (highScores == null) LoadLevelScores();
	}

	public static void LoadLevelScores()
	{
		highScores = LoadTable("highScore_");
		levelScores = LoadTable("levelScore_");
	}

	public static void SaveLevelScores()
	{
		EnsureScoresLoaded();
		SaveTable("highScore_", highScores);
		SaveTable("levelScore_", levelScores);
	}

	public static int GetHighScoreForLocationAndLevel(int locationNumber, int levelNumber)
	{
		EnsureScoresLoaded();
		return highScores[locationNumber - 1, levelNumber - 1];
	}

	public static void SetHighScoreForLocationAndLevel(int locationNumber, int levelNumber, int score)
	{
		EnsureScoresLoaded();
		// Overwrites without comparing, and only in memory until SaveLevelScores, so the caller
		// decides whether the score is a new best.
		highScores[locationNumber - 1, levelNumber - 1] = score;
	}

	public static void AddLevelScore(int locationNumber, int levelNumber, int levelOnlyScore)
	{
		EnsureScoresLoaded();
		// Keeps the larger value, so a weaker replay leaves the stored best in place.
		if (levelOnlyScore > levelScores[locationNumber - 1, levelNumber - 1]) {
			levelScores[locationNumber - 1, levelNumber - 1] = levelOnlyScore;
		}
	}

	public static int GetTotalScore()
	{
		EnsureScoresLoaded();
		int total = 0;
		// foreach over a two-dimensional array visits every cell, so the total covers all 30
		// levels of every location, including levels past the current count.
		foreach (int score in levelScores) total += score;
		return total;
	}

	// Tips and one-time flags

	public static void LoadCustomGrind()
	{
		customGrind = LoadBool("customGrind", false);
	}

	public static void SaveCustomGrind()
	{
		SaveBool("customGrind", customGrind);
	}

	public static void LoadPushTrickTip()
	{
		pushTrickTip = LoadBool("pushTrickTip", false);
	}

	public static void SavePushTrickTip()
	{
		SaveBool("pushTrickTip", pushTrickTip);
	}

	public static void LoadMultiTrickTip()
	{
		multiTrickTip = LoadBool("multiTrickTip", false);
	}

	public static bool MainMenuIsFirstPlay()
	{
		// The stored flag records that the menu has been played, so the answer is its inverse.
		return !LoadBool("mainMenuPlayed", false);
	}

	public static void DisableMainMenuFirstPlay()
	{
		SaveBool("mainMenuPlayed", true);
	}

	public static bool HasShownProPackPurchasePreviously()
	{
		return LoadBool("shownProPackPurchase", false);
	}

	public static void SetHasShownProPackPurchasePreviously()
	{
		SaveBool("shownProPackPurchase", true);
	}

	public static void SetReachedTourEnd()
	{
		reachedTourEnd = true;
		SaveBool("reachedTourEnd", true);
	}

	// The credits show the first time the last level is finished, and not again.
	public static bool DisplayCreditsOnFinish()
	{
		return ShowOnce("creditsShown");
	}

	public static bool DisplayRaceCreditsOnFinish()
	{
		return ShowOnce("raceCreditsShown");
	}

	static bool ShowOnce(string key)
	{
		// The first call stores the flag and returns true; every later call, in this launch or any
		// later one, returns false.
		if (LoadBool(key, false)) return false;
		SaveBool(key, true);
		return true;
	}

	// Screen and device

	// Short side over long side: 0.75 on 4:3, 0.667 on 3:2, 0.5625 on 16:9.
	public static float GetAspectRatio()
	{
		return Mathf.Min(Screen.width, Screen.height) / (float)Mathf.Max(Screen.width, Screen.height);
	}

	public static bool IsIpadAspect()
	{
		// Within 0.01 of 0.75, so a 1536 by 2048 screen passes in either orientation and 640 by
		// 960 (0.667) fails.
		return Mathf.Abs(GetAspectRatio() - 0.75f) < 0.01f;
	}

	public static bool IsIphone5Aspect()
	{
		// Below 0.6 matches 16:9 (0.5625) but not 3:2 (0.667).
		return GetAspectRatio() < 0.6f;
	}

	// High-resolution screens: 960 pixels or more along the long side.
	public static bool IsRetinaAspect()
	{
		return GetMaxScreenDimension() >= 960f;
	}

	public static float GetMaxScreenDimension()
	{
		return Mathf.Max(Screen.width, Screen.height);
	}

	public static int GetDeviceScreenWidth()
	{
		// This is the current width, so it equals DEVICE_IPAD only when the screen is 1024 wide in
		// its present orientation.
		return Screen.width;
	}

	public static bool IsNetworkReachable()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}

	public static bool EnoughTimePassedSinceLastAd()
	{
		// lastAdLoadTime is not updated here, so whatever shows an ad has to set it for the gap to
		// take effect.
		return Time.time - lastAdLoadTime >= secondsBetweenAds;
	}

	public static string GetLocationText()
	{
		return "LOCATION " + levelSelectCurrentLocationNumber;
	}

	// Paddings are in world units of the camera.
	public static void SetTransformRelativeToCorner(GUICorner theCorner, float xPadding, float yPadding, Transform theTransform, Camera theCamera)
	{
		// Finds the chosen screen corner on the near clip plane, moves it inward by the paddings
		// and keeps the transform's own z. For example, a top-right corner at world (40, 30) with
		// paddings 5 and 3 gives (35, 27).
		Vector3 position = new Vector3(0f, 0f, 0f);
		float z = theTransform.position.z;
		if (theCorner == GUICorner.CORNER_TOP_LEFT) {
			position = theCamera.ScreenToWorldPoint(new Vector3(0f, theCamera.pixelHeight, theCamera.nearClipPlane));
			position = new Vector3(position.x + xPadding, position.y - yPadding, position.z);
		} else if (theCorner == GUICorner.CORNER_TOP_RIGHT) {
			position = theCamera.ScreenToWorldPoint(new Vector3(theCamera.pixelWidth, theCamera.pixelHeight, theCamera.nearClipPlane));
			position = new Vector3(position.x - xPadding, position.y - yPadding, position.z);
		} else if (theCorner == GUICorner.CORNER_BOTTOM_LEFT) {
			// Viewport (0, 0) is the same bottom-left corner as screen (0, 0), so this branch
			// lands where a screen-point lookup would.
			position = theCamera.ViewportToWorldPoint(new Vector3(0f, 0f, theCamera.nearClipPlane));
			position = new Vector3(position.x + xPadding, position.y + yPadding, position.z);
		} else if (theCorner == GUICorner.CORNER_BOTTOM_RIGHT) {
			position = theCamera.ScreenToWorldPoint(new Vector3(theCamera.pixelWidth, 0f, theCamera.nearClipPlane));
			position = new Vector3(position.x - xPadding, position.y + yPadding, position.z);
		}
		theTransform.position = new Vector3(position.x, position.y, z);
	}
}
