/*
 * Runs the skater's per-frame game loop and the level lifecycle around it: ad callbacks that pause
 * or resume time, GUI show and hide by pushing parts far along z, the first-frame level setup with
 * per-location tile remapping, and the state dispatch between ready, trick tip, playing, finished
 * and game over. Update is the hub: it clamps the frame delta, lets a pending finish or an open
 * menu take the frame, and otherwise steps controls, movement, pickups, collision and rotation
 * before moving the camera and GUI with the skater. The other methods mostly read and write shared
 * fields such as currentGameState, currentMoveType, currTile, currentDelta and the timers, so
 * their order inside Update matters.
 */
using UnityEngine;

public partial class SkaterControl : MonoBehaviour 
{
	/// <summary>
	/// Called when the ad content fails. If the fallback is still allowed, the flag is cleared
	/// before showing the interstitial, so repeated error callbacks can start at most one fallback
	/// per allowance.
	/// </summary>
	private void upsightContentError(string placement, string error) {
		if ( AdHelper.AllowAdmobWaterfall ) {
			//Start Admob loading
			AdHelper.AllowAdmobWaterfall = false;
			AdHelper.AdmobShowInterstitial();
		}
	}
	
	/// <summary>
	/// Stopping timeScale freezes anything driven by Time.deltaTime while the content unit is on
	/// screen; upsightContentDismissed sets it back to 1.
	/// </summary>
	private void upsightContentShown(string placement) {
		//Pause game, since content unit is showing
		Time.timeScale = 0f;				
	}
	  
	/// <summary>
	/// The dismiss type picks the follow-up: a dismiss triggered by the content unit starts the
	/// interstitial fallback once, and a back-button dismiss marks the interstitial as shown and
	/// preloads the in-game popup content for players who have not purchased. Whatever branch runs,
	/// the fallback flag ends up false.
	/// </summary>
	private void upsightContentDismissed(string placementId, string dismissType) {
		Debug.Log("BHPlayHaven DISMISSED HERE:" + placementId);
		//Resume time if it was paused.
		Time.timeScale = 1f;
		//Check if PlayHaven had no content available to load and the Admob waterfall should trigger
		if(dismissType.Equals("contentunittriggereddismiss", System.StringComparison.OrdinalIgnoreCase))
		{
			Debug.Log("PlayHaven NO CONTENT HERE");
			// The flag is cleared before the call so a second callback in the same chain cannot
			// start another interstitial.
			if ( AdHelper.AllowAdmobWaterfall ) {
				AdHelper.AllowAdmobWaterfall = false;
				AdHelper.AdmobShowInterstitial();
			}
		}
		else if(dismissType.Equals("BackButton", System.StringComparison.OrdinalIgnoreCase))
		{
			GlobalSettings.interstitialHasShownOnce = true;
			
			// Preloading is skipped for players with a previous purchase.
			if(!GlobalSettings.HasPurchasedPreviously())
				Upsight.preloadContentRequest("ingamepopupmenu", null);
		}
		
		// Cleared again here so every dismiss, including ones matching neither branch, closes the
		// fallback window.
		AdHelper.AllowAdmobWaterfall = false;
	}
	
	/// <summary>
	/// Hides a GUI part by pushing it 9999999 units down z instead of disabling it. The threshold
	/// makes the call idempotent: at z = 0 the part moves to -9999999, and a second call sees z
	/// below -999999 and does nothing. A null transform is ignored.
	/// </summary>
	void HideGUIPart(Transform targetTransform) {
		if( targetTransform == null ) { return; }
		if( targetTransform.position.z > -999999.0f ) {
			targetTransform.position = new Vector3( targetTransform.position.x, targetTransform.position.y, targetTransform.position.z 
			- 9999999.0f );
		}
	}

	/// <summary>
	/// Inverse of HideGUIPart: only a part already pushed below -999999 is moved back up by the
	/// same 9999999, so z = -9999999 returns to 0, and a visible part is left where it is.
	/// </summary>
	void ShowGUIPart( Transform targetTransform ) {		
		if( targetTransform == null ) { return; }
		if( targetTransform.position.z < -999999.0f ) {
			targetTransform.position = new Vector3( targetTransform.position.x, targetTransform.position.y, targetTransform.position.z 
			+ 9999999.0f );
		}
	}
	
	/// <summary>
	/// Places the skater on the ground tile under its current position and then snaps camera, GUI
	/// and midground to it. FindCurrentTiles must run first because it sets currTile and,
	/// presumably, collisionPoint; with no tile found, only the camera part runs.
	/// </summary>
	void SnapSkaterToCurrentGroundTile() {
		FindCurrentTiles();
		if( currTile != null ) {
			// The slope at the contact point is applied as a negative z rotation, and
			// CheckCollision runs both before and after the rotation so the position is resolved
			// against the tile for the new orientation as well.
			float rotation = currTile.GetSlopeAtCollisionPoint(collisionPoint);
			currTile.CheckCollision( theSkater, collisionPoint, true );
			Quaternion rotQuaternion = Quaternion.Euler(new Vector3(0, 0, -rotation));
			theSkater.rotation = rotQuaternion;
			currTile.CheckCollision( theSkater, collisionPoint, true );
		}
		// The camera follows the skater by fixed offsets but keeps its own z.
		mainCamera.position = new Vector3(theSkater.position.x+mainCameraOffsetX, theSkater.position.y+mainCameraOffsetY , mainCamera.position.z);
		if( !showEndgameMenu ) {
			// The in-game GUI is recentred on the camera only when the endgame menu is not
			// showing, so an open menu is not dragged along.
			inGameGuiParent.position = new Vector3(mainCamera.position.x, mainCamera.position.y, inGameGuiParent.position.z);					
		}
		// The snapped camera position is stored as the new initial position and the animation
		// frame counter restarts at 0.
		mainCamInitPosition = mainCamera.position;				
		currentFrame = 0;
		UpdateMidgroundLayerPosition();				
	}

	void DebugAngleCode() {
		string angleStr = string.Empty;
		Vector2 pointA = new Vector2(300,200);
		Vector2 pointB = new Vector2(320,260);
		
		Vector3 xAxis = new Vector3(1,0,0);
		
		Vector3 pointAToB = new Vector3(pointB.x-pointA.x,pointB.y-pointA.y,0);
		
		float angle = Vector3.Angle(xAxis, pointAToB);		
		
	}
	/// <summary>
	/// True for the rolling, jumping and falling move types; every other move type gives false.
	/// </summary>
	bool IsInAir() {
		return (currentMoveType == MOVE_ROLLING  || currentMoveType == MOVE_JUMPING || currentMoveType == MOVE_FALLING);
	}
	/// <summary>
	/// On Android the back button arrives as KeyCode.Escape. With no menu open it opens the pause
	/// menu; with any menu open it leaves the level by loading the menu scene.
	/// </summary>
	void CheckAndroidBackButton() {
		//Set Android back button to pause
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(currentMenuMode == MENU_NONE)
				ShowEndgameMenu(MENU_PAUSE);
			else
				Application.LoadLevel(GlobalSettings.SCENE_MENU_B);
		}
	}
	
	void Update() 
	{
		// Checked first each frame so the back button works in every state, including while a menu
		// is up.
		CheckAndroidBackButton();
		// currentDelta is the step used by the game logic. The horn timer takes the raw deltaTime
		// before any clamping.
		currentDelta = Time.deltaTime;
		timeSinceCarHorn += Time.deltaTime;
		
		UpdateScrollingTrickText();
		// A long frame is capped at 0.04 s (25 fps), so a 0.1 s hitch advances the game by only
		// 0.04 s and the skater cannot jump through tiles in one step.
		if( currentDelta > 0.04 ) { currentDelta = 0.04f; }
		// A finish queued on the previous frame wins over everything else. After that an open
		// endgame menu, then an open in-game menu, takes the whole frame and the simulation below
		// does not run.
		if( finishNextFrame ) {
			finishNextFrame = false;
			OnReachedFinish();
		} else if( showEndgameMenu ) {	
			UpdateEndgameMenu();				
		} else if( showIngameMenu ) {	
			UpdateIngameMenu();
		} else {
			// One-time level setup on the first playable frame. In level-select mode the chosen
			// location and level replace the start values before the map loads, so LoadMap and the
			// tile remapping see the selected location.
			if( firstRun ) {
				if( GlobalSettings.levelSelectMode ) {
					locationNumberForObjects = GlobalSettings.levelSelectCurrentLocationNumber;
					levelNumberAtStart = GlobalSettings.levelSelectCurrentLevelNumber; 
					locationNumberAtStart = GlobalSettings.levelSelectCurrentLocationNumber;
				}
				// tileWidth and tileHeight are only valid after LoadMap, so they are copied right
				// after it.
				levelSetupScript.LoadMap();
				tileWidth = levelSetupScript.tileWidth;
				tileHeight = levelSetupScript.tileHeight;
				firstRun = false;
				mainCamera.position = new Vector3(theSkater.position.x+mainCameraOffsetX, theSkater.position.y+mainCameraOffsetY , mainCamera.position.z);
				if( !showEndgameMenu ) {
					inGameGuiParent.position = new Vector3(mainCamera.position.x, mainCamera.position.y, inGameGuiParent.position.z);					
				}
				UpdateMidgroundLayerPosition();				
				// When resuming, checkpoints up to and including the resume point are removed, and
				// the flag is cleared so this happens once.
				if( resumingGame ) {
					DeleteAllPriorCheckpointsInclusive();
					resumingGame = false;
				}
				// OnStartReady switches to GAME_STATE_READY and shows the level banner; ResetGame
				// runs after the tile remapping below.
				OnStartReady();
				// Locations 2, 3 and 4 overwrite selected entries of tileMappings with their own
				// tile variants, keyed by the same tile numbers as the level map. Entries not
				// listed keep their existing value, and any other location number leaves the table
				// untouched. Locations 2 and 3 also switch rails to the ledge sound.
				if( locationNumberForObjects == 2) {
					useLedgeSoundOnRails = true;
					
					tileMappings[29] = tile229;
					tileMappings[30] = tile230;
					tileMappings[31] = tile231;
					tileMappings[39] = tile239;			
					tileMappings[40] = tile240;
					tileMappings[61] = tile261;
					tileMappings[62] = tile262;
					tileMappings[72] = tile272;
					tileMappings[73] = tile273;
					tileMappings[74] = tile274;
					tileMappings[87] = tile287;
					tileMappings[104] = tile2104;
					
					tileMappings[13] = tile213;
					tileMappings[14] = tile214;
					tileMappings[34] = tile234;
					tileMappings[37] = tile237;
					tileMappings[38] = tile238;
					tileMappings[41] = tile241;
					tileMappings[42] = tile242;
					tileMappings[43] = tile243;
					tileMappings[46] = tile246;			
					tileMappings[47] = tile247;
					tileMappings[48] = tile248;
					tileMappings[49] = tile249;
					tileMappings[50] = tile250;			
					tileMappings[51] = tile251;
					tileMappings[52] = tile252;
					tileMappings[53] = tile253;
					tileMappings[54] = tile254;			
					tileMappings[55] = tile255;
					tileMappings[56] = tile256;
					tileMappings[57] = tile257;
					tileMappings[58] = tile258;			
					tileMappings[59] = tile259;			
					tileMappings[60] = tile260;
					tileMappings[63] = tile263;
					tileMappings[66] = tile266;
					tileMappings[67] = tile267;
					tileMappings[68] = tile268;			
					tileMappings[69] = tile269;
					tileMappings[70] = tile270;
					tileMappings[71] = tile271;
					tileMappings[75] = tile275;			
					tileMappings[76] = tile276;
					tileMappings[77] = tile277;
					tileMappings[78] = tile278;
					tileMappings[79] = tile279;			
					tileMappings[80] = tile280;			
					tileMappings[81] = tile281;
					tileMappings[82] = tile282;
					tileMappings[83] = tile283;
					tileMappings[84] = tile284;			
					tileMappings[85] = tile285;
					tileMappings[88] = tile288;
					tileMappings[89] = tile289;
					tileMappings[90] = tile290;
					tileMappings[91] = tile291;
					tileMappings[92] = tile292;
					tileMappings[93] = tile293;
					tileMappings[97] = tile297;		
					tileMappings[98] = tile298;
					tileMappings[103] = tile2103;
					tileMappings[109] = tile2109;
					tileMappings[111] = tile2111;
					tileMappings[112] = tile2112;
					tileMappings[113] = tile2113;
					tileMappings[114] = tile2114;
					tileMappings[115] = tile2115;
					tileMappings[116] = tile2116;
					tileMappings[117] = tile2117;
					tileMappings[118] = tile2118;
					tileMappings[119] = tile2119;
					tileMappings[120] = tile2120;
				} else if( locationNumberForObjects == 3) {
					useLedgeSoundOnRails = true;

					tileMappings[13] = tile313;
					tileMappings[14] = tile314;
					tileMappings[19] = tile319;
					tileMappings[20] = tile320;
					tileMappings[21] = tile321;
					tileMappings[28] = tile328;
					tileMappings[29] = tile329;
					tileMappings[30] = tile330;
					tileMappings[31] = tile331;			
					tileMappings[39] = tile339;			
					tileMappings[40] = tile340;	
					tileMappings[32] = tile332;
					tileMappings[33] = tile333;
					tileMappings[37] = tile337;
					tileMappings[38] = tile338;
					tileMappings[41] = tile341;
					tileMappings[42] = tile342;
					tileMappings[43] = tile343;
					tileMappings[46] = tile346;			
					tileMappings[47] = tile347;
					tileMappings[48] = tile348;
					tileMappings[49] = tile349;
					tileMappings[50] = tile350;			
					tileMappings[51] = tile351;
					tileMappings[52] = tile352;
					tileMappings[53] = tile353;
					tileMappings[54] = tile354;			
					tileMappings[55] = tile355;		
					tileMappings[62] = tile362;
					tileMappings[63] = tile363;
					tileMappings[66] = tile366;
					tileMappings[67] = tile367;
					tileMappings[68] = tile368;			
					tileMappings[69] = tile369;
					tileMappings[70] = tile370;
					tileMappings[71] = tile371;
					tileMappings[72] = tile372;			
					tileMappings[73] = tile373;			
					tileMappings[74] = tile374;
					tileMappings[75] = tile375;
					tileMappings[76] = tile376;
					tileMappings[77] = tile377;			
					tileMappings[78] = tile378;			
					tileMappings[79] = tile379;
					tileMappings[80] = tile380;
					tileMappings[81] = tile381;
					tileMappings[82] = tile382;			
					tileMappings[83] = tile383;			
					tileMappings[84] = tile384;
					tileMappings[85] = tile385;
					tileMappings[86] = tile386;
					tileMappings[87] = tile387;			
					tileMappings[88] = tile388;			
					tileMappings[89] = tile389;
					tileMappings[90] = tile390;
					tileMappings[91] = tile391;
					tileMappings[92] = tile392;			
					tileMappings[93] = tile393;			
					tileMappings[102] = tile3102;
					tileMappings[103] = tile3103;
					tileMappings[104] = tile3104;
					tileMappings[109] = tile3109;			
					tileMappings[110] = tile3110;
					tileMappings[111] = tile3111;
					tileMappings[112] = tile3112;
					tileMappings[113] = tile3113;			
					tileMappings[114] = tile3114;			
					tileMappings[115] = tile3115;
					tileMappings[116] = tile3116;
					tileMappings[117] = tile3117;
					tileMappings[118] = tile3118;			
					tileMappings[119] = tile3119;			
					tileMappings[120] = tile3120;
				} else if( locationNumberForObjects== 4) {
					tileMappings[13] = tile413;
					tileMappings[14] = tile414;	
					tileMappings[34] = tile434;
					tileMappings[37] = tile437;
					tileMappings[38] = tile438;
					tileMappings[41] = tile441;
					tileMappings[42] = tile442;
					tileMappings[43] = tile443;
					tileMappings[46] = tile446;			
					tileMappings[47] = tile447;
					tileMappings[48] = tile448;
					tileMappings[49] = tile449;
					tileMappings[50] = tile450;			
					tileMappings[51] = tile451;
					tileMappings[52] = tile452;
					tileMappings[53] = tile453;
					tileMappings[55] = tile455;			
					tileMappings[56] = tile456;
					tileMappings[57] = tile457;
					tileMappings[58] = tile458;
					tileMappings[59] = tile459;			
					tileMappings[60] = tile460;			
					tileMappings[61] = tile461;
					tileMappings[62] = tile462;
					tileMappings[67] = tile467;			
					tileMappings[68] = tile468;
					tileMappings[69] = tile469;
					tileMappings[81] = tile481;			
					tileMappings[82] = tile482;
					tileMappings[83] = tile483;
					tileMappings[88] = tile488;
					tileMappings[89] = tile489;			
					tileMappings[90] = tile490;
					tileMappings[91] = tile491;
					tileMappings[92] = tile492;
					tileMappings[102] = tile4102;			
					tileMappings[103] = tile4103;
					tileMappings[110] = tile4110;
					tileMappings[111] = tile4111;
					tileMappings[112] = tile4112;			
					tileMappings[113] = tile4113;			
					tileMappings[114] = tile4114;
					tileMappings[115] = tile4115;
					tileMappings[116] = tile4116;
					tileMappings[117] = tile4117;
					tileMappings[118] = tile4118;
					tileMappings[32] = tile432;
					tileMappings[54] = tile454;
					tileMappings[63] = tile463;
					tileMappings[66] = tile466;
					tileMappings[75] = tile475;
					tileMappings[77] = tile477;
					tileMappings[80] = tile480;
					tileMappings[84] = tile484;	
					tileMappings[85] = tile485;
					tileMappings[86] = tile486;
					tileMappings[87] = tile487;
					tileMappings[93] = tile493;
					tileMappings[104] = tile4104;
					tileMappings[109] = tile4109;
					tileMappings[120] = tile4120;
					tileMappings[119] = tile1;
				}
				ResetGame();			
			}
			// A pending trick tip switches the state to GAME_STATE_TRICK_TIP, stops sounds and
			// loads its panel texture by resource name. The push tip wins over the multi-trick
			// tip, and the grind panel is used when neither flag is set.
			if( showTrickTip ) {				
				currentGameState = GAME_STATE_TRICK_TIP;
				StopAllSounds();
				PlaySound(soundStar);			
				if( showingPushTrickTip ) {
					trickTipBackground.renderer.sharedMaterial.mainTexture = (Texture) Resources.Load("PUSH_BUTTON_TIP_PANEL", typeof(Texture));				
				} else if( showingMultiTrickTip ) {
					trickTipBackground.renderer.sharedMaterial.mainTexture = (Texture) Resources.Load("MULTI_TRICK_TIP_PANEL", typeof(Texture));				
				} else {
					trickTipBackground.renderer.sharedMaterial.mainTexture = (Texture) Resources.Load("GRIND_TIP_PANEL", typeof(Texture));
				}
				// The panel is centred on the camera at z -3.6, and the request flag is cleared so
				// the texture is loaded once per tip.
				trickTipBackground.position = new Vector3(mainCamera.position.x, mainCamera.position.y, -3.6f);
				showTrickTip = false;
			}
			// Any frame whose delta is still above maxDelta is treated as a zero step, so the
			// simulation does not advance on it.
			if( currentDelta > maxDelta ) { currentDelta = 0f; }
			// Finished, trick tip and ready states each run their own update and return, so the
			// simulation below is skipped. Game over calls UpdateGameOver and then continues into
			// the simulation.
			if( currentGameState == GAME_STATE_LEVEL_FINISHED ) {
				UpdateFinish();
				return;
			} else if( currentGameState == GAME_STATE_TRICK_TIP ) {
				// The tip timer uses the raw Time.deltaTime, so the delay is not shortened by the
				// 0.04 s clamp. Input is only polled once trickTipDelay has passed, which keeps a
				// held button from skipping the tip at once.
				trickTipTimer += Time.deltaTime;
				if( trickTipTimer > trickTipDelay ) {
					UpdateTrickTip();
				}
				return;
			} else if( currentGameState == GAME_STATE_READY ) {			
				UpdateReady();
				return;
			} else if( currentGameState == GAME_STATE_GAME_OVER ) {
				UpdateGameOver();	
			}
			// The first simulated frame starts the run with a push-off trick.
			if( !gameStarted ) {
				DoTrick(TRICK_PUSH_OFF);			
				gameStarted = true;			
			}				
			if(gameStarted)
			{
				// The order matters: input and movement first, then FindCurrentTiles so currTile
				// matches the new position, then pickups and collision, then rotation against the
				// tile just found.
				UpdateControls();				
				UpdateMovement();
				UpdateMovingObjects();
				UpdateCheckOutOfBounds();
				FindCurrentTiles();				
				UpdateDetectToken();
				UpdateDetectBoost();
				UpdateDetectStar();
				TestCollision();				
				if( currTile != null ) {					
					UpdateRotation(currTile);
				}
				prevSkaterPos = theSkater.position;			
				prevSkaterPosSet = true;
				// With no ground tile, a rolling or grinding skater starts falling, a falling or
				// jumping skater keeps rotating through the air by GetCurrentRotation, and a
				// slamming skater is set to rotation 0.
				if( currTile == null ) {					
					prevSkaterPos = theSkater.position;			
					prevSkaterPosSet = true;
					if( currentMoveType == MOVE_ROLLING || currentMoveType == MOVE_GRINDING) {						
						OnFallStart();
					} else if( currentMoveType == MOVE_FALLING || currentMoveType == MOVE_JUMPING ) {					
						Vector2 currentRotation = GetCurrentRotation();
						UpdateRotation(currentRotation.y, (int)currentRotation.x);					
						CheckForFallingTrickTips();
					} else if( currentMoveType == MOVE_SLAMMING ) {						
						UpdateRotation(0, 0);
					} else if( IsTricking() ) {						
					} 					
				}
				else if( !collisionLock ) {
					if( currentMoveType == MOVE_ROLLING || currentMoveType == MOVE_GRINDING) {
						OnFallStart();
					} 
				}
				if( currentMoveType == MOVE_SLAMMING ) {					
					UpdateSlam();
				}
				// Animation, trick display, flip and the level timer update after movement so they
				// use this frame's move type.
				UpdateSkaterFrames();
				UpdateTrickDisplay();
				UpdateFlip();
				UpdateTimer();
				// The finish is taken only while rolling, not while slamming, and only once,
				// because the state check excludes a level that is already finished.
				if( currentMoveType != MOVE_SLAMMING && CheckReachedFinish() && currentGameState != GAME_STATE_LEVEL_FINISHED && currentMoveType != MOVE_SLAMMING && currentMoveType == MOVE_ROLLING ) {
					OnReachedFinish();
					return;
				} else {
					// During a slam, checkpoints are not checked and the camera, GUI and midground
					// hold their positions.
					if( currentMoveType != MOVE_SLAMMING ) {
						CheckReachedCheckpoint();
					}
					if( currentMoveType != MOVE_SLAMMING ) {
						mainCamera.position = new Vector3(theSkater.position.x+mainCameraOffsetX, theSkater.position.y+mainCameraOffsetY , mainCamera.position.z);
						if( !showEndgameMenu ) {
							inGameGuiParent.position = new Vector3(mainCamera.position.x, mainCamera.position.y, inGameGuiParent.position.z);					
						}
						UpdateMidgroundLayerPosition();						
					} 
				}							
				// Sound dropouts are checked only with sound on and during live play with no menu.
				if( GlobalSettings.soundEnabled && currentGameState != GAME_STATE_LEVEL_FINISHED && !showEndgameMenu && !showIngameMenu ) {
					CheckForSoundDropouts();
				}
				// prevTile keeps this frame's tile for comparison on the next frame.
				CheckCachedButtonMoves();
				prevTile = currTile;
			}			
		}		
	}

	/// <summary>
	/// Appends one ghost sample of position, rotation, elapsed time and skater frame to the
	/// parallel GlobalSettings arrays. Recording stops silently once ghostFrameCount reaches the
	/// array length, while ghostRecordTimer keeps counting every call.
	/// </summary>
	void UpdateGhostRecord() {
		ghostRecordTimer += currentDelta;
		if( GlobalSettings.recordingGhost && !finishedLevel ) {
			if( GlobalSettings.ghostFrameCount < GlobalSettings.recordGhostPositions.Length ) {
				GlobalSettings.recordGhostPositions[GlobalSettings.ghostFrameCount] = theSkater.position;
				GlobalSettings.recordGhostRotations[GlobalSettings.ghostFrameCount] = theSkater.rotation;
				GlobalSettings.recordGhostTimeSlices[GlobalSettings.ghostFrameCount] = ghostRecordTimer;
				GlobalSettings.recordGhostFrameIndex[GlobalSettings.ghostFrameCount] = GlobalSettings.ghostSkaterFrame;
				GlobalSettings.ghostFrameCount++;
			}
		}
	}
	
	/// <summary>
	/// The victory or race-lost animation plays until currentFrame passes the length of the frame
	/// array for the outcome. Then, after finishDelay, the level-complete menu opens.
	/// </summary>
	void UpdateFinish() {
		if( (currentFrame >= victoryFrames.Length && !lostTheRace) || 
		     (currentFrame >= raceLostFrames.Length && lostTheRace) ) {			
			// The sync runs once. The time it blocks is measured with realtimeSinceStartup and
			// added to finishTimer, so the sync counts toward the finish delay; if the sync takes
			// 0.5 s and finishDelay is 2, only 1.5 s of frames remain.
			if( !calledSynchGC ) {
				// THIS MAKES IT TAKE AWHILE TO SHOW THE VICTORY SCREEN, BUT IF IT'S CALLED EARLIER,
				// THE IN-GAME VICTORY NUMBERS ARE OFF BECAUSE IT SYNCS AGAINST AN EARLIER VICTORY RECORD
				float prevSyncGC = Time.realtimeSinceStartup;					
				GlobalSettings.SynchAchievements();
				float afterSyncGC = Time.realtimeSinceStartup;
				float delayFromCalledGC = afterSyncGC - prevSyncGC;								
				calledSynchGC = true;
				finishTimer += delayFromCalledGC;
			}
			finishTimer+=currentDelta;
			if( finishTimer > finishDelay ) {
				finishTimer = 0f;
				ShowEndgameMenu(MENU_LEVEL_COMPLETE);
			}
		} else {
			UpdateSkaterFrames();
		}		
	}

	/// <summary>
	/// Samples eight points around the skater: four corners and four edge midpoints of a box of
	/// half-width skaterWidth/6 and half-height skaterHeight/3, all shifted up by half of
	/// GlobalSettings.tileWidth. Each point is converted to a tile index and checked against the
	/// level map.
	/// </summary>
	void UpdateDetectBoost() {
		float halfTileheight = GlobalSettings.tileWidth/2f;
		skaterCorners[0] = GetTileIndexByCoords(theSkater.position.x - GlobalSettings.skaterWidth/6f, theSkater.position.y + (GlobalSettings.skaterHeight/3f) + halfTileheight);
		skaterCorners[1] = GetTileIndexByCoords(theSkater.position.x + GlobalSettings.skaterWidth/6f, theSkater.position.y + (GlobalSettings.skaterHeight/3f) + halfTileheight);
		skaterCorners[2] = GetTileIndexByCoords(theSkater.position.x + GlobalSettings.skaterWidth/6f, theSkater.position.y - (GlobalSettings.skaterHeight/3f) + halfTileheight);
		skaterCorners[3] = GetTileIndexByCoords(theSkater.position.x - GlobalSettings.skaterWidth/6f, theSkater.position.y - (GlobalSettings.skaterHeight/3f) + halfTileheight);		
		skaterCorners[4] = GetTileIndexByCoords(theSkater.position.x - GlobalSettings.skaterWidth/6f, theSkater.position.y + halfTileheight);		
		skaterCorners[5] = GetTileIndexByCoords(theSkater.position.x, theSkater.position.y + (GlobalSettings.skaterHeight/3f) + halfTileheight);		
		skaterCorners[6] = GetTileIndexByCoords(theSkater.position.x + GlobalSettings.skaterWidth/6f, theSkater.position.y + halfTileheight);		
		skaterCorners[7] = GetTileIndexByCoords(theSkater.position.x, theSkater.position.y - (GlobalSettings.skaterHeight/3f) + halfTileheight);
		for( int pointIndex = 0; pointIndex < 8; pointIndex++ ) {		
			// levelMap is indexed [row, column], so x is compared with GetLength(1) and y with
			// GetLength(0); the separate negative check keeps indices at zero or above before the
			// float values are truncated to int.
			if( skaterCorners[pointIndex].x < levelSetupScript.levelMap.GetLength(1) && skaterCorners[pointIndex].y < levelSetupScript.levelMap.GetLength(0) ) {
				if( skaterCorners[pointIndex].x >= 0f && skaterCorners[pointIndex].y >= 0f ) {
					int hitTileNumber = levelSetupScript.levelMap[(int)skaterCorners[pointIndex].y, (int)skaterCorners[pointIndex].x];
					// A boost tile starts a boost only when none is running, so several sample
					// points on boost tiles in the same frame start it once.
					if( hitTileNumber == GlobalSettings.arrowBoostID && !boosting ) {					
						OnBoostStart();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// True when the given location and level are the ones selected and the saved completed count
	/// for that 1-based location is below the level number. For example, with 3 levels completed in
	/// location 2, level 4 gives true and level 3 gives false.
	/// </summary>
	bool StartedLevelFirstTime( int locationNumber, int levelNumber ) {
		if( GlobalSettings.levelSelectCurrentLevelNumber == levelNumber &&
		    GlobalSettings.levelSelectCurrentLocationNumber == locationNumber &&
		    GlobalSettings.numberOfLevelsCompleted[locationNumber-1] < levelNumber ) {
			return true;
		} else {			
			return false;
		}
	}
	
	void RegisterFlurryEvents() {
	}
	
	/// <summary>
	/// Same eight-point sampling as UpdateDetectBoost but with a wider box of half-width
	/// skaterWidth/3. Star tiles under any point are handed to TriggerTokenHit with their column
	/// and row, except while slamming.
	/// </summary>
	void UpdateDetectStar() {
		float halfTileheight = GlobalSettings.tileWidth/2f;
		skaterCorners[0] = GetTileIndexByCoords(theSkater.position.x - GlobalSettings.skaterWidth/3f, theSkater.position.y + (GlobalSettings.skaterHeight/3f) + halfTileheight);
		skaterCorners[1] = GetTileIndexByCoords(theSkater.position.x + GlobalSettings.skaterWidth/3f, theSkater.position.y + (GlobalSettings.skaterHeight/3f) + halfTileheight);
		skaterCorners[2] = GetTileIndexByCoords(theSkater.position.x + GlobalSettings.skaterWidth/3f, theSkater.position.y - (GlobalSettings.skaterHeight/3f) + halfTileheight);
		skaterCorners[3] = GetTileIndexByCoords(theSkater.position.x - GlobalSettings.skaterWidth/3f, theSkater.position.y - (GlobalSettings.skaterHeight/3f) + halfTileheight);		
		skaterCorners[4] = GetTileIndexByCoords(theSkater.position.x - GlobalSettings.skaterWidth/3f, theSkater.position.y + halfTileheight);		
		skaterCorners[5] = GetTileIndexByCoords(theSkater.position.x, theSkater.position.y + (GlobalSettings.skaterHeight/3f) + halfTileheight);		
		skaterCorners[6] = GetTileIndexByCoords(theSkater.position.x + GlobalSettings.skaterWidth/3f, theSkater.position.y + halfTileheight);		
		skaterCorners[7] = GetTileIndexByCoords(theSkater.position.x, theSkater.position.y - (GlobalSettings.skaterHeight/3f) + halfTileheight);
		for( int pointIndex = 0; pointIndex < 8; pointIndex++ ) {		
			if( skaterCorners[pointIndex].x < levelSetupScript.levelMap.GetLength(1) && skaterCorners[pointIndex].y < levelSetupScript.levelMap.GetLength(0) ) {
				if( skaterCorners[pointIndex].x >= 0f && skaterCorners[pointIndex].y >= 0f ) {
					int tileValue = levelSetupScript.levelMap[(int)skaterCorners[pointIndex].y, (int)skaterCorners[pointIndex].x];
					if( tileValue == GlobalSettings.starTokenID && currentMoveType != MOVE_SLAMMING) {					
						TriggerTokenHit((int)skaterCorners[pointIndex].x, (int)skaterCorners[pointIndex].y);					
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Same sampling as UpdateDetectStar, matched against collectTokenID, so regular tokens go
	/// through the same TriggerTokenHit path as stars.
	/// </summary>
	void UpdateDetectToken() {
		float halfTileheight = GlobalSettings.tileWidth/2f;
		skaterCorners[0] = GetTileIndexByCoords(theSkater.position.x - GlobalSettings.skaterWidth/3f, theSkater.position.y + (GlobalSettings.skaterHeight/3f) + halfTileheight);
		skaterCorners[1] = GetTileIndexByCoords(theSkater.position.x + GlobalSettings.skaterWidth/3f, theSkater.position.y + (GlobalSettings.skaterHeight/3f) + halfTileheight);
		skaterCorners[2] = GetTileIndexByCoords(theSkater.position.x + GlobalSettings.skaterWidth/3f, theSkater.position.y - (GlobalSettings.skaterHeight/3f) + halfTileheight);
		skaterCorners[3] = GetTileIndexByCoords(theSkater.position.x - GlobalSettings.skaterWidth/3f, theSkater.position.y - (GlobalSettings.skaterHeight/3f) + halfTileheight);		
		skaterCorners[4] = GetTileIndexByCoords(theSkater.position.x - GlobalSettings.skaterWidth/3f, theSkater.position.y + halfTileheight);		
		skaterCorners[5] = GetTileIndexByCoords(theSkater.position.x, theSkater.position.y + (GlobalSettings.skaterHeight/3f) + halfTileheight);		
		skaterCorners[6] = GetTileIndexByCoords(theSkater.position.x + GlobalSettings.skaterWidth/3f, theSkater.position.y + halfTileheight);		
		skaterCorners[7] = GetTileIndexByCoords(theSkater.position.x, theSkater.position.y - (GlobalSettings.skaterHeight/3f) + halfTileheight);
		for( int pointIndex = 0; pointIndex < 8; pointIndex++ ) {		
			if( skaterCorners[pointIndex].x < levelSetupScript.levelMap.GetLength(1) && skaterCorners[pointIndex].y < levelSetupScript.levelMap.GetLength(0) ) {
				if( skaterCorners[pointIndex].x >= 0f && skaterCorners[pointIndex].y >= 0f ) {				
					int tileValue = levelSetupScript.levelMap[(int)skaterCorners[pointIndex].y, (int)skaterCorners[pointIndex].x];
					if( tileValue == GlobalSettings.collectTokenID && currentMoveType != MOVE_SLAMMING ) {	
						TriggerTokenHit((int)skaterCorners[pointIndex].x, (int)skaterCorners[pointIndex].y);				
					}
				}
			}
		}
	}

	/// <summary>
	/// Polled only after the tip delay. A Fire1 press returns to playing, hides the panel,
	/// recentres the in-game GUI and plays the button sound.
	/// </summary>
	void UpdateTrickTip() {
		if( Input.GetButtonDown("Fire1") ) { // we press to skip
			currentGameState = GAME_STATE_PLAYING;
			HideGUIPart(trickTipBackground);
			inGameGuiParent.position = new Vector3(mainCamera.position.x, mainCamera.position.y, inGameGuiParent.position.z);
			PlaySound(soundMenuButtonHit);
			// The push tip only clears its flag. The multi-trick tip performs a trick on dismiss:
			// the slob grab on a snowboard, otherwise a random trick. The grind tip has no flag;
			// on location 1 level 2 it performs a backlip on a snowboard, otherwise a random
			// grind.
			if( showingPushTrickTip ) {
				showingPushTrickTip = false;
			} else if( showingMultiTrickTip ) {
				if( GlobalSettings.currentVehicleType == GlobalSettings.VehicleType.SNOWBOARD ) {
					DoTrick(TRICK_SNOWBOARD_SLOB_GRAB);
				} else {				
					DoRandomTrick();
				}
				showingMultiTrickTip = false;
			} else if( GlobalSettings.levelSelectCurrentLevelNumber == 2 &&
			    GlobalSettings.levelSelectCurrentLocationNumber == 1 ) {
				if( GlobalSettings.currentVehicleType == GlobalSettings.VehicleType.SNOWBOARD ) {
					DoTrick(TRICK_SNOWBOARD_BACKLIP);
				} else {
					DoRandomGrind();
				}
			}
		}		
	}
	
	/// <summary>
	/// Counts the clamped delta until readyDelay passes, then starts play and hides the four
	/// level-info texts that OnStartReady showed.
	/// </summary>
	void UpdateReady() {
		readyTimer+=currentDelta;
		if( readyTimer > readyDelay ) {
			readyTimer = 0f;
			currentGameState = GAME_STATE_PLAYING;		
			HideGUIPart(levelInfoText.transform);
			HideGUIPart(levelInfoShadowText.transform);	
			HideGUIPart(levelInfoSmallerText.transform);
			HideGUIPart(levelInfoSmallerShadowText.transform);
		}
	}
	
	/// <summary>
	/// Enters the ready state and fills the level banner. In the full or free-full build it shows
	/// the location text and "location-level". In lite mode the level is numbered across locations:
	/// if numberOfLevelsPerLocation_LITE were 2, location 3 level 2 shows as (3-1)*2+2 = 6.
	/// </summary>
	void OnStartReady() {
		currentGameState = GAME_STATE_READY;
		if( !GlobalSettings.liteMode || GlobalSettings.freeFullVersion ) {
			SetGuiLevelInfoText(GlobalSettings.GetLocationText(), "LEVEL: " + locationNumberAtStart + "-" + levelNumberAtStart);		
		} else {
			int actualLevelNumber = ((locationNumberAtStart-1)*GlobalSettings.numberOfLevelsPerLocation_LITE+levelNumberAtStart);
			// In lite mode location 4 is labelled as an in-app trial, with level 1 and other
			// levels given different trial titles.
			if( locationNumberAtStart == 4 ) {
				if( levelNumberAtStart == 1 ) {
					SetGuiLevelInfoText("IN-APP TRIAL: SNOW BMX", "LEVEL " + actualLevelNumber + "\n" + GlobalSettings.GetLocationText());
				} else {
					SetGuiLevelInfoText("IN-APP TRIAL: SLED", "LEVEL " + actualLevelNumber + "\n" + GlobalSettings.GetLocationText());
				}
			} else {
				SetGuiLevelInfoText("LEVEL " + actualLevelNumber, GlobalSettings.GetLocationText());
			}
			
		}
		// The texts are moved back from their hidden z here, and readyTimer restarts so
		// UpdateReady measures the full delay.
		ShowGUIPart(levelInfoText.transform);
		ShowGUIPart(levelInfoShadowText.transform);
		ShowGUIPart(levelInfoSmallerText.transform);
		ShowGUIPart(levelInfoSmallerShadowText.transform);		
		readyTimer = 0f;
	}

	/// <summary>
	/// Leaving the map past its last column counts as reaching the finish unless the skater is
	/// slamming. Passing the last row matches the outer test but triggers nothing here.
	/// </summary>
	void UpdateCheckOutOfBounds() {				
		if( GetCurrentTileIndex().x >= levelSetupScript.levelMap.GetLength(1) ||
		   GetCurrentTileIndex().y >= levelSetupScript.levelMap.GetLength(0) ) {			
			if( GetCurrentTileIndex().x >= levelSetupScript.levelMap.GetLength(1) ) {					
				if( currentMoveType != MOVE_SLAMMING ) {				
					OnReachedFinish();
				}
			}
		}	
	}

	/// <summary>
	/// Saves the current level as completed and unlocks the next one. In lite mode level 2 of
	/// locations 1 to 3 moves on to level 1 of the next location and unlocks it; level 2 of
	/// location 4 wraps back to 1-1 and sets the flags that return to the menu and show the
	/// full-screen buy prompt. Every other level only increments the selected level number.
	/// </summary>
	void MoveNextLevelLITE() {		
		GlobalSettings.SaveNumberOfLevelsCompleted(locationNumberAtStart, levelNumberAtStart);
		GlobalSettings.SaveNumberOfLevelsUnlocked(locationNumberAtStart, levelNumberAtStart+1);		

		if( locationNumberAtStart == 1 && levelNumberAtStart == 2 ) {
			GlobalSettings.levelSelectCurrentLevelNumber = 1;
			GlobalSettings.levelSelectCurrentLocationNumber = 2;
			backToMenuPanel = 1;
			GlobalSettings.SaveNumberOfLevelsUnlocked(locationNumberAtStart+1, 1);
		} else if( locationNumberAtStart == 2 && levelNumberAtStart == 2 ) {
			GlobalSettings.levelSelectCurrentLevelNumber = 1;
			GlobalSettings.levelSelectCurrentLocationNumber = 3;
			backToMenuPanel = 1;
			GlobalSettings.SaveNumberOfLevelsUnlocked(locationNumberAtStart+1, 1);
		} else if( locationNumberAtStart == 3 && levelNumberAtStart == 2 ) {
			GlobalSettings.levelSelectCurrentLevelNumber = 1;
			GlobalSettings.levelSelectCurrentLocationNumber = 4;
			backToMenuPanel = 1;
			GlobalSettings.SaveNumberOfLevelsUnlocked(locationNumberAtStart+1, 1);
		} else if( locationNumberAtStart == 4 && levelNumberAtStart == 2 ) {
			GlobalSettings.levelSelectCurrentLevelNumber = 1;
			GlobalSettings.levelSelectCurrentLocationNumber = 1;
			backToMenuPanel = 1;
			// Here no further location is unlocked; nextBackToMenu and showBuyNowFullScreen are
			// set instead.
			nextBackToMenu = true;
			GlobalSettings.showBuyNowFullScreen = true;
		} else {			
			GlobalSettings.levelSelectCurrentLevelNumber++;
		}		
	}
	
}
