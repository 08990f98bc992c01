/*
 * Holds the per-instance data of the SkaterControl component: physics tuning values with an
 * alternative SKATE_ set, animation frame sequences for five sports, integer IDs for tricks,
 * movement modes, game states, menus and joystick directions, GUI sprite rectangles, input
 * thresholds and timers. Every member is an instance field with an initializer, so C# fills all of
 * them in whenever the component object is created, before the empty constructor body runs, and
 * every method of the class then shares them. Frame sequences are plain index lists: repeating an
 * index holds that pose for more steps, and related lists share start and end frames so one can
 * follow another. IDs within each constant group are distinct integers.
 */
using System.Collections;
using UnityEngine;

public partial class SkaterControl : MonoBehaviour
{
    /// <summary>
    /// The body is empty. All the setup in this class comes from field initializers, which C# runs
    /// before any constructor body, so code placed here would see every field already set.
    /// </summary>
    public SkaterControl()
    {
    }

    private bool firstTimeKamcord = true;
    private bool firstRun = true;
    /// <summary>
    /// Both vectors start at the origin, the same value as Vector3.zero.
    /// </summary>
    private Vector3 moveVector = new Vector3(0, 0, 0);
    private Vector3 nextSkaterPos = new Vector3(0, 0, 0);
    /// <summary>
    /// The numbers 10 and 100 are initial capacities, not limits. ArrayList grows past them as
    /// items are added, and both lists start with Count 0. Items are stored as object, so each read
    /// needs a cast back to its real type.
    /// </summary>
    private ArrayList currentComboList = new ArrayList(10);
    private ArrayList comboList = new ArrayList(100);
    private float extraLifeScore = 30000f;
    /// <summary>
    /// The combo text starts empty. At most three trick names are meant to be shown at a time, with
    /// trickDisplayDelay set to one unit of time.
    /// </summary>
    private int maxTricksDisplayed = 3;
    private float trickDisplayDelay = 1;
    private string tricksDisplayText = string.Empty;
    /// <summary>
    /// The pedal volume of 0.015 is under half the full volume of 0.035. Both sit near the bottom
    /// of Unity's 0 to 1 volume range.
    /// </summary>
    private float freeHubPedalVolume = 0.015f;
    private float freeHubFullVolume = 0.035f;
    /// <summary>
    /// 153/255 is exactly 0.6, so each channel is 60 percent and the colour is a mid grey. The
    /// three-argument Color constructor sets alpha to 1, so the colour is opaque.
    /// </summary>
    private Color buttonPressedColor = new Color(153.0f / 255.0f, 153.0f / 255.0f, 153.0f / 255.0f);
    private float bigGapHangTime = 1.0f;
    private int numberOfTiles = 121;
    /// <summary>
    /// One object of each numbered tile type is built here, when the component object is
    /// constructed, so all of them exist before any Unity callback such as Awake runs. In each of
    /// these fields the field name matches its type name with a lower-case first letter.
    /// </summary>
    private Tile1 tile1 = new Tile1();
    private Tile2 tile2 = new Tile2();
    private Tile3 tile3 = new Tile3();
    private Tile4 tile4 = new Tile4();
    private Tile5 tile5 = new Tile5();
    private Tile6 tile6 = new Tile6();
    private Tile7 tile7 = new Tile7();
    private Tile8 tile8 = new Tile8();
    private Tile9 tile9 = new Tile9();
    private Tile10 tile10 = new Tile10();
    private Tile11 tile11 = new Tile11();
    private Tile12 tile12 = new Tile12();
    private Tile13 tile13 = new Tile13();
    private Tile14 tile14 = new Tile14();
    private Tile15 tile15 = new Tile15();
    private Tile16 tile16 = new Tile16();
    private Tile17 tile17 = new Tile17();
    private Tile18 tile18 = new Tile18();
    private Tile19 tile19 = new Tile19();
    private Tile20 tile20 = new Tile20();
    private Tile21 tile21 = new Tile21();
    private Tile22 tile22 = new Tile22();
    private Tile23 tile23 = new Tile23();
    private Tile24 tile24 = new Tile24();
    private Tile25 tile25 = new Tile25();
    private Tile26 tile26 = new Tile26();
    private Tile27 tile27 = new Tile27();
    private Tile28 tile28 = new Tile28();
    private Tile29 tile29 = new Tile29();
    private Tile30 tile30 = new Tile30();
    private Tile31 tile31 = new Tile31();
    private Tile32 tile32 = new Tile32();
    private Tile33 tile33 = new Tile33();
    private Tile34 tile34 = new Tile34();
    private Tile35 tile35 = new Tile35();
    private Tile36 tile36 = new Tile36();
    private Tile37 tile37 = new Tile37();
    private Tile38 tile38 = new Tile38();
    private Tile39 tile39 = new Tile39();
    private Tile40 tile40 = new Tile40();
    private Tile41 tile41 = new Tile41();
    private Tile42 tile42 = new Tile42();
    private Tile43 tile43 = new Tile43();
    private Tile44 tile44 = new Tile44();
    private Tile45 tile45 = new Tile45();
    private Tile46 tile46 = new Tile46();
    private Tile47 tile47 = new Tile47();
    private Tile48 tile48 = new Tile48();
    private Tile49 tile49 = new Tile49();
    private Tile50 tile50 = new Tile50();
    private Tile51 tile51 = new Tile51();
    private Tile52 tile52 = new Tile52();
    private Tile53 tile53 = new Tile53();
    private Tile54 tile54 = new Tile54();
    private Tile55 tile55 = new Tile55();
    private Tile56 tile56 = new Tile56();
    private Tile57 tile57 = new Tile57();
    private Tile58 tile58 = new Tile58();
    private Tile59 tile59 = new Tile59();
    private Tile60 tile60 = new Tile60();
    private Tile61 tile61 = new Tile61();
    private Tile62 tile62 = new Tile62();
    private Tile63 tile63 = new Tile63();
    private Tile64 tile64 = new Tile64();
    private Tile65 tile65 = new Tile65();
    private Tile66 tile66 = new Tile66();
    private Tile67 tile67 = new Tile67();
    private Tile68 tile68 = new Tile68();
    private Tile69 tile69 = new Tile69();
    private Tile70 tile70 = new Tile70();
    private Tile71 tile71 = new Tile71();
    private Tile72 tile72 = new Tile72();
    private Tile73 tile73 = new Tile73();
    private Tile74 tile74 = new Tile74();
    private Tile75 tile75 = new Tile75();
    private Tile76 tile76 = new Tile76();
    private Tile77 tile77 = new Tile77();
    private Tile78 tile78 = new Tile78();
    private Tile79 tile79 = new Tile79();
    private Tile80 tile80 = new Tile80();
    private Tile81 tile81 = new Tile81();
    private Tile82 tile82 = new Tile82();
    private Tile83 tile83 = new Tile83();
    private Tile84 tile84 = new Tile84();
    private Tile85 tile85 = new Tile85();
    private Tile86 tile86 = new Tile86();
    private Tile87 tile87 = new Tile87();
    private Tile88 tile88 = new Tile88();
    private Tile89 tile89 = new Tile89();
    private Tile90 tile90 = new Tile90();
    private Tile91 tile91 = new Tile91();
    private Tile92 tile92 = new Tile92();
    private Tile93 tile93 = new Tile93();
    private Tile94 tile94 = new Tile94();
    private Tile95 tile95 = new Tile95();
    private Tile96 tile96 = new Tile96();
    private Tile97 tile97 = new Tile97();
    private Tile98 tile98 = new Tile98();
    private Tile99 tile99 = new Tile99();
    private Tile100 tile100 = new Tile100();
    private Tile101 tile101 = new Tile101();
    private Tile102 tile102 = new Tile102();
    private Tile103 tile103 = new Tile103();
    private Tile104 tile104 = new Tile104();
    private Tile105 tile105 = new Tile105();
    private Tile106 tile106 = new Tile106();
    private Tile107 tile107 = new Tile107();
    private Tile108 tile108 = new Tile108();
    private Tile109 tile109 = new Tile109();
    private Tile110 tile110 = new Tile110();
    private Tile111 tile111 = new Tile111();
    private Tile112 tile112 = new Tile112();
    private Tile113 tile113 = new Tile113();
    private Tile114 tile114 = new Tile114();
    private Tile115 tile115 = new Tile115();
    private Tile116 tile116 = new Tile116();
    private Tile117 tile117 = new Tile117();
    private Tile118 tile118 = new Tile118();
    private Tile119 tile119 = new Tile119();
    private Tile120 tile120 = new Tile120();
    /// <summary>
    /// From here on the tile numbers skip and are not in order, but each line keeps the same
    /// pattern. Adding a tile means adding one more field written the same way.
    /// </summary>
    private Tile229 tile229 = new Tile229();
    private Tile230 tile230 = new Tile230();
    private Tile231 tile231 = new Tile231();
    private Tile239 tile239 = new Tile239();
    private Tile240 tile240 = new Tile240();
    private Tile261 tile261 = new Tile261();
    private Tile262 tile262 = new Tile262();
    private Tile272 tile272 = new Tile272();
    private Tile273 tile273 = new Tile273();
    private Tile274 tile274 = new Tile274();
    private Tile287 tile287 = new Tile287();
    private Tile2104 tile2104 = new Tile2104();
    private Tile213 tile213 = new Tile213();
    private Tile214 tile214 = new Tile214();
    private Tile234 tile234 = new Tile234();
    private Tile237 tile237 = new Tile237();
    private Tile238 tile238 = new Tile238();
    private Tile241 tile241 = new Tile241();
    private Tile242 tile242 = new Tile242();
    private Tile243 tile243 = new Tile243();
    private Tile246 tile246 = new Tile246();
    private Tile247 tile247 = new Tile247();
    private Tile248 tile248 = new Tile248();
    private Tile249 tile249 = new Tile249();
    private Tile250 tile250 = new Tile250();
    private Tile251 tile251 = new Tile251();
    private Tile252 tile252 = new Tile252();
    private Tile253 tile253 = new Tile253();
    private Tile254 tile254 = new Tile254();
    private Tile255 tile255 = new Tile255();
    private Tile256 tile256 = new Tile256();
    private Tile257 tile257 = new Tile257();
    private Tile258 tile258 = new Tile258();
    private Tile259 tile259 = new Tile259();
    private Tile260 tile260 = new Tile260();
    private Tile263 tile263 = new Tile263();
    private Tile275 tile275 = new Tile275();
    private Tile266 tile266 = new Tile266();
    private Tile267 tile267 = new Tile267();
    private Tile268 tile268 = new Tile268();
    private Tile269 tile269 = new Tile269();
    private Tile270 tile270 = new Tile270();
    private Tile271 tile271 = new Tile271();
    private Tile276 tile276 = new Tile276();
    private Tile277 tile277 = new Tile277();
    private Tile278 tile278 = new Tile278();
    private Tile279 tile279 = new Tile279();
    private Tile280 tile280 = new Tile280();
    private Tile281 tile281 = new Tile281();
    private Tile282 tile282 = new Tile282();
    private Tile283 tile283 = new Tile283();
    private Tile284 tile284 = new Tile284();
    private Tile285 tile285 = new Tile285();
    private Tile288 tile288 = new Tile288();
    private Tile289 tile289 = new Tile289();
    private Tile290 tile290 = new Tile290();
    private Tile291 tile291 = new Tile291();
    private Tile292 tile292 = new Tile292();
    private Tile293 tile293 = new Tile293();
    private Tile297 tile297 = new Tile297();
    private Tile298 tile298 = new Tile298();
    private Tile2103 tile2103 = new Tile2103();
    private Tile2109 tile2109 = new Tile2109();
    private Tile2111 tile2111 = new Tile2111();
    private Tile2112 tile2112 = new Tile2112();
    private Tile2113 tile2113 = new Tile2113();
    private Tile2114 tile2114 = new Tile2114();
    private Tile2115 tile2115 = new Tile2115();
    private Tile2116 tile2116 = new Tile2116();
    private Tile2117 tile2117 = new Tile2117();
    private Tile2118 tile2118 = new Tile2118();
    private Tile2119 tile2119 = new Tile2119();
    private Tile2120 tile2120 = new Tile2120();
    private Tile313 tile313 = new Tile313();
    private Tile314 tile314 = new Tile314();
    private Tile319 tile319 = new Tile319();
    private Tile320 tile320 = new Tile320();
    private Tile321 tile321 = new Tile321();
    private Tile328 tile328 = new Tile328();
    private Tile329 tile329 = new Tile329();
    private Tile330 tile330 = new Tile330();
    private Tile331 tile331 = new Tile331();
    private Tile339 tile339 = new Tile339();
    private Tile340 tile340 = new Tile340();
    private Tile332 tile332 = new Tile332();
    private Tile333 tile333 = new Tile333();
    private Tile337 tile337 = new Tile337();
    private Tile338 tile338 = new Tile338();
    private Tile341 tile341 = new Tile341();
    private Tile342 tile342 = new Tile342();
    private Tile343 tile343 = new Tile343();
    private Tile346 tile346 = new Tile346();
    private Tile347 tile347 = new Tile347();
    private Tile348 tile348 = new Tile348();
    private Tile349 tile349 = new Tile349();
    private Tile350 tile350 = new Tile350();
    private Tile351 tile351 = new Tile351();
    private Tile352 tile352 = new Tile352();
    private Tile353 tile353 = new Tile353();
    private Tile354 tile354 = new Tile354();
    private Tile355 tile355 = new Tile355();
    private Tile362 tile362 = new Tile362();
    private Tile363 tile363 = new Tile363();
    private Tile366 tile366 = new Tile366();
    private Tile367 tile367 = new Tile367();
    private Tile368 tile368 = new Tile368();
    private Tile369 tile369 = new Tile369();
    private Tile370 tile370 = new Tile370();
    private Tile371 tile371 = new Tile371();
    private Tile372 tile372 = new Tile372();
    private Tile373 tile373 = new Tile373();
    private Tile374 tile374 = new Tile374();
    private Tile375 tile375 = new Tile375();
    private Tile376 tile376 = new Tile376();
    private Tile377 tile377 = new Tile377();
    private Tile378 tile378 = new Tile378();
    private Tile379 tile379 = new Tile379();
    private Tile380 tile380 = new Tile380();
    private Tile381 tile381 = new Tile381();
    private Tile382 tile382 = new Tile382();
    private Tile383 tile383 = new Tile383();
    private Tile384 tile384 = new Tile384();
    private Tile385 tile385 = new Tile385();
    private Tile386 tile386 = new Tile386();
    private Tile387 tile387 = new Tile387();
    private Tile388 tile388 = new Tile388();
    private Tile389 tile389 = new Tile389();
    private Tile390 tile390 = new Tile390();
    private Tile391 tile391 = new Tile391();
    private Tile392 tile392 = new Tile392();
    private Tile393 tile393 = new Tile393();
    private Tile3102 tile3102 = new Tile3102();
    private Tile3103 tile3103 = new Tile3103();
    private Tile3104 tile3104 = new Tile3104();
    private Tile3109 tile3109 = new Tile3109();
    private Tile3110 tile3110 = new Tile3110();
    private Tile3111 tile3111 = new Tile3111();
    private Tile3112 tile3112 = new Tile3112();
    private Tile3113 tile3113 = new Tile3113();
    private Tile3114 tile3114 = new Tile3114();
    private Tile3115 tile3115 = new Tile3115();
    private Tile3116 tile3116 = new Tile3116();
    private Tile3117 tile3117 = new Tile3117();
    private Tile3118 tile3118 = new Tile3118();
    private Tile3119 tile3119 = new Tile3119();
    private Tile3120 tile3120 = new Tile3120();
    private Tile413 tile413 = new Tile413();
    private Tile414 tile414 = new Tile414();
    private Tile432 tile432 = new Tile432();
    private Tile454 tile454 = new Tile454();
    private Tile463 tile463 = new Tile463();
    private Tile466 tile466 = new Tile466();
    private Tile475 tile475 = new Tile475();
    private Tile477 tile477 = new Tile477();
    private Tile480 tile480 = new Tile480();
    private Tile484 tile484 = new Tile484();
    private Tile485 tile485 = new Tile485();
    private Tile486 tile486 = new Tile486();
    private Tile487 tile487 = new Tile487();
    private Tile493 tile493 = new Tile493();
    private Tile4104 tile4104 = new Tile4104();
    private Tile4109 tile4109 = new Tile4109();
    private Tile4120 tile4120 = new Tile4120();
    private Tile434 tile434 = new Tile434();
    private Tile437 tile437 = new Tile437();
    private Tile438 tile438 = new Tile438();
    private Tile441 tile441 = new Tile441();
    private Tile442 tile442 = new Tile442();
    private Tile443 tile443 = new Tile443();
    private Tile446 tile446 = new Tile446();
    private Tile447 tile447 = new Tile447();
    private Tile448 tile448 = new Tile448();
    private Tile449 tile449 = new Tile449();
    private Tile450 tile450 = new Tile450();
    private Tile451 tile451 = new Tile451();
    private Tile452 tile452 = new Tile452();
    private Tile453 tile453 = new Tile453();
    private Tile455 tile455 = new Tile455();
    private Tile456 tile456 = new Tile456();
    private Tile457 tile457 = new Tile457();
    private Tile458 tile458 = new Tile458();
    private Tile459 tile459 = new Tile459();
    private Tile460 tile460 = new Tile460();
    private Tile461 tile461 = new Tile461();
    private Tile462 tile462 = new Tile462();
    private Tile467 tile467 = new Tile467();
    private Tile468 tile468 = new Tile468();
    private Tile469 tile469 = new Tile469();
    private Tile481 tile481 = new Tile481();
    private Tile482 tile482 = new Tile482();
    private Tile483 tile483 = new Tile483();
    private Tile488 tile488 = new Tile488();
    private Tile489 tile489 = new Tile489();
    private Tile490 tile490 = new Tile490();
    private Tile491 tile491 = new Tile491();
    private Tile492 tile492 = new Tile492();
    private Tile4102 tile4102 = new Tile4102();
    private Tile4103 tile4103 = new Tile4103();
    private Tile4110 tile4110 = new Tile4110();
    private Tile4111 tile4111 = new Tile4111();
    private Tile4112 tile4112 = new Tile4112();
    private Tile4113 tile4113 = new Tile4113();
    private Tile4114 tile4114 = new Tile4114();
    private Tile4115 tile4115 = new Tile4115();
    private Tile4116 tile4116 = new Tile4116();
    private Tile4117 tile4117 = new Tile4117();
    private Tile4118 tile4118 = new Tile4118();
    /// <summary>
    /// -1 lies below theLevelNumber's starting value of 1, so these two fields start out holding no
    /// real level or location number.
    /// </summary>
    private int levelNumberAtStart = -1;
    private int locationNumberAtStart = -1;
    /// <summary>
    /// A delay of 0.03 s works out to roughly 33 steps per second.
    /// </summary>
    private float frameDelay = 0.03f;
    private float gravityForce = 190f;
    private float upSlopeSpeedLoss = 35;
    private float downSlopeSpeedGain = 40f;
    /// <summary>
    /// The normal speed band runs from 18 to 53.5. minGrindSpeed, at 44, sits inside that band, 9.5
    /// below the top.
    /// </summary>
    private float minimumSpeed = 18f;
    private float maximumSpeed = 53.5f;
    private float maxKickerBoostForce = 8f;
    private float maxInertiaKickerBoostForce = 8f;
    private float pushBoostIncrease = 25f;
    /// <summary>
    /// backflipSpeed starts equal to singleBackflipSpeed at 600. doubleBackflipSpeed is exactly
    /// twice that, at 1200.
    /// </summary>
    private float backflipSpeed = 600;
    private float singleBackflipSpeed = 600;
    private float doubleBackflipSpeed = 1200f;
    private float popGrindForce = 66f;
    private float popNormalForce = 68f;
    private float popGrindForwardMomentumBoost = 8f;
    private float popGrindForwardMomentumBoostStartThreshold = 26f;
    private float fallingParabolicSlowdown = -0.6f;
    /// <summary>
    /// The friction values rank grind (10) above rolling (8) above air (1). A hard landing (2) is
    /// twice a soft landing (1).
    /// </summary>
    private float frictionGrind = 10f;
    private float frictionRolling = 8f;
    private float frictionAir = 1f;
    private float frictionLandSoft = 1f;
    private float frictionLandHard = 2f;
    /// <summary>
    /// Downward y values are negative here. softLandingThreshold, at -69.9, and slammingYSuck, at
    /// -25, both lie between 0 and this floor of -100.
    /// </summary>
    private float maxFallingSpeed = -100f;
    private float minGrindSpeed = 44f;
    /// <summary>
    /// These SKATE_ values pair by name with the unprefixed fields above but are tuned differently.
    /// Their speed band is 12 to 62 instead of 18 to 53.5, the kicker boosts are 34 and 75 instead
    /// of 8 and 8, and rolling and air friction are lower, at 6 and 0.5.
    /// </summary>
    private float SKATE_upSlopeSpeedLoss = 10;
    private float SKATE_downSlopeSpeedGain = 40f;
    private float SKATE_minimumSpeed = 12f;
    private float SKATE_maximumSpeed = 62f;
    private float SKATE_maxKickerBoostForce = 34;
    private float SKATE_maxInertiaKickerBoostForce = 75;
    private float SKATE_pushBoostIncrease = 19;
    private float SKATE_backflipSpeed = 600;
    private float SKATE_popGrindForce = 66f;
    private float SKATE_popNormalForce = 66f;
    private float SKATE_popGrindForwardMomentumBoost = 8f;
    private float SKATE_fallingParabolicSlowdown = -0.5f;
    private float SKATE_frictionRolling = 6f;
    private float SKATE_frictionAir = 0.5f;
    /// <summary>
    /// forwardBoostApplySpeed, at 55, is above the normal maximumSpeed of 53.5 but below
    /// SKATE_maximumSpeed of 62.
    /// </summary>
    private float forwardBoostApplySpeed = 55f;
    private float popBoostForce = 175f;
    private string frameList = string.Empty;
    private float slammingYSuck = -25f;
    private float softLandingThreshold = -69.9f;
    /// <summary>
    /// The movement modes are numbered 1 to 5 with no 0, so an int left at its default of 0 matches
    /// none of them.
    /// </summary>
    private int MOVE_FALLING = 1;
    private int MOVE_JUMPING = 2;
    private int MOVE_GRINDING = 3;
    private int MOVE_SLAMMING = 4;
    private int MOVE_ROLLING = 5;
    /// <summary>
    /// The menu item IDs run from 1 to 8. INSTANT_REPLAY uses 1991, well outside that run, so it
    /// cannot be mistaken for any other item.
    /// </summary>
    private int INGAME_MENU_ITEM_REPLAY = 1;
    private int INGAME_MENU_ITEM_INSTANT_REPLAY = 1991;
    private int INGAME_MENU_ITEM_NEXT = 2;
    private int INGAME_MENU_ITEM_MAIN_MENU = 3;
    private int INGAME_MENU_ITEM_RESUME = 4;
    private int INGAME_MENU_ITEM_SOUND_ON = 5;
    private int INGAME_MENU_ITEM_SOUND_OFF = 6;
    private int INGAME_MENU_ITEM_CONTINUE = 7;
    private int INGAME_MENU_ITEM_TRY_AGAIN = 8;
    /// <summary>
    /// The ready pause is 1 second and the slam pause is 2 seconds.
    /// </summary>
    private float readyDelay = 1.0f;
    private float slamDelay = 2f;
    /// <summary>
    /// The game states are numbered 2 to 6. A value of 0 or 1 matches no state.
    /// </summary>
    private int GAME_STATE_READY = 2;
    private int GAME_STATE_PLAYING = 3;
    private int GAME_STATE_LEVEL_FINISHED = 4;
    private int GAME_STATE_GAME_OVER = 5;
    private int GAME_STATE_TRICK_TIP = 6;
    private int sampleRate = 5;
    private int pushOffStartFrame = 14;
    private int standingStillFrame = 91;
    /// <summary>
    /// Each of these arrays holds a single frame 0, so it has Length 1 and reading element 0 is in
    /// range from the moment the component is created.
    /// </summary>
    private int[] pushOffFrames = new int[] { 0 };
    private int[] landSoftFrames = new int[] { 0 };
    private int[] landHardFrames = new int[] { 0 };
    private int[] victoryFrames = new int[] { 0 };
    private int[] raceLostFrames = new int[] { 0 };
    private int[] pushSlowFrames = new int[] { 0 };
    private int[] pushMedFrames = new int[] { 0 };
    private int[] pushFastFrames = new int[] { 0 };

    // ****************************** SNOW FRAMES FORMAT *****************************************
    private int[] SNOW_pushOffFrames = new int[] { 0, 1, 2, 3, 4 };
    /// <summary>
    /// All three push loops cover frames 5 to 13. Faster loops repeat fewer frames: slow has 16
    /// entries, medium 15 and fast 9, so the same motion plays over fewer steps.
    /// </summary>
    private int[] SNOW_pushSlowFrames = new int[] { 5, 6, 6, 6, 7, 7, 8, 8, 9, 9, 10, 10, 11, 11, 12, 13 };
    private int[] SNOW_pushMediumFrames = new int[] { 5, 6, 6, 7, 7, 8, 8, 9, 9, 10, 10, 11, 11, 12, 13 };
    private int[] SNOW_pushFastFrames = new int[] { 5, 6, 7, 8, 9, 10, 11, 12, 13 };

    /// <summary>
    /// Both landings begin and end on frame 14. The hard landing reaches frame 16 and holds it for
    /// three entries, while the soft landing only reaches frame 15.
    /// </summary>
    private int[] SNOW_landHardFrames = new int[] { 14, 15, 16, 16, 16, 15, 15, 14 };
    private int[] SNOW_landSoftFrames = new int[] { 14, 15, 15, 15, 14 };
    private int[] SNOW_victoryFrames = new int[] { 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29 };

    /// <summary>
    /// Each of the nine snowboard air lists from here to slobGrab opens with takeoff frames 33 and
    /// 34 and closes with landing frames 39 and 40. A new air trick needs the same opening and
    /// closing frames to join the shared takeoff and landing.
    /// </summary>
    private int[] SNOW_ollieFrames = new int[] { 33, 34, 35, 36, 36, 36, 37, 38, 39, 40 };
    private int[] SNOW_threeSixtyOllieFrames = new int[] { 33, 34, 44, 45, 46, 47, 48, 49, 51, 52, 53, 54, 39, 40 };
    private int[] SNOW_backFlipFrames = new int[] { 33, 34, 63, 64, 65, 65, 65, 65, 64, 63, 39, 40 };
    private int[] SNOW_frontFlipFrames = new int[] { 33, 34, 60, 61, 62, 62, 62, 62, 61, 60, 39, 40 };
    /// <summary>
    /// The spin uses 22 frames in a row, 66 to 87, placed between the shared takeoff and landing
    /// frames, for 26 entries in all.
    /// </summary>
    private int[] SNOW_sevenTwentyFrames = new int[] { 33, 34, 66, 67, 68, 69, 70, 71, 72, 73, 74, 75, 76, 77, 78, 79, 80, 81, 82, 83, 84, 85, 86, 87, 39, 40 };
    private int[] SNOW_tailGrabFrames = new int[] { 33, 34, 88, 89, 89, 89, 89, 90, 39, 40 };
    private int[] SNOW_methodGrabFrames = new int[] { 33, 34, 91, 92, 93, 93, 93, 92, 39, 40 };
    private int[] SNOW_mistyFlipFrames = new int[] { 33, 34, 99, 100, 101, 102, 103, 104, 105, 106, 107, 108, 109, 39, 40 };
    private int[] SNOW_slobGrabFrames = new int[] { 33, 34, 110, 111, 112, 113, 114, 115, 116, 117, 39, 40 };

    /// <summary>
    /// The grind lists have three entries each. All of them except fiftyFifty start on frame 34,
    /// the second takeoff frame.
    /// </summary>
    private int[] SNOW_fiftyFiftyFrames = new int[] { 30, 31, 32 };
    private int[] SNOW_boardSlideFrames = new int[] { 34, 42, 43 };
    private int[] SNOW_lipSlideFrames = new int[] { 34, 94, 95 };
    private int[] SNOW_noseGrindFrames = new int[] { 34, 97, 98 };
    private int[] SNOW_tailGrindFrames = new int[] { 34, 119, 120 };

    // ****************************** SLED FRAMES FORMAT *****************************************
    private int[] SLED_startFrames = new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };
    /// <summary>
    /// Each sled push loop starts on frame 9, climbs through frames 11 to 17 and returns to 9. The
    /// slow loop has 19 entries, medium 16 and fast 9.
    /// </summary>
    private int[] SLED_pushSlowFrames = new int[] { 9, 11, 11, 11, 12, 12, 12, 13, 13, 13, 14, 15, 15, 16, 16, 17, 17, 9, 9 };
    private int[] SLED_pushMediumFrames = new int[] { 9, 11, 11, 12, 12, 13, 13, 14, 14, 15, 15, 16, 16, 17, 9, 9 };
    private int[] SLED_pushFastFrames = new int[] { 9, 11, 12, 13, 14, 15, 16, 17, 9 };

    /// <summary>
    /// Every sled list from here to tailGrind starts on frame 9, the frame the push loops return
    /// to. The air-trick lists also end on 9.
    /// </summary>
    private int[] SLED_finishFrames = new int[] { 9, 99, 100, 101, 102, 103, 104, 105, 106, 107, 108 };
    /// <summary>
    /// The sled ollie is just the resting frame 9 on its own.
    /// </summary>
    private int[] SLED_ollieFrames = new int[] { 9 };
    private int[] SLED_landSoftFrames = new int[] { 9, 110, 111, 110, 9 };
    private int[] SLED_landHardFrames = new int[] { 9, 110, 111, 112, 111, 110, 9 };
    private int[] SLED_gymnastyFrames = new int[] { 9, 33, 34, 35, 36, 37, 37, 37, 36, 35, 34, 33, 9 };
    /// <summary>
    /// The back flip runs frames 22 to 26 and back down. The front flip runs frames 26 to 30 and
    /// back. Frame 26 is the turning point of the first and the start of the second.
    /// </summary>
    private int[] SLED_backFlipFrames = new int[] { 9, 22, 23, 24, 25, 26, 25, 24, 23, 22, 9 };
    private int[] SLED_frontFlipFrames = new int[] { 9, 26, 27, 28, 29, 30, 29, 28, 27, 26, 9 };
    private int[] SLED_indyGrabFrames = new int[] { 9, 38, 39, 40, 41, 42, 42, 42, 41, 40, 39, 38, 9 };
    private int[] SLED_muleKickFrames = new int[] { 9, 44, 45, 46, 47, 48, 49, 49, 49, 48, 47, 46, 45, 44, 9 };
    private int[] SLED_noHandsFrames = new int[] { 9, 50, 51, 52, 53, 54, 54, 54, 53, 52, 51, 50, 9 };
    private int[] SLED_showOffFrames = new int[] { 9, 55, 56, 57, 58, 59, 60, 61, 62, 63, 64, 65, 9 };
    private int[] SLED_bulletAirFrames = new int[] { 9, 66, 67, 68, 69, 70, 71, 71, 71, 70, 69, 68, 67, 66, 9 };

    private int[] SLED_fiftyFiftyFrames = new int[] { 9, 113, 114, 115 };
    private int[] SLED_handstandGrindFrames = new int[] { 9, 77, 78, 79, 80, 81 };
    private int[] SLED_noseGrindFrames = new int[] { 9, 82, 83, 84, 85 };
    private int[] SLED_relaxGrindFrames = new int[] { 9, 88, 89, 90, 91, 92 };
    private int[] SLED_tailGrindFrames = new int[] { 9, 93, 94, 95, 96, 97 };

    // **************************** SKI FRAMES FORMAT ******************************************
    private int[] SKI_startFrames = new int[] { 77, 78, 79, 80, 81, 82, 83, 84, 0 };
    /// <summary>
    /// The ski push loops rise from frame 1 to frame 6, fall back and end on 0. The slow loop has
    /// 26 entries, medium 18 and fast 10.
    /// </summary>
    private int[] SKI_pushSlowFrames = new int[] { 1, 1, 2, 2, 2, 3, 3, 4, 4, 4, 4, 5, 5, 5, 6, 6, 6, 5, 5, 5, 4, 4, 4, 3, 3, 0 };
    private int[] SKI_pushMediumFrames = new int[] { 1, 1, 2, 2, 3, 3, 4, 4, 5, 5, 6, 6, 5, 5, 4, 4, 3, 0 };
    private int[] SKI_pushFastFrames = new int[] { 1, 2, 3, 4, 5, 6, 5, 4, 3, 0 };

    private int[] SKI_finishFrames = new int[] { 88, 89, 90, 91, 92, 93, 94, 95, 96, 97, 98 };
    /// <summary>
    /// The ollie and every grab list (backScratcher, daffy, 360 tail grab, iron cross and tail
    /// grab) share lead-in frames 11 to 14 and end with 15, 16, 17, 0. A grab's own frames sit
    /// between these.
    /// </summary>
    private int[] SKI_ollieFrames = new int[] { 11, 12, 13, 14, 15, 16, 17, 0 };
    private int[] SKI_landSoftFrames = new int[] { 0, 18, 19, 18, 0 };
    /// <summary>
    /// Both landings start and end on frame 0. The hard landing goes one frame deeper, to frame 20.
    /// </summary>
    private int[] SKI_landHardFrames = new int[] { 0, 18, 19, 20, 19, 18, 0 };
    private int[] SKI_backScratcherFrames = new int[] { 11, 12, 13, 14, 22, 23, 24, 25, 25, 25, 24, 23, 15, 16, 17, 0 };
    /// <summary>
    /// The single back flip runs frames 33 to 42 and has no closing 0. The double back flip is that
    /// same run twice followed by 0, giving 21 entries.
    /// </summary>
    private int[] SKI_backFlipFrames = new int[] { 33, 34, 35, 36, 37, 38, 39, 40, 41, 42 };
    private int[] SKI_doublebackFlipFrames = new int[] { 33, 34, 35, 36, 37, 38, 39, 40, 41, 42, 33, 34, 35, 36, 37, 38, 39, 40, 41, 42, 0 };
    private int[] SKI_frontFlipFrames = new int[] { 44, 45, 46, 47, 48, 49, 50, 51, 0 };
    private int[] SKI_daffyFrames = new int[] { 11, 12, 13, 14, 27, 28, 29, 30, 31, 30, 29, 28, 27, 15, 16, 17, 0 };
    private int[] SKI_threesixtytailGrabFrames = new int[] { 11, 12, 13, 14, 55, 56, 57, 58, 59, 60, 61, 62, 63, 64, 73, 71, 15, 16, 17, 0 };
    private int[] SKI_ironCrossFrames = new int[] { 11, 12, 13, 14, 66, 67, 68, 69, 70, 68, 66, 15, 16, 17, 0 };
    private int[] SKI_tailGrabFrames = new int[] { 11, 12, 13, 14, 71, 72, 73, 74, 75, 73, 71, 15, 16, 17, 0 };

    /// <summary>
    /// The ski grind lists use frames 99 to 120, and none of them returns to frame 0.
    /// </summary>
    private int[] SKI_chinkoFrames = new int[] { 99, 100, 101, 102, 103 };
    private int[] SKI_kneeGrindFrames = new int[] { 105, 106, 107, 108, 109 };
    private int[] SKI_oneFooterFrames = new int[] { 110, 111, 112 };
    private int[] SKI_railSlideFrames = new int[] { 113, 114, 115, 116, 117 };
    private int[] SKI_fiftyfiftyGrindFrames = new int[] { 118, 119, 120 };

    /// <summary>
    /// The SNOWSKATE push loops all cover frames 0 to 8, with 20, 16 and 11 entries. pushFrames has
    /// the same contents as pushFastFrames but is a separate array, so changing one does not change
    /// the other.
    /// </summary>
    private int[] SNOWSKATE_pushSlowFrames = new int[] { 0, 1, 1, 1, 2, 2, 2, 3, 3, 3, 4, 4, 5, 5, 6, 6, 6, 7, 7, 8 };
    private int[] SNOWSKATE_pushMediumFrames = new int[] { 0, 1, 1, 2, 2, 3, 3, 4, 4, 5, 5, 6, 6, 7, 7, 8 };
    private int[] SNOWSKATE_pushFastFrames = new int[] { 0, 1, 2, 3, 4, 5, 6, 6, 6, 7, 8 };
    private int[] SNOWSKATE_pushOffFrames = new int[] { 112, 112, 113, 114, 115, 14, 17, 18 };
    private int[] SNOWSKATE_pushFrames = new int[] { 0, 1, 2, 3, 4, 5, 6, 6, 6, 7, 8 };
    /// <summary>
    /// Most snowskate air lists end on frames 16 and 17. The nollie variants, apart from
    /// nollieFlip, open with frames 23 and 24 instead of 11. nollieBenihana is the only one that
    /// ends on frame 73.
    /// </summary>
    private int[] SNOWSKATE_ollieFrames = new int[] { 11, 12, 13, 14, 14, 14, 15, 16, 17 };
    private int[] SNOWSKATE_kickflipFrames = new int[] { 11, 12, 22, 23, 24, 25, 26, 27, 27, 27, 16, 17 };
    private int[] SNOWSKATE_nollieFrames = new int[] { 23, 24, 25, 15, 16, 17 };
    private int[] SNOWSKATE_nollieFlipFrames = new int[] { 33, 34, 35, 36, 37, 38, 39, 40, 41, 16, 17 };
    private int[] SNOWSKATE_threeSixtyKickflipFrames = new int[] { 11, 12, 13, 44, 45, 46, 47, 48, 49, 50, 51, 52, 16, 17 };
    private int[] SNOWSKATE_BenihanaFrames = new int[] { 11, 12, 13, 14, 15, 66, 67, 68, 69, 70, 71, 72, 73, 17 };
    private int[] SNOWSKATE_nollieThreeSixtyFlipFrames = new int[] { 23, 24, 25, 94, 95, 96, 97, 98, 117, 118, 16, 17 };
    private int[] SNOWSKATE_popshuvitFrames = new int[] { 11, 12, 13, 55, 56, 57, 58, 59, 60, 61, 16, 17 };
    private int[] SNOWSKATE_nolliePopshuvitFrames = new int[] { 23, 24, 25, 43, 53, 54, 62, 63, 64, 65, 16, 17 };
    private int[] SNOWSKATE_nollieBenihanaFrames = new int[] { 23, 24, 66, 67, 68, 69, 70, 71, 72, 73 };
    private int[] SNOWSKATE_fiveOFrames = new int[] { 77, 78, 79 };
    /// <summary>
    /// This list holds frame 76 for seven entries, then undoes its takeoff frames in reverse order,
    /// ending with 21 and 11.
    /// </summary>
    private int[] SNOWSKATE_skateBackFlip = new int[] { 11, 21, 76, 76, 76, 76, 76, 76, 76, 119, 119, 120, 21, 11 };
    /// <summary>
    /// darkSlide and boardslide hold the same two frames but are separate arrays.
    /// </summary>
    private int[] SNOWSKATE_darkSlideFrames = new int[] { 19, 20 };
    private int[] SNOWSKATE_boardslideFrames = new int[] { 19, 20 };
    private int[] SNOWSKATE_krookedGrindFrames = new int[] { 80, 81, 82 };
    private int[] SNOWSKATE_fiftyFiftyFrames = new int[] { 91 };
    private int[] SNOWSKATE_landSoftFrames = new int[] { 18 };
    /// <summary>
    /// The soft landing is a single frame, 18. The hard landing uses two other frames, 86 and 87.
    /// </summary>
    private int[] SNOWSKATE_landHardFrames = new int[] { 86, 87 };
    private int[] SNOWSKATE_victoryFrames = new int[] { 11, 12, 13, 99, 100, 101, 102, 103, 104, 105, 106, 107, 108, 109, 110, 111 };

    // BMX frames
    private int[] BMX_pedalSlowFrames = new int[] { 1, 1, 1, 1, 2, 2, 2, 3, 3, 4, 4, 5, 5, 6, 6 };
    /// <summary>
    /// All BMX pedal loops cycle through frames 1 to 6, with 15, 12 and 6 entries. pedalFrames has
    /// the same contents as pedalMediumFrames.
    /// </summary>
    private int[] BMX_pedalMediumFrames = new int[] { 1, 1, 2, 2, 3, 3, 4, 4, 5, 5, 6, 6 };
    private int[] BMX_pedalFastFrames = new int[] { 1, 2, 3, 4, 5, 6 };
    /// <summary>
    /// Push-off holds frame 91 for nine entries, then steps through 92 to 96. raceLostFrames runs
    /// the same frames back from 96 to 91 and then holds 91 for eight entries.
    /// </summary>
    private int[] BMX_pushOffFrames = new int[] { 91, 91, 91, 91, 91, 91, 91, 91, 91, 92, 93, 94, 95, 96 };
    private int[] BMX_pedalFrames = new int[] { 1, 1, 2, 2, 3, 3, 4, 4, 5, 5, 6, 6 };
    /// <summary>
    /// The bunny hop, barSpin, noHands, superman and noHandsFlip lists all open with frames 11, 12
    /// and 13. The bunny hop holds frame 15 for three entries.
    /// </summary>
    private int[] BMX_bunnyHopFrames = new int[] { 11, 12, 13, 14, 15, 15, 15, 16, 17, 18 };
    private int[] BMX_tailwhipFrames = new int[] { 44, 45, 46, 47, 48, 49, 50, 51, 52, 53, 54 };
    private int[] BMX_barSpinFrames = new int[] { 11, 12, 13, 14, 77, 78, 79, 80, 81, 82, 83, 84, 18 };
    private int[] BMX_threeSixtyOllieFrames = new int[] { 55, 56, 57, 58, 59, 59, 60, 60, 61, 62, 63 };
    private int[] BMX_noHandsFrames = new int[] { 11, 12, 13, 14, 112, 113, 114, 115, 116, 116, 117, 118, 119, 120 };
    private int[] BMX_fiftyFiftyFrames = new int[] { 0 };
    private int[] BMX_smithGrindFrames = new int[] { 65, 76, 75 };
    private int[] BMX_feebleGrindFrames = new int[] { 72, 73, 74 };
    private int[] BMX_fiveOGrindFrames = new int[] { 66, 67, 68 };
    private int[] BMX_noseGrindFrames = new int[] { 69, 70, 71 };
    /// <summary>
    /// The back flip holds frame 24 and the front flip holds frame 29, three entries each.
    /// </summary>
    private int[] BMX_backflipFrames = new int[] { 22, 23, 24, 24, 24, 25, 26 };
    private int[] BMX_frontflipFrames = new int[] { 27, 28, 29, 29, 29, 30, 31 };
    private int[] BMX_supermanFrames = new int[] { 11, 12, 13, 33, 34, 35, 36, 36, 35, 34, 33, 13, 12, 11 };
    /// <summary>
    /// This list is noHandsFrames with frame 116 held for six entries instead of two, making 18
    /// entries instead of 14.
    /// </summary>
    private int[] BMX_noHandsFlipFrames = new int[] { 11, 12, 13, 14, 112, 113, 114, 115, 116, 116, 116, 116, 116, 116, 117, 118, 119, 120 };
    /// <summary>
    /// The hard landing reaches frame 20 and holds it for three entries. The soft landing only
    /// reaches frame 19.
    /// </summary>
    private int[] BMX_landHardFrames = new int[] { 18, 19, 20, 20, 20, 19, 19, 18 };
    private int[] BMX_landSoftFrames = new int[] { 18, 19, 19, 18 };
    private int[] BMX_victoryFrames = new int[] { 99, 100, 101, 102, 103, 104, 105, 106, 107, 108, 109, 110, 111 };
    private int[] BMX_raceLostFrames = new int[] { 96, 95, 94, 93, 92, 91, 91, 91, 91, 91, 91, 91, 91 };

    private float collisionBuffer = 0.7f;

    // --------------------------------------- SNOWBOARDING ---------------------------------------

    private int lastRandomTrick = -1;
    /// <summary>
    /// -1 is below any list index, so at startup neither value equals a real trick or grind chosen
    /// earlier.
    /// </summary>
    private int lastRandomGrind = -1;

    /// <summary>
    /// The general actions use IDs 1 to 4, and the sport tricks that follow start at 6.
    /// </summary>
    private int TRICK_PUSH_OFF = 1;
    private int TRICK_PUSH = 2;          // push pressed multiple times - looks better if we pretend to land
    private int TRICK_LAND_SOFT = 3;
    private int TRICK_LAND_HARD = 4;

    /// <summary>
    /// These two IDs are negative, so they can never collide with the positive trick IDs from 1 to
    /// 78.
    /// </summary>
    private int TRICK_VICTORY = -999;
    private int TRICK_RACE_LOST = -998;

    /// <summary>
    /// The snowboard IDs run from 6 to 19: ollie first, then grinds 7 to 11, grabs 12 to 15 and
    /// flips 16 to 19.
    /// </summary>
    private int TRICK_SNOWBOARD_OLLIE = 6;
    private int TRICK_SNOWBOARD_5050_GRIND = 7;
    private int TRICK_SNOWBOARD_TAIL_GRIND = 8;
    private int TRICK_SNOWBOARD_BOARDSLIDE = 9;
    private int TRICK_SNOWBOARD_NOSE_GRIND = 10;
    private int TRICK_SNOWBOARD_BACKLIP = 11;
    private int TRICK_SNOWBOARD_METHOD = 12;
    private int TRICK_SNOWBOARD_SLOB_GRAB = 13;
    private int TRICK_SNOWBOARD_TAIL_GRAB = 14;
    private int TRICK_SNOWBOARD_360_INDY = 15;
    private int TRICK_SNOWBOARD_BACK_FLIP = 16;
    private int TRICK_SNOWBOARD_FRONT_FLIP = 17;
    private int TRICK_SNOWBOARD_MISTY_FLIP = 18;
    private int TRICK_SNOWBOARD_720_FLIP = 19;

    // --------------------------------------- SLEDDING ---------------------------------------
    private int TRICK_SLED_OLLIE = 20;

    /// <summary>
    /// The sled IDs run from 20 to 33: grinds 21 to 25, grabs 26 to 30 and flips 31 to 33. Each
    /// sport's block continues straight on from the one before it.
    /// </summary>
    private int TRICK_SLED_5050_GRIND = 21;
    private int TRICK_SLED_HANDSTAND_GRIND = 22;
    private int TRICK_SLED_NOSE_GRIND = 23;
    private int TRICK_SLED_RELAX_GRIND = 24;
    private int TRICK_SLED_TAIL_GRIND = 25;

    private int TRICK_SLED_INDY_GRAB = 26;
    private int TRICK_SLED_MULE_KICK = 27;
    private int TRICK_SLED_NO_HANDS = 28;
    private int TRICK_SLED_SHOW_OFF = 29;
    private int TRICK_SLED_GYMNASTY = 30;

    private int TRICK_SLED_BACK_FLIP = 31;
    private int TRICK_SLED_FRONT_FLIP = 32;
    private int TRICK_SLED_BULLET_AIR = 33;

    // --------------------------------------- SKIING ---------------------------------------
    private int TRICK_SKI_OLLIE = 34;

    /// <summary>
    /// The ski IDs run from 34 to 47. Grinds take 35 to 38, CHINKO and the grabs take 39 to 43, and
    /// the flips and back scratcher take 44 to 47.
    /// </summary>
    private int TRICK_SKI_5050_GRIND = 35;
    private int TRICK_SKI_KNEE_GRIND = 36;
    private int TRICK_SKI_RAIL_SLIDE = 37;
    private int TRICK_SKI_ONE_FOOT = 38;

    private int TRICK_SKI_CHINKO = 39;
    private int TRICK_SKI_TAIL_GRAB = 40;
    private int TRICK_SKI_IRON_CROSS = 41;
    private int TRICK_SKI_DAFFY = 42;
    private int TRICK_SKI_360_TAIL_GRAB = 43;

    private int TRICK_SKI_BACK_FLIP = 44;
    private int TRICK_SKI_DOUBLE_BACK_FLIP = 45;
    private int TRICK_SKI_FRONT_FLIP = 46;
    private int TRICK_SKI_BACK_SCRATCHER = 47;

    // --------------------------------------- SNOWSKATE ---------------------------------------
    private int TRICK_SNOWSKATE_OLLIE = 48;

    /// <summary>
    /// The snowskate IDs run from 48 to 63: grinds 49 to 53, flip and nollie tricks 54 to 60, and
    /// 61 to 63 for the back flip and the Benihana pair.
    /// </summary>
    private int TRICK_SNOWSKATE_5050_GRIND = 49;
    private int TRICK_SNOWSKATE_KROOKS = 50;
    private int TRICK_SNOWSKATE_BOARDSLIDE = 51;
    private int TRICK_SNOWSKATE_DARKSLIDE = 52;
    private int TRICK_SNOWSKATE_FIVE_O = 53;

    private int TRICK_SNOWSKATE_NOLLIE = 54;
    private int TRICK_SNOWSKATE_KICKFLIP = 55;
    private int TRICK_SNOWSKATE_NOLLIEFLIP = 56;
    private int TRICK_SNOWSKATE_POPSHUV = 57;
    private int TRICK_SNOWSKATE_NOLLIE_POPSHUV = 58;
    private int TRICK_SNOWSKATE_360_KICKFLIP = 59;
    private int TRICK_SNOWSKATE_NOLLIE_360_KICKFLIP = 60;

    private int TRICK_SNOWSKATE_BACKFLIP = 61;
    private int TRICK_SNOWSKATE_BENIHANA = 62;
    private int TRICK_SNOWSKATE_NOLLIEHANA = 63;

    // --------------------------------------- BMX ---------------------------------------
    private int TRICK_BMX_PEDAL = 64;
    /// <summary>
    /// The BMX IDs run from 64 to 78. Air tricks go up to 73 and grinds take 74 to 78.
    /// </summary>
    private int TRICK_BMX_BUNNY_HOP = 65;
    private int TRICK_BMX_BACKFLIP = 66;
    private int TRICK_BMX_FRONTFLIP = 67;
    private int TRICK_BMX_SUPERMAN = 68;
    private int TRICK_BMX_NOHANDS_FLIP = 69;
    private int TRICK_BMX_360_JUMP = 70;
    private int TRICK_BMX_BARSPIN = 71;
    private int TRICK_BMX_TAILWHIP = 72;
    private int TRICK_BMX_NOHANDS = 73;

    private int TRICK_BMX_PEG_GRIND = 74;
    private int TRICK_BMX_ICEPICK = 75;
    private int TRICK_BMX_TOOTHPICK = 76;
    private int TRICK_BMX_FEEBLE = 77;
    private int TRICK_BMX_SMITH = 78;

    /// <summary>
    /// 79 is one more than the highest trick ID, TRICK_BMX_SMITH at 78. Adding a trick ID means
    /// raising this to keep that relation.
    /// </summary>
    private int numberOfTricks = 79;

    private float gameOverDelay = 3f;

    /// <summary>
    /// Each colour is given as RGBA on the 0 to 1 scale, and all of them are fully opaque.
    /// </summary>
    private Color guiTextColor = new Color(0.3f, 0.3f, 0.3f, 1f);
    private Color guiComboLandedColor = new Color(0.1f, 0.1f, 0.2f, 1f);
    private Color guiComboLandedColor_BLINGSON = new Color(0.8f, 0.6f, 0.1f, 1f);
    private Color guiComboFailedColor = new Color(0.9f, 0.2f, 0.2f, 1f);
    private Color guiMenuTextColor = new Color(0.8f, 0.9f, 0.9f, 1f);
    private Color guiMenuColor = new Color(0.9f, 0.8f, 0.4f, 1f);
    private Color guiMenuPressedColor = new Color(0.5f, 0.1f, 0.1f, 1f);

    /// <summary>
    /// Some components here are above 1. The Color constructor keeps them exactly as given, so 1.9
    /// is stored as 1.9.
    /// </summary>
    private Color gameOfSkateRedColor = new Color(1.9f, 0.5f, 0.4f, 1f);
    private Color gameOfSkateBlueColor = new Color(0.4f, 0.8f, 1.9f, 1f);

    // **************** CODE SWITCHES *****************
    private bool useLedgeSoundOnRails = true;

    // **************** TRIGGER DISTANCES  *****************
    private float boulderTriggerDistance = 50f;
    /// <summary>
    /// All three trigger distances are the same, 50 units.
    /// </summary>
    private float cliffHangerTriggerDistance = 50f;
    private float whaleSpoutTriggerDistance = 50f;

    // ******************************* CONTROL VARIABLES *************************************

    private int locationNumberForObjects = 1;
    /// <summary>
    /// The level number starts at 1, above the -1 held in levelNumberAtStart.
    /// </summary>
    private int theLevelNumber = 1;

    // ******************************* GAME VARIABLES *************************************

    private float centerX = -16.75f;
    private float centerY = -10.25f;

    private float mainCameraOffsetY = -5f;
    private float mainCameraOffsetX = 10f;

    /// <summary>
    /// A cap of 0.055 s corresponds to about 18 frames per second.
    /// </summary>
    private float maxDelta = 0.055f;     // make sure movementspeed is realistic when frame rate drops for some reason
    private bool standingStill = true;
    /// <summary>
    /// This recording delay of 0.01 s is a third of frameDelay's 0.03 s.
    /// </summary>
    private float frameRecordDelay = 0.01f;
    private bool firstFramePlayback = true;

    private float finishDelay = 2f;

    private float trickTipDelay = 1.4f;

    // ************************** RESOLUTION INDEPENDENT GUI COORDS *******************************

    private float[] guiTokenCoords = new float[] { 2, 2, 68, 68 };
    /// <summary>
    /// Each GUI array holds two corner points, and in every entry the second pair is larger than
    /// the first. All values lie between 1 and 509.
    /// </summary>
    private float[] guiSkullCoords = new float[] { 71, 2, 128, 68 };
    /// <summary>
    /// The up and down push sprites sit side by side on the same rows, 74 to 158. Up spans x from 1
    /// to 146 and down spans 147 to 292, so each is 145 wide. The trick pair below uses the same
    /// columns on rows 164 to 248.
    /// </summary>
    private float[] guiButtonPushUpCoords = new float[] { 1, 74, 146, 158 };
    private float[] guiButtonPushDownCoords = new float[] { 147, 74, 292, 158 };

    private float[] guiButtonTrickUpCoords = new float[] { 1, 164, 146, 248 };
    private float[] guiButtonTrickDownCoords = new float[] { 147, 164, 292, 248 };

    private float[] guiJoystickKnobCoords = new float[] { 418, 2, 509, 80 };
    private float[] guiJoystickRingCoords = new float[] { 319, 90, 491, 237 };

    /// <summary>
    /// This full star area is 255 by 255, from (5, 253) to (260, 508). The nine star rectangles
    /// further down divide it into a 3 by 3 grid.
    /// </summary>
    private float[] guiScoreStarCoords = new float[] { 5, 253, 260, 508 };

    /// <summary>
    /// The light and dark pause sprites are both 95 by 95 and share rows 273 to 368.
    /// </summary>
    private float[] guiPauseCoordsLight = new float[] { 402, 273, 497, 368 };
    private float[] guiPauseCoordsDark = new float[] { 305, 273, 400, 368 };

    private float[] guiBailedCoords = new float[] { 273, 402, 506, 507 };

    private float[] guiRaceHourglass = new float[] { 133, 1, 175, 67 };

    /// <summary>
    /// The grid cells are 85 wide: the columns break at 5, 90, 175 and 260 and the rows at 253,
    /// 338, 423 and 508. Numbering runs left to right, then top to bottom.
    /// </summary>
    private float[] guiScoreStarCoords1 = new float[] { 5, 253, 90, 338 };
    private float[] guiScoreStarCoords2 = new float[] { 90, 253, 175, 338 };
    private float[] guiScoreStarCoords3 = new float[] { 175, 253, 260, 338 };
    private float[] guiScoreStarCoords4 = new float[] { 5, 338, 90, 423 };
    private float[] guiScoreStarCoords5 = new float[] { 90, 338, 175, 423 };
    private float[] guiScoreStarCoords6 = new float[] { 175, 338, 260, 423 };
    private float[] guiScoreStarCoords7 = new float[] { 5, 423, 90, 508 };
    private float[] guiScoreStarCoords8 = new float[] { 90, 423, 175, 508 };
    private float[] guiScoreStarCoords9 = new float[] { 175, 423, 260, 508 };
    private int backToMenuPanel = 1;   // record the panel to activate when coming back from GM6 extra screen
    /// <summary>
    /// This starts at one rotation, which goes with backflipSpeed starting at the single back flip
    /// value.
    /// </summary>
    private int numberOfBackflipRotations = 1;
    private bool achievedLives = true;
    /// <summary>
    /// The final timer's scale is 100 times finer than timerAccuracy's 10.
    /// </summary>
    private float finalTimerAccuracy = 1000f;
    /// <summary>
    /// 024 is the decimal number 24, because C# has no octal literals. The layer runs from x = 24
    /// down to -28, a span of 52, and from y = -8.5 up to 26, a span of 34.5.
    /// </summary>
    private float midLayerStartX = 024;
    private float midLayerEndX = -28;
    private float midLayerStartY = -8.5f;
    private float midLayerEndY = 26f;
    private float menuPressedDelay = 0.25f;
    /// <summary>
    /// revealDelay, at 1.0, is five times the per-token revealTimer of 0.2.
    /// </summary>
    private float revealTimer = 0.2f;       // 'n' seconds between reveal of 1 token on GM5 (NOT that long now)
    private float revealDelay = 1.0f;
    private int flagCount = 3;
   
    /// <summary>
    /// The menu IDs are numbered 1 to 8 with no 0, so an int left at its default of 0 matches no
    /// menu.
    /// </summary>
    private int MENU_LEVEL_COMPLETE = 1;
    private int MENU_GAME_OVER = 2;
    private int MENU_PAUSE = 3;
    private int MENU_RACE_WON = 4;
    private int MENU_RACE_LOST = 5;
    private int MENU_INGAME = 6;
    private int MENU_ENDGAME_WIN = 7;
    private int MENU_ENDGAME_LOSE = 8;

    /// <summary>
    /// All four components are 1, so this is opaque white.
    /// </summary>
    private Color resetButtonColor = new Color(1f, 1f, 1f, 1f);

    /// <summary>
    /// Both lists start empty, with no initial capacity given.
    /// </summary>
    private ArrayList hiddenTokens = new ArrayList();
    private ArrayList hiddenTokenMapCoords = new ArrayList();

    private float trickTimeBuffer = 0.1f;
    /// <summary>
    /// -9999 puts both times far back, so the gap from either one to the current time starts out
    /// much larger than trickTimeBuffer's 0.1 s.
    /// </summary>
    private float lastFallTime = -9999;
    private float lastJumpTime = -9999;
    private bool trickBufferAllowed = true;

    /// <summary>
    /// The bird moves left and down. The boulder velocity points straight down along y, with no x
    /// or z part.
    /// </summary>
    private Vector3 birdVelocity = new Vector3(-18, -15, 0);
    private Vector3 boulderSlowVelocity = new Vector3(0, -35, 0);

    /// <summary>
    /// The wheels share a y offset of 1.39. The left wheel sits at x = -6.1 and the right wheel at
    /// x = 5.3.
    /// </summary>
    private float carWheelYOffset = 1.39f;
    private float carWheelLHSXoffset = -6.1f;
    private float carWheelRHSXoffset = 5.3f;

    private int debugCurrFrame = -1;

    // ******************************* JOYSTICK / BUTTON / MOUSE *************************************

    private int JOY_NORTH = 1;
    /// <summary>
    /// The directions are numbered clockwise from north, 1 to 8, so each step of 1 turns 45 degrees
    /// and 0 matches no direction.
    /// </summary>
    private int JOY_NORTH_EAST = 2;
    private int JOY_EAST = 3;
    private int JOY_SOUTH_EAST = 4;
    private int JOY_SOUTH = 5;
    private int JOY_SOUTH_WEST = 6;
    private int JOY_WEST = 7;
    private int JOY_NORTH_WEST = 8;

    private float joystickMoveDist = 2.5f;       // distance the joystick ball moves away from centre during the joystick animation. 
    /// <summary>
    /// The horizontal offset of 0.5 is a fifth of the 2.5 move distance.
    /// </summary>
    private float joystickMoveDistHorizOffset = 0.5f;
    private float joystickDelay = 0.5f;

    /// <summary>
    /// Taken as a share of 45 degrees, 0.6 gives 27 degrees in the upper half and
    /// lowerHalfDiagonalRatio's 0.8 gives 36 degrees in the lower half.
    /// </summary>
    private float diagonalRatio = 0.6f;          // proportion of 45 degree for tilt to count as diagonal
    private float lowerHalfDiagonalRatio = 0.8f;   // proportion of 45 degree for tilt to count as diagonal in lower half (improves tricks on touch screens).

    private int currentTouchID = -1;               // stores id of activate touch
    private Vector2 startSwipePos = new Vector2(0, 0);    // stores the starting point of a swipe off the button
    private float minSwipeDistance = 10f;         // minimum swipe distance before a swipe is read - helps distinguish between pushing button and swiping off it
    /// <summary>
    /// The float literal 1.0f widens to exactly 1.0 when stored in this double.
    /// </summary>
    private double swipeTimeout = 1.0f;          // Swipe must hapen in this space of time to count as a swipe
    private float buttonDownDelay = 0.1f;        // how long the trick or push up graphic shows for when button pressed without swipe

    /// <summary>
    /// All three touch IDs start at -1, the same starting value as currentTouchID.
    /// </summary>
    private int pushButtonTouchID = -1;
    private int trickButtonTouchID = -1;
    private int swipeButtonTouchID = -1;

    // ************** VARIABLES FOR FREE SKATE MODE **************
    private float autoModeTrickScore = 100;       // display this score in 'ya combo' when in auto mode


    private float trickRowOffsetAmount = 3.07f;

    // user can always see the enerba and race timer at top of the screen.  All other panels are below this, therefore we must start lower down when activating
    // some menu panels like the ingame and the tricktip.
    private float textRowsVisible = 2f;
    /// <summary>
    /// These counts, 7 below and 3 ahead, set the ranges that the tile arrays further down are
    /// sized for.
    /// </summary>
    private int tilesBelowToCheck = 7;
    private int tilesAheadToCheck = 3;



    // ************** VARIABLES THAT USED TO BE CONSTANTS BUT NEED TO CHANGE FOR FREE HUB ***********
    private float timerAccuracy = 10f;                // displays the timer at 1/10th of a second accuracy  (change to 1000 to display at millisecond level)
    /// <summary>
    /// The rotation speeds rank slow (5) below normal (8), grind (23) and fast (27).
    /// </summary>
    private float slowRotationSlerpSpeed = 5;
    private float rotationSlerpSpeed = 8;
    private float fastRotationSlerpSpeed = 27;
    private float grindRotationSlerpSpeed = 23;

    // ************* OPTIMISATION VARIABLES **************

    private int POINT_REAR = 1;

    /// <summary>
    /// -1 is below any tile index, so the first tile compared against it always counts as a change
    /// of tile.
    /// </summary>
    private int prevCurrentTileID = -1;

    /// <summary>
    /// Both arrays are created with every element null. They hold only the slots for tiles, not
    /// tiles themselves, so each entry must be filled before it is read.
    /// </summary>
    private Tile[] rangeTiles = new Tile[24];    // +-7/+3 tile range in all directions so physics can be performed on all nearby tiles.
    private Tile[] closeRangeTiles = new Tile[11];    // +-6/+3 tile range in all directions so physics can be performed on all nearby tiles.
    private float frameFraction = 0.08984375f;
    private int framesAcross = 11;

    /// <summary>
    /// The slope scale factor is negative, so it flips the sign of whatever slope value it
    /// multiplies.
    /// </summary>
    private float boostSlopeScaleFactor = -0.7f;
    /// <summary>
    /// This jump buffer of 0.15 s is 0.05 s longer than trickTimeBuffer.
    /// </summary>
    private float inertiaTrickJumpBuffer = 0.15f;

    private float popBoostMinXForce = 45;         // boost is always at least this force if we do a pop

    private float carHornDelay = 5;

    /// <summary>
    /// Collision lock starts switched on. The jump start position begins at the origin.
    /// </summary>
    private bool collisionLock = true;
    private Vector3 jumpStartPos = new Vector3(0, 0, 0);
    /// <summary>
    /// The waking delay of 1.5 s sits between readyDelay's 1 s and slamDelay's 2 s.
    /// </summary>
    private float wakingGameDelay = 1.5f;
}
