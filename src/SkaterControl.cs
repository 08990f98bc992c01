/*
 * Declares the instance state of the SkaterControl component, a partial MonoBehaviour, and holds
 * no methods of its own. Public fields are serialized by Unity, so their values come from the
 * scene or prefab in the Inspector; a public reference left empty stays null. Private fields are
 * not serialized, so each one starts at its default (0, false, null, or a zeroed struct) until the
 * class's methods assign it. The fields are shared by all of the class's methods and keep their
 * values from one frame to the next.
 */
using UnityEngine;

public partial class SkaterControl : MonoBehaviour 
{
	public Transform markerTransform;
	float lastCollisionSlope;
	public Transform inGameGuiParent;
	/// <summary>
	/// Private, with no initializer, so this holds (0,0,0) until it is assigned; the Inspector
	/// cannot set it.
	/// </summary>
	Vector3 inGameGuiParentStartPosition;
	
	public Transform popupTitle;
	public Transform popupTitleShadow;
	
	
	/// <summary>
	/// Public bools are serialized, so a value ticked in the Inspector replaces the false default
	/// when the scene loads.
	/// </summary>
	public bool haveSynchedGCThisRound;
	public bool synchAchievementsNextFrame;
	
	public Transform popupLevelCompleteBackPanelLHS;
	public Transform popupLevelCompleteBackPanelRHS;
	public Transform popupLevelCompleteNoSlamsAchievement;
	public Transform popupLevelCompleteHighScoreAchievement;
	public Transform popupLevelCompleteAllTokensAchievement;
	
	public Transform popupButtonContinue;
	public Transform popupButtonTryAgain;
	public Transform popupButtonResume;
	
	public Transform popupButtonNext;
	public Transform popupButtonMainMenu;
	public Transform popupButtonSoundOn;
	public Transform popupButtonSoundOff;
	public Transform popupButtonReplay;
	public Transform popupButtonInstantReplay;
	
	public Transform pushButtonNew;
	public Transform popupTextScore;
	public Transform popupTextHighScore;
	
	public Transform popupTextScoreShadow;
	public Transform popupTextHighScoreShadow;
	
	/// <summary>
	/// These TextMesh fields are private and unserialized, so they stay null until code fills them;
	/// reading .text through one before that throws a NullReferenceException.
	/// </summary>
	TextMesh popupTextScoreMesh;
	TextMesh popupTextHighScoreMesh;
	TextMesh popupTextScoreShadowMesh;
	TextMesh popupTextHighScoreShadowMesh;
	TextMesh popupTitleMesh;
	TextMesh popupTitleShadowMesh;

	/// <summary>
	/// GUIText and ParticleEmitter are legacy Unity component types; these fields are public
	/// references set in the Inspector.
	/// </summary>
	public GUIText debugText;
	
	public Transform loadingIcon;
	
	public Transform movingObjectBasePoint;
	
	/// <summary>
	/// Nine separate material fields instead of one array, so each must be assigned on its own and
	/// code cannot index them by number.
	/// </summary>
	public Material star1Material;
	public Material star2Material;
	public Material star3Material;
	public Material star4Material;
	public Material star5Material;
	public Material star6Material;
	public Material star7Material;
	public Material star8Material;
	public Material star9Material;
	
	public LevelSetup levelSetupScript;
	public Transform theSkater;
	public Transform theGhostSkater;
	/// <summary>
	/// Public, so this Vector3 is serialized and starts with its Inspector value, unlike the
	/// private Vector3 fields here, which start at zero.
	/// </summary>
	public Vector3 endgameMenuParentStartPosition;
	public Transform mainCamera;
	public Camera mainCameraActualCamera;
	
	public ParticleEmitter tokenEmitter;
	public ParticleEmitter starEmitter;
	public ParticleEmitter snowballEmitter;
	public ParticleEmitter boostEmitter;
	
	private Material skaterFrames;
	private Material ghostSkaterFrames;
	
	private bool showTrickTip;
	
	public Transform endgameMenuParent;
	
	public Transform trickTipBackground;
	
	public GameObject soundMenuButtonHit;
	public GameObject sound_SKATER_OllieHit;
	public GameObject sound_SKATER_Land;
	public GameObject sound_SKATER_Rolling;
	public GameObject soundOllieHit;
	public GameObject soundRailHit;
	public GameObject soundRailGrind;
	public GameObject soundLedgeGrind;
	public GameObject soundLand;
	public GameObject soundRolling;
	public GameObject soundSlam;
	public GameObject soundCliffy;
	public GameObject soundToken;
	public GameObject soundStar;
	public GameObject soundSnowballExplode;
	public GameObject soundAchievement;
	public GameObject soundBoost;
	public GameObject soundEngine;
	public GameObject soundScooterEngine;
	public GameObject soundBird;
	public GameObject soundGhoul;
	public GameObject soundSaw;
	public GameObject soundBoulder;
	public GameObject soundExtraLife;
	public GameObject soundCarHorn;
	public GameObject soundWhaleSpout;
	
	public Transform midgroundLayer;
	
	int rollingFrame;
	
	public GameObject soundCheckPoint;
	
	bool inTrickCombo; 
	int tricksDisplayed;
	float trickDisplayTimer;
	
	public Transform GUI_tokens3DText;
	public Transform GUI_lives3DText;
	public Transform GUI_score3DText;
	public Transform GUI_tricks3DText;
	public Transform GUI_levelInfo;
	public Transform GUI_levelInfoShadow;
	public Transform GUI_levelInfoSmaller;
	public Transform GUI_levelInfoSmallerShadow;
	
	TextMesh tokensTextMesh;
	TextMesh livesTextMesh;
	TextMesh scoreTextMesh;
	TextMesh tricksTextMesh;
	TextMesh levelInfoText;
	TextMesh levelInfoShadowText;
	TextMesh levelInfoSmallerText;
	TextMesh levelInfoSmallerShadowText;

	float timeInAirSinceLastTrick;
	int fillerTrickInWaiting;
	
	bool bigTrickBonus;
	bool vehicleBonus;
	bool comboBonus;
	/// <summary>
	/// Starts at 0, not 1, because it has no initializer, so any product with it is 0 until it is
	/// assigned.
	/// </summary>
	int comboMultiplier;
	int tokenMultiplier;
	float currentComboScore;
	int currentScoringTrick;
	
	bool showingPushTrickTip;
	bool showingMultiTrickTip;
	
	float tileWidth;
	float tileHeight;
	float tileZPos;
	float frameTimer;
	float SKATE_frictionGrind;
	float SKATE_frictionLandSoft;
	float SKATE_frictionLandHard;
	int currentFrame;
	bool forwardBoost;
	float forwardBoostAmount;
	
	bool foundShroom;
	
	int currentMoveType;
	/// <summary>
	/// These are instance fields, not const, so they cannot appear as case labels in a switch, and
	/// each is 0 until assigned.
	/// </summary>
	int MOVE_NONE;
	int INGAME_MENU_ITEM_NONE;
	
	public Transform ingameMenuNextButton;
	public Transform ingameMenuReplayButton;
	public Transform ingameMenuMainMenuButton;
	
	float readyTimer;
	
	float slamTimer;
	int currentGameState;
	bool showIngameMenu;
	bool showEndgameMenu;
	int sampleCounter;
	
	/// <summary>
	/// Every array field in this class starts null; nothing here allocates them, so indexing one
	/// before assignment throws.
	/// </summary>
	int[] pushFrames;
	
	int[] randomFlatTricks;
	int[] randomJumpTricks;
	int[] randomGrindTricks;
	int defaultJumpTrick;
	int defaultGrindTrick;
	
	int[] directionalGrindTricks;
	int[] directionalJumpAndFlatTricks;

	int[] trickScores;
	int currentTrick;
	int TRICK_NONE;

	string[] trickDescriptions;
	int[] trickComboFrames;
	/// <summary>
	/// A jagged array, so each inner array can have its own length; both the outer array and each
	/// inner array must be allocated before indexing.
	/// </summary>
	int[][] trickFrameIndexes;
	
	Vector3 skaterStartPos;
	Vector3 cameraStartPos;
	
	bool keysEnabled;

	private Vector2[] skaterCorners;

	private float gameOverTimer;
	
	/// <summary>
	/// Tile is a type whose code is not shown; this array starts null like the others.
	/// </summary>
	Tile[] tileMappings;

	Vector3 joystickKnobCenter;
	
	bool resumingGame;
	Transform rearCollisionPoint;
	Transform collisionPoint;
	Transform headCollisionPoint;
	
	private int fixCount;
	private bool isIpad;
	private bool isRetina;
	
	private Vector3 popupButton1Pos;
	private Vector3 popupButton2Pos;
	private Vector3 popupButton3Pos;
	
	public Material inGameGuiAtlasMaterial;
	
	bool preventJumpBoost;
	
	Transform GUI_skullTransform;
	Transform GUI_tokenTransform;
	Transform GUI_buttonPushUpTransform;
	Transform GUI_buttonPushDownTransform;
	Transform GUI_buttonTrickUpTransform;
	Transform GUI_buttonTrickDownTransform;
	Transform GUI_joystickRingTransform;
	Transform GUI_joystickKnobTransform;
	Transform GUI_pauseTransform;
	Transform GUI_bailedTransform;
	
	Transform GUI_star1;
	Transform GUI_star2;
	Transform GUI_star3;
	Transform GUI_star4;
	Transform GUI_star5;
	Transform GUI_star6;
	Transform GUI_star7;
	Transform GUI_star8;
	Transform GUI_star9;
	
	bool pushButtonCached;
	
	float orthoSize;
	float ingameMenuOrthoSize;
	
	bool kamcordEnabled;
	bool kamcordPaused;
	
	Vector3 tricksTextStartPosition;
	Vector3 mainCamInitPosition;
	
	bool gameStarted;
	
	float currentDelta;
	int modCount;
	
	float frameRecordTimer;
	bool recordFrame;
	
	float ghostRecordTimer;
	
	float finishTimer;
	
	bool lostTheRace;
	bool calledSynchGC;
	
	float trickTipTimer;
	int checkpointCount;
	
	bool showCredits;
	bool showRaceCredits;
	bool LITE_nextLevelIsRace;
	bool LITE_nextLevelIsSkate;
	bool LITE_raceModeAtStart;
	bool LITE_skateModeAtStart;	
	
	bool nextBackToMenu;
	bool isFlipping;
	
	float rotationAmount;
	float startRotation;
	
	bool forwardFlipping;
	
	bool wonRace;
	bool achievedScore;
	bool achievedTokens;
	bool alreadyHadScore;
	bool alreadyHadLives;
	bool alreadyHadTokens;
	
	bool lastFrameBeforeFinish;
	bool finishNextFrame;

	float mainCamStartX;
	float mainCamStartY;
	float mainCamEndX;
	float mainCamEndY;
	float mainCamFractionX;
	float mainCamFractionY;
	
	float newLayerXPos;
	float newLayerYPos;
	int menuItemPressed;
	int MENU_ITEM_NONE;
	
	float menuPressedTimer;
	int currentMenuMode;
		
	bool finishedLevel;
	bool shownLives;
	bool shownScore;
	bool shownTokens;
	/// <summary>
	/// Three separate flags rather than a counter, each false by default.
	/// </summary>
	bool shownFlag1;
	bool shownFlag2;
	bool shownFlag3;
	int prevFlagCount;
	
	public Transform popupRaceFlag1;
	public Transform popupRaceFlag2;
	public Transform popupRaceFlag3;
	public Transform popupRaceBackPanelLHS;
	public Transform popupRaceBackPanelRHS;
	
	
	bool allowedOneFrameToDrawEndgameMenu;
	
	int MENU_NONE;
	
	bool queryingEarnedCurrency;
	bool queryingFeaturedApp;
	
	Tile currentBoulderTile;
	bool isSlowBoulder;
	Vector3 currentBoulderVelocity;
	float currentBoulderRotationSpeed;
	
	
	/// <summary>
	/// Rect is a struct, so this starts as a zero-size rectangle at the origin rather than null.
	/// </summary>
	Rect carCollisionRect;
	Vector2 collisionPoint2D;
	
	Rect whaleJumpCollisionRect;
	Rect cliffHangerCollisionRect;
	Rect whaleSpoutCollisionRect;
	Rect ghoulCollisionRect;
	Rect sawCollisionRect;
	
	/// <summary>
	/// RaycastHit is a struct, so this field always holds a value and never needs a null check.
	/// </summary>
	RaycastHit colliderHit;
	
	BoxCollider buggyCollider;
	BoxCollider carCollider;
	BoxCollider birdCollider;
	BoxCollider ghoulCollider;
	BoxCollider sawCollider;
	BoxCollider whaleJumpCollider;
	BoxCollider cliffHangerCollider;	
	BoxCollider whaleSpoutCollider;
	/// <summary>
	/// Ray is a struct; by default both its origin and its direction are zero vectors.
	/// </summary>
	Ray collisionPointRay;
	Ray headCollisionPointRay;
	Ray torsoCollisionPointRay;
	
	GhoulScript ghoulScriptObject;
	SawScript sawScriptObject;
	WhaleJumpScript whaleJumpScriptObject;
	CliffHangerScript cliffHangerScriptObject;
	WhaleSpoutScript whaleSpoutScriptObject;
	
	Boulder currentBoulder;
	Scooter currentScooter;
	Buggy currentBuggy;
	Bird currentBird;
	
	CliffHangerScript currentCliffHanger;
	WhaleSpoutScript currentWhaleSpout;
	Car currentCar;
	int reachCount;
	bool passedFirstCheckpoint;
	
	int currentJoyPosition;
	/// <summary>
	/// Like the other named constants above, this is a plain int field that starts at 0, so with no
	/// assignment it equals every other such constant.
	/// </summary>
	int JOY_CENTER;
	
	float joystickTimer;
	bool movedJoy;
	
	bool startedSwipe;
	/// <summary>
	/// Declared double while the other timers are float, so assigning it to a float field needs an
	/// explicit cast.
	/// </summary>
	double timeSinceSwipeStart;
	
	float pushButtonDownTimer;
	float trickButtonDownTimer;
	
	bool pushButtonDown;
	bool trickButtonDown;
	
	int cancelCount;
	
	bool trickButtonPressedEarly;
	
	int debugACount;
	
	float currentTrickScore;
	
	bool dudLanding;
	
	float trickDisplayOffsetY;
	
	float rotationTilesAway;
	float timeElapsed;
	float displayTimeElapsed;
	float skaterSlopeYOffset;
	
	Transform skaterMidPoint;
	Transform skaterRearPoint;

	/// <summary>
	/// Another int with no initializer, so it reads as 0 until assigned.
	/// </summary>
	int POINT_MID;
	
	Vector2 tilePos;
	Vector2 tilePosRear;
	Tile prevTile;
	int prevTrick;
	float lastTrickTime;
	bool justFinishedPushing;
	int[] prevTrickFrames;
	
	int contactFrameNumber;
	float jumpAngleXAdjustment;
	
	int jumpTrickComboCount;
	bool lastJumpWasInertia;
	float lastInertiaJumpTime;
	bool grindPoseBeforeGrind;
	
	bool boosting;
    bool boostingCombo;

	float timeSinceCarHorn;
	
	bool debuggingLerp;
	bool debugOnce;

	Tile currTile;
	Tile currRearTile;
	Tile currBelowTile;
	
	bool collide;
	
	/// <summary>
	/// A Vector3 cannot be null, so a stored (0,0,0) cannot show on its own whether the field was
	/// ever written; the bool after it holds that distinction.
	/// </summary>
	Vector3 prevSkaterPos;
	Vector3 currentSkaterPos;
	bool prevSkaterPosSet;
	bool skipCollisionTest;
	
	/// <summary>
	/// A public Shader reference, null unless set in the Inspector.
	/// </summary>
	public Shader fastShader;
	bool wakingGameFromExit;
	/// <summary>
	/// A float timer that starts at 0 and, like every private field here, is not saved with the
	/// scene.
	/// </summary>
	float wakingGameTimer;
}
