/*
 * Prepares one ride when the rider's controller starts: it reads and rewrites the shared
 * GlobalSettings state, settles the vehicle, and fills every per-ride table that later frame code
 * reads. The steps run in a fixed order: ad and music clean-up, lives baseline, camera size by
 * screen shape, return panel, score and lives reset, text and colour set-up, a reload of saved
 * user data, the lite vehicle override, trick tables, control visibility, spawn or checkpoint
 * position, trick descriptions and frame lists, the tile lookup, grind depths and frame sheet, and
 * a final save. Several steps read what an earlier one wrote, so reordering them changes how the
 * ride starts.
 */
using System;
using UnityEngine;

public partial class SkaterControl : MonoBehaviour
{
    /// <summary>
    /// Unity calls Start once for this component, before its first Update.
    /// </summary>
    private void Start()
    {
        // Any banner is removed as the level begins.
        AdMobAndroid.destroyBanner();
        // The interstitial is cached only for users with no earlier purchase, and only when none
        // is already cached. This stops the same cache request from repeating on every level
        // start.
        if (!GlobalSettings.HasPurchasedPreviously() && !GlobalSettings.HasPurchasedPreviously() && !ChartboostAndroid.hasCachedInterstitial("HomeScreen"))
        {
            ChartboostAndroid.cacheInterstitial("HomeScreen");
        }
        if (!kamcordEnabled)
        {
            // The instant replay button is hidden whenever kamcordEnabled is false.
            HideGUIPart(popupButtonInstantReplay);
        }
        // BLINGSON starts each ride with 10 lives, and every other vehicle starts with 5. This is
        // read from the vehicle type as it stands on entry.
        if (GlobalSettings.currentVehicleType == GlobalSettings.VehicleType.BLINGSON)
        {
            // initNumberOfLives is a shared static, so the value chosen here is also what the
            // lives reset below and ResetLevelSelectGame use.
            GlobalSettings.initNumberOfLives = 10;
        }
        else
        {
            GlobalSettings.initNumberOfLives = 5;
        }
        // Screen shape is read once per ride. For example, a 2048 by 1536 screen sets both isIpad
        // and isRetina, while 960 by 640 sets only isRetina.
        isIpad = GlobalSettings.IsIpadAspect();
        isRetina = GlobalSettings.IsRetinaAspect();
        // Object.Destroy is deferred to the end of the current frame, so the menu music object
        // still exists for the rest of this Start.
        if (GlobalSettings.soundMenuMusic != null)
        {
            // The static reference is not cleared, but once the object is destroyed Unity's
            // equality check reports it as null, so a later ride skips this step.
            UnityEngine.Object.Destroy(GlobalSettings.soundMenuMusic);
        }
        // Orthographic size is half the visible height in world units. An iPad aspect shows 64
        // units vertically, and other screens show 46. The mid-layer start and end values set a
        // range per screen shape.
        if (isIpad)
        {
            // 32 gives 64 visible units of height, and since width follows the aspect, a 4:3
            // screen shows about 85 units across.
            mainCameraActualCamera.orthographicSize = 32f;
            ingameMenuOrthoSize = 28f;
            // This mid-layer range spans 4 units in x and 18.5 in y, against 39 and 31 in the
            // other branch.
            midLayerStartX = 2f;
            midLayerEndX = -2f;
            midLayerStartY = -8.5f;
            midLayerEndY = 10f;
        }
        else
        {
            // 23 gives 46 visible units of height: about 82 across on 16:9 and 69 on 3:2.
            mainCameraActualCamera.orthographicSize = 23f;
            ingameMenuOrthoSize = 28f;
            midLayerStartX = 24f;
            midLayerEndX = -15f;
            midLayerStartY = -11f;
            midLayerEndY = 20f;
        }
        CreateGeneratedSprites();
        // This picks the menu panel to return to after the ride: panel 5 for a lite snowboard
        // without the free full version, otherwise the current location number. It is saved at
        // once.
        if (GlobalSettings.currentVehicleType == GlobalSettings.VehicleType.SNOWBOARD && GlobalSettings.liteMode && !GlobalSettings.freeFullVersion)
        {
            backToMenuPanel = 5;
            GlobalSettings.SaveMenuCurrentPanel(backToMenuPanel);
        }
        else
        {
            // Playing location 3, for example, stores panel 3.
            backToMenuPanel = GlobalSettings.levelSelectCurrentLocationNumber;
            GlobalSettings.SaveMenuCurrentPanel(backToMenuPanel);
        }
        RegisterFlurryEvents();
        // trickScores has to exist before the vehicle branch below writes into it. Every TRICK_
        // constant used as an index must be below numberOfTricks, or the assignment throws
        // IndexOutOfRangeException. Tricks the branch does not list keep a score of 0.
        trickScores = new int[numberOfTricks];
        // The level score and lives are reset and saved at the start of every ride, before any
        // checkpoint resume is considered.
        GlobalSettings.levelSelectCurrentScore = 0f;
        // Only the score key is written and flushed here.
        GlobalSettings.SaveLevelSelectScore();
        GlobalSettings.levelSelectNumberOfLives = GlobalSettings.initNumberOfLives;
        // Both values written here are what LoadLevelSelectUserData reads back further down, so
        // the ride starts with a score of 0 and the baseline lives.
        GlobalSettings.SaveLevelSelectUserLives();
        // The three popup buttons sit in a row 14 units apart, starting from the main-menu button.
        // For example, if the main-menu button is at x = -10, the others land at x = 4 and x = 18,
        // with the same y and z.
        float popupButtonSpacing = 14f;
        // localPosition keeps the spacing in the parent's own units, whatever camera size was set
        // above.
        popupButton1Pos = popupButtonMainMenu.localPosition;
        popupButton2Pos = new Vector3(popupButton1Pos.x + popupButtonSpacing, popupButton1Pos.y, popupButton1Pos.z);
        popupButton3Pos = new Vector3(popupButton1Pos.x + popupButtonSpacing * 2f, popupButton1Pos.y, popupButton1Pos.z);
        if (GlobalSettings.levelSelectNumberOfLives < GlobalSettings.initNumberOfLives)
        {
            GlobalSettings.levelSelectNumberOfLives = GlobalSettings.initNumberOfLives;
        }
        // These four calls set a default only; the control-mode block further down decides the
        // final visibility of every button.
        ShowGUIPart(GUI_buttonPushUpTransform);
        HideGUIPart(GUI_buttonPushDownTransform);
        ShowGUIPart(GUI_buttonTrickUpTransform);
        HideGUIPart(GUI_buttonTrickDownTransform);
        // The tip background is parked far off-screen rather than disabled, so it only appears
        // again when moved back.
        trickTipBackground.position = new Vector3(-999999f, 0f, 0f);
        GlobalSettings.inGame = true;
        // The sounds and physics tuning are copied from the SKATE_ values for every vehicle type.
        soundOllieHit = sound_SKATER_OllieHit;
        soundLand = sound_SKATER_Land;
        soundRolling = sound_SKATER_Rolling;
        upSlopeSpeedLoss = SKATE_upSlopeSpeedLoss;
        downSlopeSpeedGain = SKATE_downSlopeSpeedGain;
        minimumSpeed = SKATE_minimumSpeed;
        maximumSpeed = SKATE_maximumSpeed;
        maxKickerBoostForce = SKATE_maxKickerBoostForce;
        maxInertiaKickerBoostForce = SKATE_maxInertiaKickerBoostForce;
        pushBoostIncrease = SKATE_pushBoostIncrease;
        backflipSpeed = SKATE_backflipSpeed;
        popGrindForce = SKATE_popGrindForce;
        popNormalForce = SKATE_popNormalForce;
        popGrindForwardMomentumBoost = SKATE_popGrindForwardMomentumBoost;
        fallingParabolicSlowdown = SKATE_fallingParabolicSlowdown;
        frictionGrind = SKATE_frictionGrind;
        frictionRolling = SKATE_frictionRolling;
        frictionAir = SKATE_frictionAir;
        frictionLandSoft = SKATE_frictionLandSoft;
        frictionLandHard = SKATE_frictionLandHard;
        // The start positions must be read before the next line moves the menu off-screen. If the
        // order were swapped, the stored position would be the parked one at x = -99999.
        endgameMenuParentStartPosition = endgameMenuParent.localPosition;
        // The in-game GUI's start position is captured alongside the menu's, though only the
        // end-game menu is moved here.
        inGameGuiParentStartPosition = inGameGuiParent.localPosition;
        // The end-game menu is parked off-screen by x only. Its start position, saved above, is
        // what brings it back.
        endgameMenuParent.localPosition = new Vector3(-99999f, endgameMenuParent.localPosition.y, endgameMenuParent.localPosition.z);
        // GetComponent by string returns null when the object has no TextMesh. The cast still
        // succeeds, and the first member access on the result throws NullReferenceException.
        levelInfoText = (TextMesh)GUI_levelInfo.GetComponent("TextMesh");
        levelInfoShadowText = (TextMesh)GUI_levelInfoShadow.GetComponent("TextMesh");
        levelInfoSmallerText = (TextMesh)GUI_levelInfoSmaller.GetComponent("TextMesh");
        levelInfoSmallerShadowText = (TextMesh)GUI_levelInfoSmallerShadow.GetComponent("TextMesh");
        tricksTextMesh = (TextMesh)GUI_tricks3DText.GetComponent("TextMesh");
        tokensTextMesh = (TextMesh)GUI_tokens3DText.GetComponent("TextMesh");
        scoreTextMesh = (TextMesh)GUI_score3DText.GetComponent("TextMesh");
        livesTextMesh = (TextMesh)GUI_lives3DText.GetComponent("TextMesh");
        popupTextScoreMesh = (TextMesh)popupTextScore.GetComponent("TextMesh");
        popupTextHighScoreMesh = (TextMesh)popupTextHighScore.GetComponent("TextMesh");
        popupTextScoreShadowMesh = (TextMesh)popupTextScoreShadow.GetComponent("TextMesh");
        popupTextHighScoreShadowMesh = (TextMesh)popupTextHighScoreShadow.GetComponent("TextMesh");
        popupTitleMesh = (TextMesh)popupTitle.GetComponent("TextMesh");
        popupTitleShadowMesh = (TextMesh)popupTitleShadow.GetComponent("TextMesh");
        // Reading Renderer.material gives this object its own material instance. Colouring it does
        // not change other objects that share the source material.
        popupTitleMesh.GetComponent<Renderer>().material.color = new Color(1f, 0.5f, 0f);
        // Titles and level info get orange text over a dark-brown shadow; the two score shadows
        // below get near-black.
        popupTitleShadowMesh.GetComponent<Renderer>().material.color = new Color(0.4f, 0.2f, 0f);
        levelInfoText.GetComponent<Renderer>().material.color = new Color(1f, 0.5f, 0f);
        levelInfoShadowText.GetComponent<Renderer>().material.color = new Color(0.4f, 0.2f, 0f);
        levelInfoSmallerText.GetComponent<Renderer>().material.color = new Color(1f, 0.5f, 0f);
        levelInfoSmallerShadowText.GetComponent<Renderer>().material.color = new Color(0.4f, 0.2f, 0f);
        popupTextScoreShadowMesh.GetComponent<Renderer>().material.color = new Color(0.1f, 0.1f, 0.1f);
        popupTextHighScoreShadowMesh.GetComponent<Renderer>().material.color = new Color(0.1f, 0.1f, 0.1f);
        tricksTextMesh.text = string.Empty;
        // The tokens text is written twice more below, so its content at the end of Start comes
        // from the last assignment, which covers rides outside level-select mode too.
        RefreshTokenDisplay();
        // Transform.Find matches direct children by name and returns null if none matches. The
        // child names must stay in line with the skater hierarchy.
        rearCollisionPoint = theSkater.Find("LeftPoint");
        headCollisionPoint = theSkater.Find("HeadPoint");
        collisionPoint = theSkater.Find("MidPoint");
        // The last-play results are cleared so an earlier ride's score and achievement flags do
        // not carry into this one.
        GlobalSettings.lastLevelOnlyScore = 0;
        GlobalSettings.lastPlayGotScoreAchievement = false;
        GlobalSettings.lastPlayGotLivesAchievement = false;
        GlobalSettings.lastPlayGotTokensAchievement = false;
        HideIngameMenu();
        // This reload overwrites fields from storage. The score and lives saved above come back
        // unchanged, the vehicle type comes back as stored, and a checkpoint saved by an earlier
        // ride returns for the resume test below.
        GlobalSettings.LoadLevelSelectUserData();
        // The grind and tip flags come from storage, so their state carries across launches.
        GlobalSettings.LoadCustomGrind();
        GlobalSettings.LoadMultiTrickTip();
        GlobalSettings.LoadPushTrickTip();
        // In lite mode without the free full version, the vehicle is forced by location. At
        // location 4, level 1 uses BMX and every other level uses DISH. All other locations use
        // SNOWBOARD.
        if (GlobalSettings.liteMode && !GlobalSettings.freeFullVersion)
        {
            // For example, location 4 level 1 rides BMX, location 4 level 3 rides DISH, and
            // location 2 rides SNOWBOARD, whatever vehicle was chosen before.
            if (GlobalSettings.levelSelectCurrentLocationNumber == 4)
            {
                if (GlobalSettings.levelSelectCurrentLevelNumber == 1)
                {
                    GlobalSettings.currentVehicleType = GlobalSettings.VehicleType.BMX;
                }
                else
                {
                    GlobalSettings.currentVehicleType = GlobalSettings.VehicleType.DISH;
                }
            }
            else
            {
                GlobalSettings.currentVehicleType = GlobalSettings.VehicleType.SNOWBOARD;
            }
        }
        // The trick set is chosen after the lite-mode override above, so it follows the forced
        // vehicle. BLINGSON shares the snowboard trick set, scores and defaults.
        if (GlobalSettings.currentVehicleType == GlobalSettings.VehicleType.SNOWBOARD || GlobalSettings.currentVehicleType == GlobalSettings.VehicleType.BLINGSON)
        {
            // The default jump and grind tricks get no trickScores entry in this branch, so their
            // scores stay 0.
            defaultJumpTrick = TRICK_SNOWBOARD_OLLIE;
            defaultGrindTrick = TRICK_SNOWBOARD_5050_GRIND;
            // Both directional tables have 9 slots indexed by the JOY_ constants. The grind table
            // only fills the four diagonals, so its other slots keep the C# default of 0, as do
            // any unassigned jump slots.
            directionalJumpAndFlatTricks = new int[9];
            directionalGrindTricks = new int[9];
            // Each random pool mirrors part of the directional tables: the flat pool holds the
            // north, north-east, east and south-east tricks, the jump pool the other four, and the
            // grind pool the four diagonal grinds.
            randomFlatTricks = new int[4];
            randomJumpTricks = new int[4];
            randomGrindTricks = new int[4];
            directionalJumpAndFlatTricks[JOY_NORTH] = TRICK_SNOWBOARD_360_INDY;
            directionalJumpAndFlatTricks[JOY_NORTH_EAST] = TRICK_SNOWBOARD_TAIL_GRAB;
            directionalJumpAndFlatTricks[JOY_EAST] = TRICK_SNOWBOARD_SLOB_GRAB;
            directionalJumpAndFlatTricks[JOY_SOUTH_EAST] = TRICK_SNOWBOARD_METHOD;
            directionalJumpAndFlatTricks[JOY_SOUTH] = TRICK_SNOWBOARD_BACK_FLIP;
            directionalJumpAndFlatTricks[JOY_SOUTH_WEST] = TRICK_SNOWBOARD_FRONT_FLIP;
            directionalJumpAndFlatTricks[JOY_WEST] = TRICK_SNOWBOARD_MISTY_FLIP;
            directionalJumpAndFlatTricks[JOY_NORTH_WEST] = TRICK_SNOWBOARD_720_FLIP;
            directionalGrindTricks[JOY_NORTH_EAST] = TRICK_SNOWBOARD_NOSE_GRIND;
            directionalGrindTricks[JOY_SOUTH_EAST] = TRICK_SNOWBOARD_TAIL_GRIND;
            directionalGrindTricks[JOY_SOUTH_WEST] = TRICK_SNOWBOARD_BACKLIP;
            directionalGrindTricks[JOY_NORTH_WEST] = TRICK_SNOWBOARD_BOARDSLIDE;
            randomFlatTricks[0] = TRICK_SNOWBOARD_360_INDY;
            randomFlatTricks[1] = TRICK_SNOWBOARD_TAIL_GRAB;
            randomFlatTricks[2] = TRICK_SNOWBOARD_SLOB_GRAB;
            randomFlatTricks[3] = TRICK_SNOWBOARD_METHOD;
            randomJumpTricks[0] = TRICK_SNOWBOARD_BACK_FLIP;
            randomJumpTricks[1] = TRICK_SNOWBOARD_FRONT_FLIP;
            randomJumpTricks[2] = TRICK_SNOWBOARD_MISTY_FLIP;
            randomJumpTricks[3] = TRICK_SNOWBOARD_720_FLIP;
            randomGrindTricks[0] = TRICK_SNOWBOARD_NOSE_GRIND;
            randomGrindTricks[1] = TRICK_SNOWBOARD_TAIL_GRIND;
            randomGrindTricks[2] = TRICK_SNOWBOARD_BACKLIP;
            randomGrindTricks[3] = TRICK_SNOWBOARD_BOARDSLIDE;
            // All twelve tricks in the set score the same 100 points.
            trickScores[TRICK_SNOWBOARD_360_INDY] = 100;
            trickScores[TRICK_SNOWBOARD_TAIL_GRAB] = 100;
            trickScores[TRICK_SNOWBOARD_SLOB_GRAB] = 100;
            trickScores[TRICK_SNOWBOARD_METHOD] = 100;
            trickScores[TRICK_SNOWBOARD_BACK_FLIP] = 100;
            trickScores[TRICK_SNOWBOARD_FRONT_FLIP] = 100;
            trickScores[TRICK_SNOWBOARD_MISTY_FLIP] = 100;
            trickScores[TRICK_SNOWBOARD_720_FLIP] = 100;
            trickScores[TRICK_SNOWBOARD_NOSE_GRIND] = 100;
            trickScores[TRICK_SNOWBOARD_TAIL_GRIND] = 100;
            trickScores[TRICK_SNOWBOARD_BACKLIP] = 100;
            trickScores[TRICK_SNOWBOARD_BOARDSLIDE] = 100;
        }
        else if (GlobalSettings.currentVehicleType == GlobalSettings.VehicleType.DISH)
        {
            // Like every branch, this one allocates fresh tables, so nothing from an earlier ride
            // survives in them.
            defaultJumpTrick = TRICK_SLED_OLLIE;
            defaultGrindTrick = TRICK_SLED_5050_GRIND;
            directionalJumpAndFlatTricks = new int[9];
            directionalGrindTricks = new int[9];
            randomFlatTricks = new int[4];
            randomJumpTricks = new int[4];
            randomGrindTricks = new int[4];
            // The same slot layout as the snowboard, and the random pools below repeat these slots
            // in the same halves.
            directionalJumpAndFlatTricks[JOY_NORTH] = TRICK_SLED_INDY_GRAB;
            directionalJumpAndFlatTricks[JOY_NORTH_EAST] = TRICK_SLED_MULE_KICK;
            directionalJumpAndFlatTricks[JOY_EAST] = TRICK_SLED_NO_HANDS;
            directionalJumpAndFlatTricks[JOY_SOUTH_EAST] = TRICK_SLED_SHOW_OFF;
            directionalJumpAndFlatTricks[JOY_SOUTH] = TRICK_SLED_GYMNASTY;
            directionalJumpAndFlatTricks[JOY_SOUTH_WEST] = TRICK_SLED_BACK_FLIP;
            directionalJumpAndFlatTricks[JOY_WEST] = TRICK_SLED_FRONT_FLIP;
            directionalJumpAndFlatTricks[JOY_NORTH_WEST] = TRICK_SLED_BULLET_AIR;
            directionalGrindTricks[JOY_NORTH_EAST] = TRICK_SLED_HANDSTAND_GRIND;
            directionalGrindTricks[JOY_SOUTH_EAST] = TRICK_SLED_NOSE_GRIND;
            directionalGrindTricks[JOY_SOUTH_WEST] = TRICK_SLED_RELAX_GRIND;
            directionalGrindTricks[JOY_NORTH_WEST] = TRICK_SLED_TAIL_GRIND;
            randomFlatTricks[0] = TRICK_SLED_INDY_GRAB;
            randomFlatTricks[1] = TRICK_SLED_MULE_KICK;
            randomFlatTricks[2] = TRICK_SLED_NO_HANDS;
            randomFlatTricks[3] = TRICK_SLED_SHOW_OFF;
            randomJumpTricks[0] = TRICK_SLED_GYMNASTY;
            randomJumpTricks[1] = TRICK_SLED_BACK_FLIP;
            randomJumpTricks[2] = TRICK_SLED_FRONT_FLIP;
            randomJumpTricks[3] = TRICK_SLED_BULLET_AIR;
            randomGrindTricks[0] = TRICK_SLED_HANDSTAND_GRIND;
            randomGrindTricks[1] = TRICK_SLED_NOSE_GRIND;
            randomGrindTricks[2] = TRICK_SLED_RELAX_GRIND;
            randomGrindTricks[3] = TRICK_SLED_TAIL_GRIND;
            trickScores[TRICK_SLED_INDY_GRAB] = 100;
            trickScores[TRICK_SLED_MULE_KICK] = 100;
            trickScores[TRICK_SLED_NO_HANDS] = 100;
            trickScores[TRICK_SLED_SHOW_OFF] = 100;
            trickScores[TRICK_SLED_GYMNASTY] = 100;
            trickScores[TRICK_SLED_BACK_FLIP] = 100;
            trickScores[TRICK_SLED_FRONT_FLIP] = 100;
            trickScores[TRICK_SLED_BULLET_AIR] = 100;
            trickScores[TRICK_SLED_HANDSTAND_GRIND] = 100;
            trickScores[TRICK_SLED_NOSE_GRIND] = 100;
            trickScores[TRICK_SLED_RELAX_GRIND] = 100;
            trickScores[TRICK_SLED_TAIL_GRIND] = 100;
        }
        else if (GlobalSettings.currentVehicleType == GlobalSettings.VehicleType.SKI)
        {
            // SKI keeps the same halves: its south to north-west slots double as its random jump
            // pool.
            defaultJumpTrick = TRICK_SKI_OLLIE;
            defaultGrindTrick = TRICK_SKI_5050_GRIND;
            directionalJumpAndFlatTricks = new int[9];
            directionalGrindTricks = new int[9];
            randomFlatTricks = new int[4];
            randomJumpTricks = new int[4];
            randomGrindTricks = new int[4];
            directionalJumpAndFlatTricks[JOY_NORTH] = TRICK_SKI_TAIL_GRAB;
            directionalJumpAndFlatTricks[JOY_NORTH_EAST] = TRICK_SKI_IRON_CROSS;
            directionalJumpAndFlatTricks[JOY_EAST] = TRICK_SKI_DAFFY;
            directionalJumpAndFlatTricks[JOY_SOUTH_EAST] = TRICK_SKI_360_TAIL_GRAB;
            directionalJumpAndFlatTricks[JOY_SOUTH] = TRICK_SKI_BACK_FLIP;
            directionalJumpAndFlatTricks[JOY_SOUTH_WEST] = TRICK_SKI_DOUBLE_BACK_FLIP;
            directionalJumpAndFlatTricks[JOY_WEST] = TRICK_SKI_FRONT_FLIP;
            directionalJumpAndFlatTricks[JOY_NORTH_WEST] = TRICK_SKI_BACK_SCRATCHER;
            directionalGrindTricks[JOY_NORTH_EAST] = TRICK_SKI_KNEE_GRIND;
            directionalGrindTricks[JOY_SOUTH_EAST] = TRICK_SKI_RAIL_SLIDE;
            directionalGrindTricks[JOY_SOUTH_WEST] = TRICK_SKI_ONE_FOOT;
            directionalGrindTricks[JOY_NORTH_WEST] = TRICK_SKI_CHINKO;
            randomFlatTricks[0] = TRICK_SKI_TAIL_GRAB;
            randomFlatTricks[1] = TRICK_SKI_IRON_CROSS;
            randomFlatTricks[2] = TRICK_SKI_DAFFY;
            randomFlatTricks[3] = TRICK_SKI_360_TAIL_GRAB;
            randomJumpTricks[0] = TRICK_SKI_BACK_FLIP;
            randomJumpTricks[1] = TRICK_SKI_DOUBLE_BACK_FLIP;
            randomJumpTricks[2] = TRICK_SKI_FRONT_FLIP;
            randomJumpTricks[3] = TRICK_SKI_BACK_SCRATCHER;
            randomGrindTricks[0] = TRICK_SKI_KNEE_GRIND;
            randomGrindTricks[1] = TRICK_SKI_RAIL_SLIDE;
            randomGrindTricks[2] = TRICK_SKI_ONE_FOOT;
            randomGrindTricks[3] = TRICK_SKI_CHINKO;
            trickScores[TRICK_SKI_TAIL_GRAB] = 100;
            trickScores[TRICK_SKI_IRON_CROSS] = 100;
            trickScores[TRICK_SKI_DAFFY] = 100;
            trickScores[TRICK_SKI_360_TAIL_GRAB] = 100;
            trickScores[TRICK_SKI_BACK_FLIP] = 100;
            trickScores[TRICK_SKI_DOUBLE_BACK_FLIP] = 100;
            trickScores[TRICK_SKI_FRONT_FLIP] = 100;
            trickScores[TRICK_SKI_BACK_SCRATCHER] = 100;
            trickScores[TRICK_SKI_KNEE_GRIND] = 100;
            trickScores[TRICK_SKI_RAIL_SLIDE] = 100;
            trickScores[TRICK_SKI_ONE_FOOT] = 100;
            trickScores[TRICK_SKI_CHINKO] = 100;
        }
        else if (GlobalSettings.currentVehicleType == GlobalSettings.VehicleType.SNOWSKATE)
        {
            defaultJumpTrick = TRICK_SNOWSKATE_OLLIE;
            defaultGrindTrick = TRICK_SNOWSKATE_5050_GRIND;
            directionalJumpAndFlatTricks = new int[9];
            directionalGrindTricks = new int[9];
            randomFlatTricks = new int[4];
            randomJumpTricks = new int[4];
            randomGrindTricks = new int[4];
            directionalJumpAndFlatTricks[JOY_NORTH] = TRICK_SNOWSKATE_POPSHUV;
            directionalJumpAndFlatTricks[JOY_NORTH_EAST] = TRICK_SNOWSKATE_KICKFLIP;
            directionalJumpAndFlatTricks[JOY_EAST] = TRICK_SNOWSKATE_BENIHANA;
            directionalJumpAndFlatTricks[JOY_SOUTH_EAST] = TRICK_SNOWSKATE_NOLLIEFLIP;
            directionalJumpAndFlatTricks[JOY_SOUTH] = TRICK_SNOWSKATE_NOLLIE_POPSHUV;
            directionalJumpAndFlatTricks[JOY_SOUTH_WEST] = TRICK_SNOWSKATE_BACKFLIP;
            directionalJumpAndFlatTricks[JOY_WEST] = TRICK_SNOWSKATE_360_KICKFLIP;
            directionalJumpAndFlatTricks[JOY_NORTH_WEST] = TRICK_SNOWSKATE_NOLLIE_360_KICKFLIP;
            directionalGrindTricks[JOY_NORTH_EAST] = TRICK_SNOWSKATE_KROOKS;
            directionalGrindTricks[JOY_SOUTH_EAST] = TRICK_SNOWSKATE_FIVE_O;
            directionalGrindTricks[JOY_SOUTH_WEST] = TRICK_SNOWSKATE_BOARDSLIDE;
            directionalGrindTricks[JOY_NORTH_WEST] = TRICK_SNOWSKATE_DARKSLIDE;
            // Unlike the other vehicles, the snowskate pools do not split by direction: the flat
            // pool takes the north, north-east, west and south-east tricks, and the jump pool the
            // north-west, east, south and south-west ones.
            randomFlatTricks[0] = TRICK_SNOWSKATE_POPSHUV;
            randomFlatTricks[1] = TRICK_SNOWSKATE_KICKFLIP;
            randomFlatTricks[2] = TRICK_SNOWSKATE_360_KICKFLIP;
            randomFlatTricks[3] = TRICK_SNOWSKATE_NOLLIEFLIP;
            randomJumpTricks[0] = TRICK_SNOWSKATE_NOLLIE_360_KICKFLIP;
            randomJumpTricks[1] = TRICK_SNOWSKATE_BENIHANA;
            randomJumpTricks[2] = TRICK_SNOWSKATE_NOLLIE_POPSHUV;
            randomJumpTricks[3] = TRICK_SNOWSKATE_BACKFLIP;
            randomGrindTricks[0] = TRICK_SNOWSKATE_KROOKS;
            randomGrindTricks[1] = TRICK_SNOWSKATE_FIVE_O;
            randomGrindTricks[2] = TRICK_SNOWSKATE_BOARDSLIDE;
            randomGrindTricks[3] = TRICK_SNOWSKATE_DARKSLIDE;
            trickScores[TRICK_SNOWSKATE_POPSHUV] = 100;
            trickScores[TRICK_SNOWSKATE_KICKFLIP] = 100;
            trickScores[TRICK_SNOWSKATE_BENIHANA] = 100;
            trickScores[TRICK_SNOWSKATE_NOLLIEFLIP] = 100;
            trickScores[TRICK_SNOWSKATE_NOLLIE_POPSHUV] = 100;
            trickScores[TRICK_SNOWSKATE_BACKFLIP] = 100;
            trickScores[TRICK_SNOWSKATE_360_KICKFLIP] = 100;
            trickScores[TRICK_SNOWSKATE_NOLLIE_360_KICKFLIP] = 100;
            trickScores[TRICK_SNOWSKATE_KROOKS] = 100;
            trickScores[TRICK_SNOWSKATE_FIVE_O] = 100;
            trickScores[TRICK_SNOWSKATE_BOARDSLIDE] = 100;
            trickScores[TRICK_SNOWSKATE_DARKSLIDE] = 100;
        }
        else if (GlobalSettings.currentVehicleType == GlobalSettings.VehicleType.BMX)
        {
            // BMX defaults to the bunny hop and peg grind, and otherwise uses the snowboard's
            // split between flat, jump and grind pools.
            defaultJumpTrick = TRICK_BMX_BUNNY_HOP;
            defaultGrindTrick = TRICK_BMX_PEG_GRIND;
            directionalJumpAndFlatTricks = new int[9];
            directionalGrindTricks = new int[9];
            randomFlatTricks = new int[4];
            randomJumpTricks = new int[4];
            randomGrindTricks = new int[4];
            directionalJumpAndFlatTricks[JOY_NORTH] = TRICK_BMX_360_JUMP;
            directionalJumpAndFlatTricks[JOY_NORTH_EAST] = TRICK_BMX_BARSPIN;
            directionalJumpAndFlatTricks[JOY_EAST] = TRICK_BMX_TAILWHIP;
            directionalJumpAndFlatTricks[JOY_SOUTH_EAST] = TRICK_BMX_NOHANDS;
            directionalJumpAndFlatTricks[JOY_SOUTH] = TRICK_BMX_BACKFLIP;
            directionalJumpAndFlatTricks[JOY_SOUTH_WEST] = TRICK_BMX_FRONTFLIP;
            directionalJumpAndFlatTricks[JOY_WEST] = TRICK_BMX_SUPERMAN;
            directionalJumpAndFlatTricks[JOY_NORTH_WEST] = TRICK_BMX_NOHANDS_FLIP;
            directionalGrindTricks[JOY_NORTH_EAST] = TRICK_BMX_ICEPICK;
            directionalGrindTricks[JOY_SOUTH_EAST] = TRICK_BMX_TOOTHPICK;
            directionalGrindTricks[JOY_SOUTH_WEST] = TRICK_BMX_FEEBLE;
            directionalGrindTricks[JOY_NORTH_WEST] = TRICK_BMX_SMITH;
            randomFlatTricks[0] = TRICK_BMX_360_JUMP;
            randomFlatTricks[1] = TRICK_BMX_BARSPIN;
            randomFlatTricks[2] = TRICK_BMX_TAILWHIP;
            randomFlatTricks[3] = TRICK_BMX_NOHANDS;
            randomJumpTricks[0] = TRICK_BMX_BACKFLIP;
            randomJumpTricks[1] = TRICK_BMX_FRONTFLIP;
            randomJumpTricks[2] = TRICK_BMX_SUPERMAN;
            randomJumpTricks[3] = TRICK_BMX_NOHANDS_FLIP;
            randomGrindTricks[0] = TRICK_BMX_ICEPICK;
            randomGrindTricks[1] = TRICK_BMX_TOOTHPICK;
            randomGrindTricks[2] = TRICK_BMX_FEEBLE;
            randomGrindTricks[3] = TRICK_BMX_SMITH;
            trickScores[TRICK_BMX_360_JUMP] = 100;
            trickScores[TRICK_BMX_BARSPIN] = 100;
            trickScores[TRICK_BMX_TAILWHIP] = 100;
            trickScores[TRICK_BMX_NOHANDS] = 100;
            trickScores[TRICK_BMX_BACKFLIP] = 100;
            trickScores[TRICK_BMX_FRONTFLIP] = 100;
            trickScores[TRICK_BMX_SUPERMAN] = 100;
            trickScores[TRICK_BMX_NOHANDS_FLIP] = 100;
            trickScores[TRICK_BMX_ICEPICK] = 100;
            trickScores[TRICK_BMX_TOOTHPICK] = 100;
            trickScores[TRICK_BMX_FEEBLE] = 100;
            trickScores[TRICK_BMX_SMITH] = 100;
        }
        // In auto mode the joystick is always hidden. With controls shown, the push and trick
        // up-buttons appear. In manual mode with controls shown, the joystick and push up-button
        // appear and both trick buttons are hidden. With controls off, every control is hidden in
        // either mode.
        if (GlobalSettings.levelSelectAutoMode)
        {
            if (GlobalSettings.showControls)
            {
                HideGUIPart(GUI_joystickRingTransform);
                HideGUIPart(GUI_joystickKnobTransform);
                ShowGUIPart(GUI_buttonPushUpTransform);
                HideGUIPart(GUI_buttonPushDownTransform);
                ShowGUIPart(GUI_buttonTrickUpTransform);
                HideGUIPart(GUI_buttonTrickDownTransform);
            }
            else
            {
                HideGUIPart(GUI_joystickRingTransform);
                HideGUIPart(GUI_joystickKnobTransform);
                HideGUIPart(GUI_buttonPushUpTransform);
                HideGUIPart(GUI_buttonPushDownTransform);
                HideGUIPart(GUI_buttonTrickUpTransform);
                HideGUIPart(GUI_buttonTrickDownTransform);
            }
        }
        else if (GlobalSettings.showControls)
        {
            ShowGUIPart(GUI_joystickRingTransform);
            ShowGUIPart(GUI_joystickKnobTransform);
            ShowGUIPart(GUI_buttonPushUpTransform);
            HideGUIPart(GUI_buttonPushDownTransform);
            HideGUIPart(GUI_buttonTrickUpTransform);
            HideGUIPart(GUI_buttonTrickDownTransform);
        }
        else
        {
            HideGUIPart(GUI_joystickRingTransform);
            HideGUIPart(GUI_joystickKnobTransform);
            HideGUIPart(GUI_buttonPushUpTransform);
            HideGUIPart(GUI_buttonPushDownTransform);
            HideGUIPart(GUI_buttonTrickUpTransform);
            HideGUIPart(GUI_buttonTrickDownTransform);
        }
        SetAllSoundVolumes();
        HideGUIPart(loadingIcon);
        skaterCorners = new Vector2[8];
        if (GlobalSettings.levelSelectMode)
        {
            // This shows the reloaded count over a fixed 5, for example 3/5 after three tokens; a
            // later line writes it again in either mode.
            tokensTextMesh.text = string.Empty + GlobalSettings.levelSelectTokensCollectedLevel + "/5";
        }
        // The y position sits Tile.collisionBuffer below -7.2. This must run before the checkpoint
        // code and before skaterStartPos is captured, because both read theSkater.position.
        theSkater.position = new Vector3(32f, -7.2f - Tile.collisionBuffer, theSkater.position.z);
        if (GlobalSettings.levelSelectMode)
        {
            // In level-select mode a nonzero checkpoint x means a ride is being resumed. Zero
            // means a fresh start, and the checkpoint is then seeded with the spawn point so it
            // always holds a position once play begins. A checkpoint saved at exactly x = 0 would
            // be read as no checkpoint.
            if (GlobalSettings.levelSelectCurrentCheckpointXPos != 0f)
            {
                // The restore runs before skaterStartPos and cameraStartPos are captured further
                // down, so both reflect it.
                SetSkaterPositionAtLastCheckpoint();
                resumingGame = true;
            }
            else
            {
                // This seed is stored by the save at the end of Start. Until a reset puts x back
                // to 0, the next Start reads the spawn x of 32, which is nonzero, and takes the
                // resume path.
                GlobalSettings.levelSelectCurrentCheckpointXPos = theSkater.position.x;
                GlobalSettings.levelSelectCurrentCheckpointYPos = theSkater.position.y;
            }
        }
        // Location 4 uses lighter text and landed-combo colours. The failed-combo colour is the
        // same red everywhere.
        if (GlobalSettings.levelSelectCurrentLocationNumber == 4)
        {
            // At location 4, for example, the lives, score and tokens text turn (0.8, 0.9, 0.9)
            // and the trick text (0.6, 0.6, 0.6).
            guiTextColor = new Color(0.6f, 0.6f, 0.6f, 1f);
            guiComboLandedColor = new Color(0.8f, 0.9f, 0.9f, 1f);
            guiComboFailedColor = new Color(1f, 0.3f, 0.3f, 1f);
        }
        else
        {
            // Other locations use darker greys: (0.3, 0.3, 0.3) for the trick text and (0.2, 0.2,
            // 0.2) for the counters.
            guiTextColor = new Color(0.3f, 0.3f, 0.3f, 1f);
            guiComboLandedColor = new Color(0.2f, 0.2f, 0.2f, 1f);
            guiComboFailedColor = new Color(1f, 0.3f, 0.3f, 1f);
        }
        // Lives, score and tokens take the landed-combo colour, and the trick line takes the text
        // colour; the failed colour is not applied here.
        livesTextMesh.renderer.material.color = guiComboLandedColor;
        tricksTextMesh.transform.renderer.material.color = guiTextColor;
        scoreTextMesh.transform.renderer.material.color = guiComboLandedColor;
        tokensTextMesh.renderer.material.color = guiComboLandedColor;
        // Outside level-select mode this shows 0/5; inside it, it repeats the value written above.
        tokensTextMesh.text = string.Empty + (GlobalSettings.levelSelectMode ? GlobalSettings.levelSelectTokensCollectedLevel : 0) + "/5";
        UpdateCurrentScore();
        UpdateTimer();
        // The description, combo-frame and frame-index tables are filled for every vehicle,
        // whatever vehicle is current, so any trick id resolves the same way. Unassigned
        // description slots stay null, and unassigned combo-frame slots stay 0.
        trickDescriptions = new string[numberOfTricks];
        // Sized like the description table, so one trick id indexes both.
        trickComboFrames = new int[numberOfTricks];
        // The four movement entries share one placeholder text rather than a trick name.
        trickDescriptions[TRICK_LAND_SOFT] = "XXXXXXX";
        trickDescriptions[TRICK_LAND_HARD] = "XXXXXXX";
        trickDescriptions[TRICK_PUSH_OFF] = "XXXXXXX";
        trickDescriptions[TRICK_PUSH] = "XXXXXXX";
        trickDescriptions[TRICK_SNOWBOARD_OLLIE] = "Ollie";
        trickDescriptions[TRICK_SNOWBOARD_5050_GRIND] = "50-50";
        trickDescriptions[TRICK_SNOWBOARD_BOARDSLIDE] = "Boardslide";
        trickDescriptions[TRICK_SNOWBOARD_TAIL_GRIND] = "Tail Press";
        trickDescriptions[TRICK_SNOWBOARD_NOSE_GRIND] = "Nose Press";
        trickDescriptions[TRICK_SNOWBOARD_BACKLIP] = "Back Lip";
        trickDescriptions[TRICK_SNOWBOARD_SLOB_GRAB] = "Slob Grab";
        trickDescriptions[TRICK_SNOWBOARD_TAIL_GRAB] = "Tail Grab";
        trickDescriptions[TRICK_SNOWBOARD_360_INDY] = "360 Indy";
        trickDescriptions[TRICK_SNOWBOARD_METHOD] = "Method";
        trickDescriptions[TRICK_SNOWBOARD_FRONT_FLIP] = "Front Flip";
        trickDescriptions[TRICK_SNOWBOARD_MISTY_FLIP] = "Misty Flip";
        trickDescriptions[TRICK_SNOWBOARD_720_FLIP] = "720";
        trickDescriptions[TRICK_SNOWBOARD_BACK_FLIP] = "Backflip";
        trickDescriptions[TRICK_SLED_OLLIE] = "Ollie";
        trickDescriptions[TRICK_SLED_5050_GRIND] = "50-50";
        trickDescriptions[TRICK_SLED_HANDSTAND_GRIND] = "Handstand Grind";
        trickDescriptions[TRICK_SLED_NOSE_GRIND] = "Nose Grind";
        trickDescriptions[TRICK_SLED_RELAX_GRIND] = "Relax Grind";
        trickDescriptions[TRICK_SLED_TAIL_GRIND] = "Tail Grind";
        trickDescriptions[TRICK_SLED_INDY_GRAB] = "Indy Grab";
        trickDescriptions[TRICK_SLED_MULE_KICK] = "Mule Kick";
        trickDescriptions[TRICK_SLED_NO_HANDS] = "No Hands";
        trickDescriptions[TRICK_SLED_SHOW_OFF] = "Show off";
        trickDescriptions[TRICK_SLED_GYMNASTY] = "Gymnasty";
        trickDescriptions[TRICK_SLED_BACK_FLIP] = "Back Flip";
        trickDescriptions[TRICK_SLED_FRONT_FLIP] = "Front Flip";
        trickDescriptions[TRICK_SLED_BULLET_AIR] = "Bullet Air";
        trickDescriptions[TRICK_SKI_5050_GRIND] = "50-50";
        trickDescriptions[TRICK_SKI_KNEE_GRIND] = "Knee Grind";
        trickDescriptions[TRICK_SKI_RAIL_SLIDE] = "Rail Slide";
        trickDescriptions[TRICK_SKI_ONE_FOOT] = "One Foot";
        trickDescriptions[TRICK_SKI_CHINKO] = "Chinko";
        trickDescriptions[TRICK_SKI_TAIL_GRAB] = "Tail Grab";
        trickDescriptions[TRICK_SKI_IRON_CROSS] = "Iron Cross";
        trickDescriptions[TRICK_SKI_DAFFY] = "Daffy";
        trickDescriptions[TRICK_SKI_360_TAIL_GRAB] = "360 Tail Grab";
        trickDescriptions[TRICK_SKI_BACK_FLIP] = "Back Flip";
        trickDescriptions[TRICK_SKI_DOUBLE_BACK_FLIP] = "Dbl Back Flip";
        trickDescriptions[TRICK_SKI_FRONT_FLIP] = "Front Flip";
        trickDescriptions[TRICK_SKI_BACK_SCRATCHER] = "Back Scratcher";
        trickDescriptions[TRICK_SNOWSKATE_OLLIE] = "Ollie";
        trickDescriptions[TRICK_SNOWSKATE_5050_GRIND] = "50-50 Grind";
        trickDescriptions[TRICK_SNOWSKATE_KICKFLIP] = "Kickflip";
        trickDescriptions[TRICK_SNOWSKATE_NOLLIEFLIP] = "Nollieflip";
        trickDescriptions[TRICK_SNOWSKATE_360_KICKFLIP] = "Tre Flip";
        trickDescriptions[TRICK_SNOWSKATE_NOLLIE_360_KICKFLIP] = "Nollie Tre";
        trickDescriptions[TRICK_SNOWSKATE_POPSHUV] = "Popshuv";
        trickDescriptions[TRICK_SNOWSKATE_NOLLIE_POPSHUV] = "Nollie Popshuv";
        trickDescriptions[TRICK_SNOWSKATE_BENIHANA] = "Benihana";
        trickDescriptions[TRICK_SNOWSKATE_NOLLIEHANA] = "Nolliehana";
        trickDescriptions[TRICK_SNOWSKATE_KROOKS] = "Krooks";
        trickDescriptions[TRICK_SNOWSKATE_BOARDSLIDE] = "Boardslide";
        trickDescriptions[TRICK_SNOWSKATE_DARKSLIDE] = "Darkslide";
        trickDescriptions[TRICK_SNOWSKATE_FIVE_O] = "Five-O Grind";
        trickDescriptions[TRICK_SNOWSKATE_BACKFLIP] = "Backflip";
        trickDescriptions[TRICK_BMX_BUNNY_HOP] = "Bunny Hop";
        trickDescriptions[TRICK_BMX_PEG_GRIND] = "Peg Grind";
        trickDescriptions[TRICK_BMX_360_JUMP] = "360";
        trickDescriptions[TRICK_BMX_BARSPIN] = "Barspin";
        trickDescriptions[TRICK_BMX_TAILWHIP] = "Tailwhip";
        trickDescriptions[TRICK_BMX_NOHANDS] = "No-hands";
        trickDescriptions[TRICK_BMX_BACKFLIP] = "Backflip";
        trickDescriptions[TRICK_BMX_FRONTFLIP] = "Frontflip";
        trickDescriptions[TRICK_BMX_SUPERMAN] = "Superman";
        trickDescriptions[TRICK_BMX_NOHANDS_FLIP] = "No-Hands Flip";
        trickDescriptions[TRICK_BMX_ICEPICK] = "Icepick";
        trickDescriptions[TRICK_BMX_TOOTHPICK] = "Toothpick";
        trickDescriptions[TRICK_BMX_FEEBLE] = "Feeble Grind";
        trickDescriptions[TRICK_BMX_SMITH] = "Smith Grind";
        // Basic jumps get 5 combo frames and the other tricks 6, except the ski ollie, which also
        // gets 6. The movement entries get 6, 2 and 1.
        trickComboFrames[TRICK_PUSH] = 6;
        trickComboFrames[TRICK_PUSH_OFF] = 2;
        trickComboFrames[TRICK_LAND_SOFT] = 1;
        trickComboFrames[TRICK_LAND_HARD] = 1;
        // This is a jagged array. Only tricks given a frame list below have one, and every other
        // entry stays null, including TRICK_PUSH, TRICK_PUSH_OFF and the landing tricks.
        trickFrameIndexes = new int[numberOfTricks][];
        trickComboFrames[TRICK_SNOWBOARD_OLLIE] = 5;
        trickComboFrames[TRICK_SNOWBOARD_5050_GRIND] = 6;
        trickComboFrames[TRICK_SNOWBOARD_METHOD] = 6;
        trickComboFrames[TRICK_SNOWBOARD_SLOB_GRAB] = 6;
        trickComboFrames[TRICK_SNOWBOARD_TAIL_GRAB] = 6;
        trickComboFrames[TRICK_SNOWBOARD_360_INDY] = 6;
        trickComboFrames[TRICK_SNOWBOARD_FRONT_FLIP] = 6;
        trickComboFrames[TRICK_SNOWBOARD_MISTY_FLIP] = 6;
        trickComboFrames[TRICK_SNOWBOARD_720_FLIP] = 6;
        trickComboFrames[TRICK_SNOWBOARD_BACK_FLIP] = 6;
        trickComboFrames[TRICK_SNOWBOARD_TAIL_GRIND] = 6;
        trickComboFrames[TRICK_SNOWBOARD_BOARDSLIDE] = 6;
        trickComboFrames[TRICK_SNOWBOARD_NOSE_GRIND] = 6;
        trickComboFrames[TRICK_SNOWBOARD_BACKLIP] = 6;
        // Each entry holds a reference to the named frame array, not a copy, so it always shows
        // that array's current contents.
        trickFrameIndexes[TRICK_SNOWBOARD_OLLIE] = SNOW_ollieFrames;
        trickFrameIndexes[TRICK_SNOWBOARD_5050_GRIND] = SNOW_fiftyFiftyFrames;
        trickFrameIndexes[TRICK_SNOWBOARD_METHOD] = SNOW_methodGrabFrames;
        trickFrameIndexes[TRICK_SNOWBOARD_SLOB_GRAB] = SNOW_slobGrabFrames;
        trickFrameIndexes[TRICK_SNOWBOARD_TAIL_GRAB] = SNOW_tailGrabFrames;
        trickFrameIndexes[TRICK_SNOWBOARD_360_INDY] = SNOW_threeSixtyOllieFrames;
        trickFrameIndexes[TRICK_SNOWBOARD_BACK_FLIP] = SNOW_backFlipFrames;
        trickFrameIndexes[TRICK_SNOWBOARD_FRONT_FLIP] = SNOW_frontFlipFrames;
        trickFrameIndexes[TRICK_SNOWBOARD_MISTY_FLIP] = SNOW_mistyFlipFrames;
        trickFrameIndexes[TRICK_SNOWBOARD_720_FLIP] = SNOW_sevenTwentyFrames;
        trickFrameIndexes[TRICK_SNOWBOARD_TAIL_GRIND] = SNOW_tailGrindFrames;
        trickFrameIndexes[TRICK_SNOWBOARD_BACKLIP] = SNOW_lipSlideFrames;
        trickFrameIndexes[TRICK_SNOWBOARD_BOARDSLIDE] = SNOW_boardSlideFrames;
        trickFrameIndexes[TRICK_SNOWBOARD_NOSE_GRIND] = SNOW_noseGrindFrames;
        // The sled, ski, snowskate and BMX blocks follow the same pattern: a combo-frame count for
        // each trick, then its frame list.
        trickComboFrames[TRICK_SLED_OLLIE] = 5;
        trickComboFrames[TRICK_SLED_5050_GRIND] = 6;
        trickComboFrames[TRICK_SLED_INDY_GRAB] = 6;
        trickComboFrames[TRICK_SLED_MULE_KICK] = 6;
        trickComboFrames[TRICK_SLED_NO_HANDS] = 6;
        trickComboFrames[TRICK_SLED_SHOW_OFF] = 6;
        trickComboFrames[TRICK_SLED_GYMNASTY] = 6;
        trickComboFrames[TRICK_SLED_BACK_FLIP] = 6;
        trickComboFrames[TRICK_SLED_FRONT_FLIP] = 6;
        trickComboFrames[TRICK_SLED_BULLET_AIR] = 6;
        trickComboFrames[TRICK_SLED_HANDSTAND_GRIND] = 6;
        trickComboFrames[TRICK_SLED_NOSE_GRIND] = 6;
        trickComboFrames[TRICK_SLED_RELAX_GRIND] = 6;
        trickComboFrames[TRICK_SLED_TAIL_GRIND] = 6;
        trickFrameIndexes[TRICK_SLED_OLLIE] = SLED_ollieFrames;
        trickFrameIndexes[TRICK_SLED_5050_GRIND] = SLED_fiftyFiftyFrames;
        trickFrameIndexes[TRICK_SLED_INDY_GRAB] = SLED_indyGrabFrames;
        trickFrameIndexes[TRICK_SLED_MULE_KICK] = SLED_muleKickFrames;
        trickFrameIndexes[TRICK_SLED_NO_HANDS] = SLED_noHandsFrames;
        trickFrameIndexes[TRICK_SLED_SHOW_OFF] = SLED_showOffFrames;
        trickFrameIndexes[TRICK_SLED_GYMNASTY] = SLED_gymnastyFrames;
        trickFrameIndexes[TRICK_SLED_BACK_FLIP] = SLED_backFlipFrames;
        trickFrameIndexes[TRICK_SLED_FRONT_FLIP] = SLED_frontFlipFrames;
        trickFrameIndexes[TRICK_SLED_BULLET_AIR] = SLED_bulletAirFrames;
        trickFrameIndexes[TRICK_SLED_HANDSTAND_GRIND] = SLED_handstandGrindFrames;
        trickFrameIndexes[TRICK_SLED_NOSE_GRIND] = SLED_noseGrindFrames;
        trickFrameIndexes[TRICK_SLED_RELAX_GRIND] = SLED_relaxGrindFrames;
        trickFrameIndexes[TRICK_SLED_TAIL_GRIND] = SLED_tailGrindFrames;
        trickComboFrames[TRICK_SKI_OLLIE] = 6;
        trickComboFrames[TRICK_SKI_5050_GRIND] = 6;
        trickComboFrames[TRICK_SKI_TAIL_GRAB] = 6;
        trickComboFrames[TRICK_SKI_IRON_CROSS] = 6;
        trickComboFrames[TRICK_SKI_DAFFY] = 6;
        trickComboFrames[TRICK_SKI_360_TAIL_GRAB] = 6;
        trickComboFrames[TRICK_SKI_BACK_FLIP] = 6;
        trickComboFrames[TRICK_SKI_DOUBLE_BACK_FLIP] = 6;
        trickComboFrames[TRICK_SKI_FRONT_FLIP] = 6;
        trickComboFrames[TRICK_SKI_BACK_SCRATCHER] = 6;
        trickComboFrames[TRICK_SKI_KNEE_GRIND] = 6;
        trickComboFrames[TRICK_SKI_RAIL_SLIDE] = 6;
        trickComboFrames[TRICK_SKI_ONE_FOOT] = 6;
        trickComboFrames[TRICK_SKI_CHINKO] = 6;
        trickFrameIndexes[TRICK_SKI_OLLIE] = SKI_ollieFrames;
        trickFrameIndexes[TRICK_SKI_5050_GRIND] = SKI_fiftyfiftyGrindFrames;
        trickFrameIndexes[TRICK_SKI_TAIL_GRAB] = SKI_tailGrabFrames;
        trickFrameIndexes[TRICK_SKI_IRON_CROSS] = SKI_ironCrossFrames;
        trickFrameIndexes[TRICK_SKI_DAFFY] = SKI_daffyFrames;
        trickFrameIndexes[TRICK_SKI_360_TAIL_GRAB] = SKI_threesixtytailGrabFrames;
        trickFrameIndexes[TRICK_SKI_BACK_FLIP] = SKI_backFlipFrames;
        trickFrameIndexes[TRICK_SKI_DOUBLE_BACK_FLIP] = SKI_doublebackFlipFrames;
        trickFrameIndexes[TRICK_SKI_FRONT_FLIP] = SKI_frontFlipFrames;
        trickFrameIndexes[TRICK_SKI_BACK_SCRATCHER] = SKI_backScratcherFrames;
        trickFrameIndexes[TRICK_SKI_KNEE_GRIND] = SKI_kneeGrindFrames;
        trickFrameIndexes[TRICK_SKI_RAIL_SLIDE] = SKI_railSlideFrames;
        trickFrameIndexes[TRICK_SKI_ONE_FOOT] = SKI_oneFooterFrames;
        trickFrameIndexes[TRICK_SKI_CHINKO] = SKI_chinkoFrames;
        trickComboFrames[TRICK_SNOWSKATE_OLLIE] = 5;
        trickComboFrames[TRICK_SNOWSKATE_NOLLIE] = 5;
        trickComboFrames[TRICK_SNOWSKATE_5050_GRIND] = 6;
        trickComboFrames[TRICK_SNOWSKATE_KICKFLIP] = 6;
        trickComboFrames[TRICK_SNOWSKATE_NOLLIEFLIP] = 6;
        trickComboFrames[TRICK_SNOWSKATE_360_KICKFLIP] = 6;
        trickComboFrames[TRICK_SNOWSKATE_NOLLIE_360_KICKFLIP] = 6;
        trickComboFrames[TRICK_SNOWSKATE_POPSHUV] = 6;
        trickComboFrames[TRICK_SNOWSKATE_NOLLIE_POPSHUV] = 6;
        trickComboFrames[TRICK_SNOWSKATE_BENIHANA] = 6;
        trickComboFrames[TRICK_SNOWSKATE_NOLLIEHANA] = 6;
        trickComboFrames[TRICK_SNOWSKATE_KROOKS] = 6;
        trickComboFrames[TRICK_SNOWSKATE_BOARDSLIDE] = 6;
        trickComboFrames[TRICK_SNOWSKATE_DARKSLIDE] = 6;
        trickComboFrames[TRICK_SNOWSKATE_FIVE_O] = 6;
        trickComboFrames[TRICK_SNOWSKATE_BACKFLIP] = 6;
        trickFrameIndexes[TRICK_SNOWSKATE_OLLIE] = SNOWSKATE_ollieFrames;
        trickFrameIndexes[TRICK_SNOWSKATE_NOLLIE] = SNOWSKATE_nollieFrames;
        trickFrameIndexes[TRICK_SNOWSKATE_5050_GRIND] = SNOWSKATE_fiftyFiftyFrames;
        trickFrameIndexes[TRICK_SNOWSKATE_KICKFLIP] = SNOWSKATE_kickflipFrames;
        trickFrameIndexes[TRICK_SNOWSKATE_NOLLIEFLIP] = SNOWSKATE_nollieFlipFrames;
        trickFrameIndexes[TRICK_SNOWSKATE_360_KICKFLIP] = SNOWSKATE_threeSixtyKickflipFrames;
        trickFrameIndexes[TRICK_SNOWSKATE_NOLLIE_360_KICKFLIP] = SNOWSKATE_nollieThreeSixtyFlipFrames;
        trickFrameIndexes[TRICK_SNOWSKATE_POPSHUV] = SNOWSKATE_popshuvitFrames;
        trickFrameIndexes[TRICK_SNOWSKATE_NOLLIE_POPSHUV] = SNOWSKATE_nolliePopshuvitFrames;
        trickFrameIndexes[TRICK_SNOWSKATE_BENIHANA] = SNOWSKATE_BenihanaFrames;
        trickFrameIndexes[TRICK_SNOWSKATE_NOLLIEHANA] = SNOWSKATE_nollieBenihanaFrames;
        trickFrameIndexes[TRICK_SNOWSKATE_KROOKS] = SNOWSKATE_krookedGrindFrames;
        trickFrameIndexes[TRICK_SNOWSKATE_BOARDSLIDE] = SNOWSKATE_boardslideFrames;
        trickFrameIndexes[TRICK_SNOWSKATE_DARKSLIDE] = SNOWSKATE_darkSlideFrames;
        trickFrameIndexes[TRICK_SNOWSKATE_FIVE_O] = SNOWSKATE_fiveOFrames;
        trickFrameIndexes[TRICK_SNOWSKATE_BACKFLIP] = SNOWSKATE_skateBackFlip;
        trickComboFrames[TRICK_BMX_BUNNY_HOP] = 5;
        trickComboFrames[TRICK_BMX_PEG_GRIND] = 6;
        trickComboFrames[TRICK_BMX_360_JUMP] = 6;
        trickComboFrames[TRICK_BMX_BARSPIN] = 6;
        trickComboFrames[TRICK_BMX_TAILWHIP] = 6;
        trickComboFrames[TRICK_BMX_NOHANDS] = 6;
        trickComboFrames[TRICK_BMX_BACKFLIP] = 6;
        trickComboFrames[TRICK_BMX_FRONTFLIP] = 6;
        trickComboFrames[TRICK_BMX_SUPERMAN] = 6;
        trickComboFrames[TRICK_BMX_NOHANDS_FLIP] = 6;
        trickComboFrames[TRICK_BMX_ICEPICK] = 6;
        trickComboFrames[TRICK_BMX_TOOTHPICK] = 6;
        trickComboFrames[TRICK_BMX_FEEBLE] = 6;
        trickComboFrames[TRICK_BMX_SMITH] = 6;
        trickFrameIndexes[TRICK_BMX_BUNNY_HOP] = BMX_bunnyHopFrames;
        trickFrameIndexes[TRICK_BMX_PEG_GRIND] = BMX_fiftyFiftyFrames;
        trickFrameIndexes[TRICK_BMX_360_JUMP] = BMX_threeSixtyOllieFrames;
        trickFrameIndexes[TRICK_BMX_BARSPIN] = BMX_barSpinFrames;
        trickFrameIndexes[TRICK_BMX_TAILWHIP] = BMX_tailwhipFrames;
        trickFrameIndexes[TRICK_BMX_NOHANDS] = BMX_noHandsFrames;
        trickFrameIndexes[TRICK_BMX_BACKFLIP] = BMX_backflipFrames;
        trickFrameIndexes[TRICK_BMX_FRONTFLIP] = BMX_frontflipFrames;
        trickFrameIndexes[TRICK_BMX_SUPERMAN] = BMX_supermanFrames;
        trickFrameIndexes[TRICK_BMX_NOHANDS_FLIP] = BMX_noHandsFlipFrames;
        // A trick and its frame list need not share a name: ICEPICK plays BMX_fiveOGrindFrames,
        // and TOOTHPICK plays BMX_noseGrindFrames.
        trickFrameIndexes[TRICK_BMX_ICEPICK] = BMX_fiveOGrindFrames;
        trickFrameIndexes[TRICK_BMX_TOOTHPICK] = BMX_noseGrindFrames;
        trickFrameIndexes[TRICK_BMX_FEEBLE] = BMX_feebleGrindFrames;
        trickFrameIndexes[TRICK_BMX_SMITH] = BMX_smithGrindFrames;
        keysEnabled = false;
        // Keyboard input is enabled only when running in the editor.
        if (Application.isEditor)
        {
            keysEnabled = true;
        }
        moveVector.x = 0f;
        moveVector.y = 0f;
        moveVector.z = 0f;
        // These materials are fetched after the per-object colour changes above, and before the
        // vehicle texture is assigned to the same renderer below.
        skaterFrames = theSkater.GetComponent<Renderer>().material;
        // The ghost rider's renderer gets its own material instance, separate from the skater's.
        ghostSkaterFrames = theGhostSkater.GetComponent<Renderer>().material;
        // Both start positions are taken after the checkpoint restore above. When a ride resumes,
        // skaterStartPos is therefore the checkpoint position and not the fixed spawn point at x =
        // 32.
        skaterStartPos = theSkater.position;
        // cameraStartPos is the position Start found, because nothing above moves the camera
        // transform; only its orthographic size changed.
        cameraStartPos = mainCamera.position;
        // The array index is the tile id. Slot 0 is left null, so id 0 maps to no tile.
        // numberOfTiles must be at least 121, or the last assignment throws.
        tileMappings = new Tile[numberOfTiles];
        tileMappings[0] = null;
        tileMappings[1] = tile1;
        tileMappings[2] = tile2;
        tileMappings[3] = tile3;
        tileMappings[4] = tile4;
        tileMappings[5] = tile5;
        tileMappings[6] = tile6;
        tileMappings[7] = tile7;
        tileMappings[8] = tile8;
        tileMappings[9] = tile9;
        tileMappings[10] = tile10;
        tileMappings[11] = tile11;
        tileMappings[12] = tile12;
        tileMappings[13] = tile13;
        tileMappings[14] = tile14;
        tileMappings[15] = tile15;
        tileMappings[16] = tile16;
        tileMappings[17] = tile17;
        tileMappings[18] = tile18;
        tileMappings[19] = tile19;
        tileMappings[20] = tile20;
        tileMappings[21] = tile21;
        tileMappings[22] = tile22;
        tileMappings[23] = tile23;
        tileMappings[24] = tile24;
        tileMappings[25] = tile25;
        tileMappings[26] = tile26;
        tileMappings[27] = tile27;
        tileMappings[28] = tile28;
        tileMappings[29] = tile29;
        tileMappings[30] = tile30;
        tileMappings[31] = tile31;
        tileMappings[32] = tile32;
        tileMappings[33] = tile33;
        tileMappings[34] = tile34;
        tileMappings[35] = tile35;
        tileMappings[36] = tile36;
        tileMappings[37] = tile37;
        tileMappings[38] = tile38;
        tileMappings[39] = tile39;
        tileMappings[40] = tile40;
        tileMappings[41] = tile41;
        tileMappings[42] = tile42;
        tileMappings[43] = tile43;
        tileMappings[44] = tile44;
        tileMappings[45] = tile45;
        tileMappings[46] = tile46;
        tileMappings[47] = tile47;
        tileMappings[48] = tile48;
        tileMappings[49] = tile49;
        tileMappings[50] = tile50;
        tileMappings[51] = tile51;
        tileMappings[52] = tile52;
        tileMappings[53] = tile53;
        tileMappings[54] = tile54;
        tileMappings[55] = tile55;
        tileMappings[56] = tile56;
        tileMappings[57] = tile57;
        tileMappings[58] = tile58;
        tileMappings[59] = tile59;
        tileMappings[60] = tile60;
        tileMappings[61] = tile61;
        tileMappings[62] = tile62;
        tileMappings[63] = tile63;
        tileMappings[64] = tile64;
        tileMappings[65] = tile65;
        tileMappings[66] = tile66;
        tileMappings[67] = tile67;
        tileMappings[68] = tile68;
        tileMappings[69] = tile69;
        tileMappings[70] = tile70;
        tileMappings[71] = tile71;
        tileMappings[72] = tile72;
        tileMappings[73] = tile73;
        tileMappings[74] = tile74;
        tileMappings[75] = tile75;
        tileMappings[76] = tile76;
        tileMappings[77] = tile77;
        tileMappings[78] = tile78;
        tileMappings[79] = tile79;
        tileMappings[80] = tile80;
        tileMappings[81] = tile81;
        tileMappings[82] = tile82;
        tileMappings[83] = tile83;
        tileMappings[84] = tile84;
        tileMappings[85] = tile85;
        tileMappings[86] = tile86;
        tileMappings[87] = tile87;
        tileMappings[88] = tile88;
        tileMappings[89] = tile89;
        tileMappings[90] = tile90;
        tileMappings[91] = tile91;
        tileMappings[92] = tile92;
        tileMappings[93] = tile93;
        tileMappings[94] = tile94;
        tileMappings[95] = tile95;
        tileMappings[96] = tile96;
        tileMappings[97] = tile97;
        tileMappings[98] = tile98;
        tileMappings[99] = tile99;
        tileMappings[100] = tile100;
        tileMappings[101] = tile101;
        tileMappings[102] = tile102;
        tileMappings[103] = tile103;
        tileMappings[104] = tile104;
        tileMappings[105] = tile105;
        tileMappings[106] = tile106;
        tileMappings[107] = tile107;
        tileMappings[108] = tile108;
        tileMappings[109] = tile109;
        tileMappings[110] = tile110;
        tileMappings[111] = tile111;
        tileMappings[112] = tile112;
        tileMappings[113] = tile113;
        tileMappings[114] = tile114;
        tileMappings[115] = tile115;
        tileMappings[116] = tile116;
        tileMappings[117] = tile117;
        tileMappings[118] = tile118;
        tileMappings[119] = tile119;
        tileMappings[120] = tile120;
        // Grind depths live in static fields on Tile, so they are shared by every tile and reset
        // on each Start. BMX is the only vehicle with its own depths; all the others use the same
        // values.
        if (GlobalSettings.currentVehicleType == GlobalSettings.VehicleType.SNOWBOARD)
        {
            // SNOWBOARD, BLINGSON, DISH, SKI and SNOWSKATE all set these same five values.
            Tile.grindDepth = 0.25f;
            Tile.normalGrindDepth = -0.2f;
            Tile.smithGrindDepth = 0.9f;
            Tile.ledgeGrindDepth = 9f;
            Tile.ledgeSmithGrindDepth = 9f;
            // rollingFrame, pushOffStartFrame and standingStillFrame index into the frame sheet
            // loaded just below. They differ per vehicle, so they must change together with the
            // texture.
            rollingFrame = 17;
            pushOffStartFrame = 6;
            standingStillFrame = 0;
            // Resources.Load looks the name up under a Resources folder and returns null if the
            // asset is missing. The skater material would then have no texture.
            theSkater.GetComponent<Renderer>().material.mainTexture = (Texture)Resources.Load("SkaterFrames_SD", typeof(Texture));
            // The seven movement lists point at the SNOW_ arrays, and BLINGSON below uses the same
            // ones.
            pushOffFrames = SNOW_pushOffFrames;
            landSoftFrames = SNOW_landSoftFrames;
            landHardFrames = SNOW_landHardFrames;
            victoryFrames = SNOW_victoryFrames;
            pushSlowFrames = SNOW_pushSlowFrames;
            pushMedFrames = SNOW_pushMediumFrames;
            pushFastFrames = SNOW_pushFastFrames;
        }
        else if (GlobalSettings.currentVehicleType == GlobalSettings.VehicleType.BLINGSON)
        {
            Tile.grindDepth = 0.25f;
            Tile.normalGrindDepth = -0.2f;
            Tile.smithGrindDepth = 0.9f;
            Tile.ledgeGrindDepth = 9f;
            Tile.ledgeSmithGrindDepth = 9f;
            rollingFrame = 17;
            pushOffStartFrame = 6;
            standingStillFrame = 0;
            // The HD sheet is loaded on retina or iPad aspect screens, and the SD sheet on all
            // others.
            if (GlobalSettings.IsRetinaAspect() || GlobalSettings.IsIpadAspect())
            {
                // The test reads the screen again rather than using the isRetina and isIpad fields
                // set above, which hold the same answer within one Start.
                theSkater.GetComponent<Renderer>().material.mainTexture = (Texture)Resources.Load("BlingsonFrames_HD", typeof(Texture));
            }
            else
            {
                theSkater.GetComponent<Renderer>().material.mainTexture = (Texture)Resources.Load("BlingsonFrames_SD", typeof(Texture));
            }
            pushOffFrames = SNOW_pushOffFrames;
            landSoftFrames = SNOW_landSoftFrames;
            landHardFrames = SNOW_landHardFrames;
            victoryFrames = SNOW_victoryFrames;
            pushSlowFrames = SNOW_pushSlowFrames;
            pushMedFrames = SNOW_pushMediumFrames;
            pushFastFrames = SNOW_pushFastFrames;
        }
        else if (GlobalSettings.currentVehicleType == GlobalSettings.VehicleType.DISH)
        {
            Tile.grindDepth = 0.25f;
            Tile.normalGrindDepth = -0.2f;
            Tile.smithGrindDepth = 0.9f;
            Tile.ledgeGrindDepth = 9f;
            Tile.ledgeSmithGrindDepth = 9f;
            // DISH rolls on frame 9 of its sheet, but its push-off and standing frames match the
            // snowboard's.
            rollingFrame = 9;
            pushOffStartFrame = 6;
            standingStillFrame = 0;
            if (GlobalSettings.IsRetinaAspect() || GlobalSettings.IsIpadAspect())
            {
                theSkater.GetComponent<Renderer>().material.mainTexture = (Texture)Resources.Load("SledFrames_HD", typeof(Texture));
            }
            else
            {
                theSkater.GetComponent<Renderer>().material.mainTexture = (Texture)Resources.Load("SledFrames_SD", typeof(Texture));
            }
            // DISH maps push-off and victory to its start and finish lists.
            pushOffFrames = SLED_startFrames;
            landSoftFrames = SLED_landSoftFrames;
            landHardFrames = SLED_landHardFrames;
            victoryFrames = SLED_finishFrames;
            pushSlowFrames = SLED_pushSlowFrames;
            pushMedFrames = SLED_pushMediumFrames;
            pushFastFrames = SLED_pushFastFrames;
        }
        else if (GlobalSettings.currentVehicleType == GlobalSettings.VehicleType.SKI)
        {
            Tile.grindDepth = 0.25f;
            Tile.normalGrindDepth = -0.2f;
            Tile.smithGrindDepth = 0.9f;
            Tile.ledgeGrindDepth = 9f;
            Tile.ledgeSmithGrindDepth = 9f;
            // SKI rolls on frame 0, the same frame it stands on.
            rollingFrame = 0;
            pushOffStartFrame = 6;
            standingStillFrame = 0;
            if (GlobalSettings.IsRetinaAspect() || GlobalSettings.IsIpadAspect())
            {
                theSkater.GetComponent<Renderer>().material.mainTexture = (Texture)Resources.Load("SkiFrames_HD", typeof(Texture));
            }
            else
            {
                theSkater.GetComponent<Renderer>().material.mainTexture = (Texture)Resources.Load("SkiFrames_SD", typeof(Texture));
            }
            // As with DISH, the start and finish lists serve as push-off and victory.
            pushOffFrames = SKI_startFrames;
            landSoftFrames = SKI_landSoftFrames;
            landHardFrames = SKI_landHardFrames;
            victoryFrames = SKI_finishFrames;
            pushSlowFrames = SKI_pushSlowFrames;
            pushMedFrames = SKI_pushMediumFrames;
            pushFastFrames = SKI_pushFastFrames;
        }
        else if (GlobalSettings.currentVehicleType == GlobalSettings.VehicleType.SNOWSKATE)
        {
            Tile.grindDepth = 0.25f;
            Tile.normalGrindDepth = -0.2f;
            Tile.smithGrindDepth = 0.9f;
            Tile.ledgeGrindDepth = 9f;
            Tile.ledgeSmithGrindDepth = 9f;
            // SNOWSKATE differs in all three frame numbers: 11, 8 and 112.
            rollingFrame = 11;
            pushOffStartFrame = 8;
            standingStillFrame = 112;
            if (GlobalSettings.IsRetinaAspect() || GlobalSettings.IsIpadAspect())
            {
                theSkater.GetComponent<Renderer>().material.mainTexture = (Texture)Resources.Load("SnowSkateFrames_HD", typeof(Texture));
            }
            else
            {
                theSkater.GetComponent<Renderer>().material.mainTexture = (Texture)Resources.Load("SnowSkateFrames_SD", typeof(Texture));
            }
            pushOffFrames = SNOWSKATE_pushOffFrames;
            landSoftFrames = SNOWSKATE_landSoftFrames;
            landHardFrames = SNOWSKATE_landHardFrames;
            victoryFrames = SNOWSKATE_victoryFrames;
            pushSlowFrames = SNOWSKATE_pushSlowFrames;
            pushMedFrames = SNOWSKATE_pushMediumFrames;
            pushFastFrames = SNOWSKATE_pushFastFrames;
        }
        else if (GlobalSettings.currentVehicleType == GlobalSettings.VehicleType.BMX)
        {
            // BMX sits deeper on normal grinds, at +0.45 instead of -0.2, while its ledge depths
            // of 0.9 and 2.3 are far below the 9 the other vehicles use.
            Tile.grindDepth = 0.45f;
            Tile.normalGrindDepth = 0.45f;
            Tile.smithGrindDepth = 2f;
            Tile.ledgeGrindDepth = 0.9f;
            Tile.ledgeSmithGrindDepth = 2.3f;
            rollingFrame = 0;
            // BMX starts its push-off at frame 14 and stands on frame 91 of its sheet.
            pushOffStartFrame = 14;
            standingStillFrame = 91;
            if (GlobalSettings.IsRetinaAspect() || GlobalSettings.IsIpadAspect())
            {
                theSkater.GetComponent<Renderer>().material.mainTexture = (Texture)Resources.Load("BMXFrames_HD", typeof(Texture));
            }
            else
            {
                theSkater.GetComponent<Renderer>().material.mainTexture = (Texture)Resources.Load("BMXFrames_SD", typeof(Texture));
            }
            pushOffFrames = BMX_pushOffFrames;
            landSoftFrames = BMX_landSoftFrames;
            landHardFrames = BMX_landHardFrames;
            victoryFrames = BMX_victoryFrames;
            // BMX has only two pedal lists, so the medium and fast pushes both play
            // BMX_pedalFastFrames.
            pushSlowFrames = BMX_pedalSlowFrames;
            pushMedFrames = BMX_pedalFastFrames;
            pushFastFrames = BMX_pedalFastFrames;
        }
        // By this point the vehicle's frame sheet, frame tables and standingStillFrame have all
        // been set.
        SetStandingPose();
        if (GlobalSettings.levelSelectMode)
        {
            // For example, a ride entered as DISH shows 5, and one entered as BLINGSON shows 10.
            livesTextMesh.text = string.Empty + GlobalSettings.levelSelectNumberOfLives;
        }
        // Captured after the trick text has been cleared and coloured, as the trick line's rest
        // position.
        tricksTextStartPosition = tricksTextMesh.transform.localPosition;
        // This persists the lives, score and checkpoint state set up above before play begins.
        GlobalSettings.SaveLevelSelectUserData();
        // These flags record which achievements this level already had before the ride, so they
        // can be told apart from ones earned during it.
        if (GlobalSettings.HasAchievement(GlobalSettings.levelSelectCurrentLocationNumber, GlobalSettings.levelSelectCurrentLevelNumber, GlobalSettings.ACHIEVE_TYPE_LIVES))
        {
            alreadyHadLives = true;
        }
        if (GlobalSettings.HasAchievement(GlobalSettings.levelSelectCurrentLocationNumber, GlobalSettings.levelSelectCurrentLevelNumber, GlobalSettings.ACHIEVE_TYPE_SCORE))
        {
            alreadyHadScore = true;
        }
        if (GlobalSettings.HasAchievement(GlobalSettings.levelSelectCurrentLocationNumber, GlobalSettings.levelSelectCurrentLevelNumber, GlobalSettings.ACHIEVE_TYPE_TOKENS))
        {
            alreadyHadTokens = true;
        }
        // The level number is sent as a string because the event parameters map string to string.
        System.Collections.Generic.Dictionary<string, string> eventParameters = new System.Collections.Generic.Dictionary<string, string>();
        // Level 7, for example, is sent as LEVEL_NUMBER = 7.
        eventParameters.Add("LEVEL_NUMBER", string.Empty + GlobalSettings.levelSelectCurrentLevelNumber);
        FlurryHelper.logEventWithParameters("PLAY_LEVEL", eventParameters, true);
    }
}
