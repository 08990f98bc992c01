/*
 * Drives the rider's trick animation, movement-state changes and tile collision response. DoTrick
 * is the single entry point for starting any trick, including pushes, landings and grinds; it
 * decides whether the request may replace or chain onto the current trick and adds scoring tricks
 * to the combo. Each frame, UpdateSkaterFrames dispatches on currentTrick to one of the
 * Update*Trick routines; these step currentFrame on a timer, set the sprite-sheet cell, and fire
 * OnPushStart or OnJumpStart at set frames. TestCollision resolves slams, boosts, falls and tile
 * contact in priority order and moves the rider between falling, jumping, grinding, rolling and
 * slamming. ResetGame, ResetMovingItems and UpdateSlam restore the level after a wipeout.
 */
using UnityEngine;
using System;

public partial class SkaterControl : MonoBehaviour
{
	void DoTrick(int trickType)
	{
		// Flip setup runs before any of the gating below, so a flip trick starts its rotation even
		// if the request is later rejected for combo purposes. A double back flip is the only case
		// with two rotations; front flips pass true to StartFlip.
		if(trickType == TRICK_SKI_DOUBLE_BACK_FLIP)
		{
			this.numberOfBackflipRotations = 2;
			this.backflipSpeed = this.doubleBackflipSpeed;
			this.StartFlip(false);
		}
		else
		if(trickType == TRICK_SNOWBOARD_BACK_FLIP || 
		   trickType == TRICK_SNOWSKATE_BACKFLIP ||
		   trickType == TRICK_SNOWBOARD_MISTY_FLIP ||
		   trickType == TRICK_SLED_BACK_FLIP ||
		   trickType == TRICK_SKI_BACK_FLIP ||
		   trickType == TRICK_BMX_BACKFLIP ||
		   trickType == TRICK_BMX_NOHANDS_FLIP)
		{
			this.numberOfBackflipRotations = 1;
			this.backflipSpeed = this.singleBackflipSpeed;
			this.StartFlip(false);	
		}
		else
		if(trickType == TRICK_SNOWBOARD_FRONT_FLIP || 
		   trickType == TRICK_SLED_FRONT_FLIP ||
		   trickType == TRICK_SKI_FRONT_FLIP ||
		   trickType == TRICK_BMX_FRONTFLIP)
		{
			this.numberOfBackflipRotations = 1;
			this.backflipSpeed = this.singleBackflipSpeed;
			this.StartFlip(true);	
		}
		
		// A grind trick is rejected when no grindable tile is in range or a grind trick is already
		// current, so grinds cannot be replaced by another grind through this path.
		if(IsGrindTrick(trickType))
		{
			if(!IsInRangeOfGrindableTile())
				return;
			
			if(IsGrindTrick(this.currentTrick))
				return;
			
			// Choosing any grind other than the default records a persistent flag in the global
			// settings.
			if(trickType != this.defaultGrindTrick)
			{
				GlobalSettings.customGrind = true;
				GlobalSettings.SaveCustomGrind();
			}
		}
		
		bool meaningfulTrick = false;
		
		// Pushing is only allowed with a tile underfoot and while not jumping, falling or
		// grinding; in any of those states the whole request is dropped.
		if(trickType == TRICK_PUSH)
		{
			if(this.currTile == null)
				return;
			
			if(this.currentMoveType == MOVE_JUMPING)
				return;
			
			if(this.currentMoveType == MOVE_FALLING)
				return;
			
			if(this.currentMoveType == MOVE_GRINDING)
				return;
		}
		
		// BMX picks the push animation by horizontal speed. With maximumSpeed 30, speeds below 10
		// use the slow frames, below 24 the medium frames, and anything faster the fast frames.
		// Every other vehicle always uses the medium frames.
		if(GlobalSettings.currentVehicleType == GlobalSettings.VehicleType.BMX)
		{
			if(this.moveVector.x < (maximumSpeed/3.0f))
			{
				this.pushFrames = this.pushSlowFrames;
			}	
			else
			if(this.moveVector.x < (maximumSpeed/1.25))
			{
				this.pushFrames = this.pushMedFrames;
			}
			else
			{
				this.pushFrames = this.pushFastFrames;	
			}
		}
		else
		{
			this.pushFrames = this.pushMedFrames;
		}
		
		// Chaining case: once the current trick has played past its combo frame, indexed by trick
		// id in trickComboFrames, and is still running, only a grind request may take over.
		if(this.currentFrame >= this.trickComboFrames[this.currentTrick] && IsTricking())
		{
			if(IsGrindTrick(trickType)) // link a grind trick after a different grind trick
			{
				this.prevTrick = this.currentTrick;
				// TrickFinished resets currentFrame to 0 and clears currentTrick, so the new trick
				// always starts its animation from the first frame.
				TrickFinished();
				this.currentTrick = trickType;
				
				if(!IsNonScoringTrick(trickType))
				{
					meaningfulTrick = true;
				}
			}
		}
		else // if the current trick has already finished
		if(!IsTricking())
		{
			// do different trick as last one
			if(this.currentTrick != trickType)
			{
				this.prevTrick = this.currentTrick;
				
				TrickFinished();
				this.currentTrick = trickType;
				
				// Push, push-off and landing tricks take over the animation but are never scored
				// and leave trickBufferAllowed as it is.
				if(!IsNonScoringTrick(trickType))
				{
					meaningfulTrick = true;
					this.trickBufferAllowed = false;
				}
				
			}
		}
		
		if(meaningfulTrick)
		{		
			Tile.grindDepth = Tile.normalGrindDepth;
			
			// Deep grind tricks use a smith depth that depends on whether the current tile is a
			// ledge.
			if(this.currTile != null && IsDeepGrindTrick(trickType))
			{
				if(this.currTile.IsLedge(theSkater))
				{
					Tile.grindDepth = Tile.ledgeSmithGrindDepth;
				}
				else
				{
					Tile.grindDepth = Tile.smithGrindDepth;
				}
			}
			
			Tile.grindDepth = Tile.normalGrindDepth;
			
			// Only scoring tricks reach the combo and update lastTrickTime.
			AddTrickToCombo(trickType);
			
			if(IsGrindTrick(trickType))
			{
				this.grindPoseBeforeGrind = true;
			}
			
			this.lastTrickTime = Time.time;
		}
	}
	
	/// <summary>
	/// Push, push-off and both landings animate like tricks but never count toward the combo.
	/// </summary>
	bool IsNonScoringTrick(int trickType)
	{
		return (trickType == TRICK_LAND_SOFT ||
				trickType == TRICK_LAND_HARD ||
				trickType == TRICK_PUSH ||
				trickType == TRICK_PUSH_OFF);
	}
	
	/// <summary>
	/// If a push ends while the push input is still cached, justFinishedPushing is set;
	/// UpdatePushTrick then does not snap back to the rolling frame.
	/// </summary>
	void TrickFinished()
	{
		
		// finish trick
		if(this.currentTrick == TRICK_PUSH && this.pushButtonCached)
		{
			this.justFinishedPushing = true;
		}
		
		this.currentFrame = 0;
		this.currentTrick = TRICK_NONE;
	}
	
	/// <summary>
	/// Boardslides, darkslide and backlip use the deeper smith grind depth in DoTrick and
	/// OnGrindStart.
	/// </summary>
	bool IsDeepGrindTrick(int trickType)
	{
		return (trickType == TRICK_SNOWBOARD_BOARDSLIDE ||
				trickType == TRICK_SNOWSKATE_BOARDSLIDE ||
				trickType == TRICK_SNOWSKATE_DARKSLIDE ||
				trickType == TRICK_SNOWBOARD_BACKLIP);
	}	
	
	/// <summary>
	/// Unlike the other updaters, this one never calls TrickFinished. Past the last frame it keeps
	/// showing the rolling frame while currentFrame keeps counting, so UpdateSkaterFrames can
	/// compare it against pushOffStartFrame.
	/// </summary>
	void UpdatePushOffTrick(int[] trickFrames)
	{
		frameTimer += this.currentDelta;
			
		if(frameTimer >= frameDelay)
		{
			frameTimer = 0.0f;
			
			if(currentFrame >= trickFrames.Length)
			{
				SetSkaterFrame(this.rollingFrame);
			}
			else
			{		
				SetSkaterFrame(trickFrames[currentFrame]);
			}
			
			currentFrame++;
		}	
		
	}
	
	/// <summary>
	/// Used for push, victory and race-lost animations. Reaching frame 1 calls OnPushStart, so all
	/// three request a forward boost unless the rider is slamming.
	/// </summary>
	void UpdatePushTrick(int[] trickFrames)
	{
		frameTimer += this.currentDelta;
			
		if(frameTimer >= frameDelay)
		{
			frameTimer = 0.0f;
			
			if(currentFrame == 1)
			{
				OnPushStart();
			}
			
			// After TrickFinished the increment below leaves currentFrame at 1 with no trick
			// current. DoTrick resets it through TrickFinished before the next trick starts.
			if(currentFrame >= trickFrames.Length)
			{
				TrickFinished();
				
				if(!this.justFinishedPushing)
				{
					SetSkaterFrame(this.rollingFrame);
				}
			}
			else
			{		
				SetSkaterFrame(trickFrames[currentFrame]);
			}
			
			currentFrame++;
		}	
		
	}
	
	void UpdateLandTrick(int[] trickFrames)
	{
		frameTimer += this.currentDelta;
			
		if(frameTimer >= frameDelay)
		{
			frameTimer = 0.0f;
			
			if(currentFrame >= trickFrames.Length)
			{
				TrickFinished();
				SetSkaterFrame(this.rollingFrame);
			}
			else
			{
				SetSkaterFrame(trickFrames[currentFrame]);
			}
			
			currentFrame++;
		}
	}
	
	/// <summary>
	/// contactFrame is the animation frame where the jump force is applied through OnJumpStart. The
	/// trick ends and returns to the rolling frame after the last frame.
	/// </summary>
	void UpdateJumpTrick(int[] trickFrames, int contactFrame)
	{
		frameTimer += this.currentDelta;
			
		if(frameTimer >= frameDelay)
		{
			frameTimer = 0.0f;
			
			if(currentFrame == contactFrame)
			{
				OnJumpStart();
			}
			
			if(currentFrame >= trickFrames.Length)
			{
				TrickFinished();
				SetSkaterFrame(rollingFrame);
			}
			else
			{		
				SetSkaterFrame(trickFrames[currentFrame]);
			}
			
			currentFrame++;
		}	
	}
	
	/// <summary>
	/// Link animations clamp at their last frame instead of finishing, so a grind pose is held
	/// until another path clears currentTrick, such as OnFallLand or a new trick in DoTrick.
	/// </summary>
	void UpdateLinkTrick(int[] trickFrames)
	{
		frameTimer += this.currentDelta;
			
		if(frameTimer >= frameDelay)
		{
			frameTimer = 0.0f;
			
			// The frame is drawn before the index is advanced and clamped, so currentFrame must
			// already be in range when this runs.
			SetSkaterFrame(trickFrames[currentFrame]);
			currentFrame++;
			
			if(currentFrame >= trickFrames.Length)
			{
				currentFrame = trickFrames.Length-1;
			}
		}
	}	

	/// <summary>
	/// Dispatch order matters. The default grind trick is checked before the jump checks, and
	/// IsJumpTrick is tested before IsGrindTrick, so an id listed as both animates as a jump. Any
	/// other non-empty trick just shows the rolling frame.
	/// </summary>
	void UpdateSkaterFrames()
	{
		if(currentTrick == TRICK_LAND_SOFT)
		{
			UpdateLandTrick(landSoftFrames);
		}
		else
		if(currentTrick == TRICK_LAND_HARD)
		{
			UpdateLandTrick(landHardFrames);
		}
		else
		if(currentTrick == TRICK_PUSH_OFF)
		{
			UpdatePushOffTrick(pushOffFrames);
			
			// The board is dropped only once, when the push-off animation reaches
			// pushOffStartFrame while still standing still.
			if(this.currentFrame == this.pushOffStartFrame)
			{
				if(this.standingStill)
				{
					DropBoardAndTakeOff();
				}
			}
		}
		else
		if(currentTrick == TRICK_VICTORY)
		{
			UpdatePushTrick(victoryFrames);
		}
		else
		if(currentTrick == TRICK_RACE_LOST)
		{
			UpdatePushTrick(raceLostFrames);
		}
		else
		if(currentTrick == TRICK_PUSH)
		{
			UpdatePushTrick(pushFrames);
		}
		else
		if(currentTrick == this.defaultGrindTrick)
		{
			UpdateLinkTrick(trickFrameIndexes[defaultGrindTrick]);
		}
		else
		if(currentTrick == this.defaultJumpTrick)
		{
			UpdateJumpTrick(trickFrameIndexes[defaultJumpTrick], contactFrameNumber);
		}
		else
		if(IsJumpTrick(currentTrick))
		{
			UpdateJumpTrick(trickFrameIndexes[currentTrick], contactFrameNumber);
		}
		else
		if(IsGrindTrick(currentTrick))
		{
			UpdateLinkTrick(trickFrameIndexes[currentTrick]);
		}
		else
		if(IsFlatTrick(currentTrick))
		{
			UpdateJumpTrick(trickFrameIndexes[currentTrick], contactFrameNumber);
		}
		else
		if(currentTrick != TRICK_NONE)
		{
			SetSkaterFrame(rollingFrame);
		}
		
	}

	/// <summary>
	/// Same cell mapping as SetSkaterFrame, applied to the ghost material.
	/// </summary>
	void SetGhostSkaterFrame(int newFrame)
	{
		int frameIndexX = 0;
		if(newFrame >= framesAcross)
		{
			frameIndexX = newFrame % framesAcross;
		}
		else
		{
			frameIndexX = newFrame;
		}
		// Row index is the integer quotient. With framesAcross 8 and frameFraction 0.125, frame 19
		// gives column 3 and row 2, so offset (0.375, 0.625). Rows are counted down from the top
		// of the texture because V is measured from the bottom.
		int frameIndexY = (int)(newFrame/(float)framesAcross);
		
		float texturePosX = frameIndexX*frameFraction;
		float texturePosY = frameIndexY*frameFraction;
		
		ghostSkaterFrames.mainTextureOffset = new Vector2(texturePosX, 1.0f-frameFraction-(texturePosY));
		ghostSkaterFrames.mainTextureScale = new Vector2(frameFraction, frameFraction);
	}
	
	void SetSkaterFrame(int newFrame)
	{
		// Every frame shown is published globally for the ghost rider.
		GlobalSettings.ghostSkaterFrame = newFrame;
		
		int frameIndexX = 0;
		if(newFrame >= framesAcross)
		{
			frameIndexX = newFrame % framesAcross;
		}
		else
		{
			frameIndexX = newFrame;
		}
		
		int frameIndexY = (int)(newFrame/(float)framesAcross);
		
		float texturePosX = frameIndexX*frameFraction;
		float texturePosY = frameIndexY*frameFraction;
		
		skaterFrames.mainTextureOffset = new Vector2(texturePosX, 1.0f-frameFraction-(texturePosY));
		skaterFrames.mainTextureScale = new Vector2(frameFraction, frameFraction);
	}
	
	void StopSound(GameObject soundSource)
	{
		soundSource.audio.Stop();
	}
	
	void SetAllSoundVolumes()
	{
	}
	
	void StopAllSounds()
	{
		StopSound(soundRolling);
		StopSound(soundRailGrind);
		StopSound(soundLedgeGrind);
		StopAllMovingObjectSounds();
	}
		
	/// <summary>
	/// Camera reset comes before the GUI parent is moved, because the GUI parent copies the
	/// camera's x and y while keeping its own z.
	/// </summary>
	void ResetGame()
	{	
		OnStartReady();
		
		HideGUIPart(GUI_bailedTransform);
		
		ResetJoystick();
		
		theSkater.rotation = Quaternion.Euler(0,0,0);
		
		mainCamera.position = cameraStartPos;
		inGameGuiParent.position = new Vector3(mainCamera.position.x, mainCamera.position.y, inGameGuiParent.position.z);
		
		// reset all local variables
		forwardBoost = false;
		collisionLock = false;
		boosting = false;
		preventJumpBoost = false;
		lastJumpWasInertia = false;
		grindPoseBeforeGrind = false;
		
		jumpTrickComboCount = 0;
		
		currentTrick = TRICK_NONE;
		
		moveVector.y = 0.0f;
		moveVector.x = 0.0f;
		
		slamTimer = 0.0f;
		gameOverTimer = 0.0f;
		readyTimer = 0.0f;
		finishTimer = 0.0f;
		
		if(GlobalSettings.levelSelectAutoMode && GlobalSettings.showControls)
		{
			ShowGUIPart(GUI_buttonTrickUpTransform);
			HideGUIPart(GUI_buttonTrickDownTransform);
		}

		if(GlobalSettings.showControls)
		{
			ShowGUIPart(GUI_buttonPushUpTransform);
			HideGUIPart(GUI_buttonPushDownTransform);
		}
		
		pushButtonDown = false;
		trickButtonDown = false;
		
		currentMoveType = MOVE_NONE;
		
		StopAllSounds();
		
		// Score and timer displays are refreshed after the trick display is flushed. The combo
		// list is cleared only after that.
		FlushDisplayTricks();
		currentFrame = 0;
		
		tricksTextMesh.text = string.Empty;
		
		// reset score
		UpdateCurrentScore();
		UpdateTimer();
		
		comboList.Clear();
		
		// SetStandingPose puts the rider in the push-off trick so the board drop happens from the
		// animation. SnapSkaterToCurrentGroundTile runs last, after position and state are reset.
		SetStandingPose();
		
		gameStarted = false;
		
		startedSwipe = false;
		
		SnapSkaterToCurrentGroundTile();
		UpdateMidgroundLayerPosition();
	}
	
	/// <summary>
	/// boulderList and boulderStartPositions are treated as parallel lists indexed by the
	/// start-position count. Location numbers 1 and 2 reset objects tagged boulder, and 4 resets
	/// objects tagged car.
	/// </summary>
	void ResetMovingItems()
	{
		// reset to spawn point
		for(int i=0; i<GlobalSettings.boulderStartPositions.Count; i++)
		{
			Transform boulderTransform = (Transform)GlobalSettings.boulderList[i];
			boulderTransform.position = (Vector3)GlobalSettings.boulderStartPositions[i];
			
			if(locationNumberForObjects == 1 || locationNumberForObjects == 2)
			{
				if(boulderTransform.tag.Equals("boulder"))
				{
					currentBoulder = (Boulder)boulderTransform.GetComponent(typeof(Boulder));
					currentBoulder.ResetPosition();
				}
			}
			if(locationNumberForObjects == 4)
			{
				if(boulderTransform.tag.Equals("car"))
				{
					currentCar = (Car)boulderTransform.GetComponent(typeof(Car));
					currentCar.ResetPosition();
				}
			}
		}
		
		// Saws, whale jumps, cliff hangers and whale spouts each return to their start and are
		// stopped, so they wait for their trigger again.
		for(int i=0; i<GlobalSettings.sawList.Count; i++)
		{
			Transform sawTransform = (Transform)GlobalSettings.sawList[i];
			sawScriptObject = (SawScript)sawTransform.GetComponent(typeof(SawScript));
			sawScriptObject.ResetPosition();
			sawScriptObject.SetMoving(false);
		}
		
		for(int i=0; i<GlobalSettings.whaleJumpList.Count; i++)
		{
			Transform whaleJumpTransform = (Transform)GlobalSettings.whaleJumpList[i];
			whaleJumpScriptObject = (WhaleJumpScript)whaleJumpTransform.GetComponent(typeof(WhaleJumpScript));
			whaleJumpScriptObject.ResetPosition();
			whaleJumpScriptObject.SetMoving(false);
		}
		
		for(int i=0; i<GlobalSettings.cliffHangerList.Count; i++)
		{
			Transform cliffHangerTransform = (Transform)GlobalSettings.cliffHangerList[i];
			cliffHangerScriptObject = (CliffHangerScript)cliffHangerTransform.GetComponent(typeof(CliffHangerScript));
			cliffHangerScriptObject.ResetPosition();
			cliffHangerScriptObject.SetMoving(false);
		}
		
		for(int i=0; i<GlobalSettings.whaleSpoutList.Count; i++)
		{
			Transform whaleSpoutTransform = (Transform)GlobalSettings.whaleSpoutList[i];
			whaleSpoutScriptObject = (WhaleSpoutScript)whaleSpoutTransform.GetComponent(typeof(WhaleSpoutScript));
			whaleSpoutScriptObject.ResetPosition();
			whaleSpoutScriptObject.SetMoving(false);	
		}
		
	}
	
	/// <summary>
	/// Resets currentFrame and move type first, then sets currentTrick to push-off and runs one
	/// frame update so the push-off timer starts from this state.
	/// </summary>
	void SetStandingPose()
	{
		currentFrame = 0;
		currentMoveType = MOVE_NONE;
		SetSkaterFrame(standingStillFrame);
		standingStill = true;
		
		// do this to prevent any link glitches from the push off pose
		currentTrick = TRICK_PUSH_OFF;
		
		UpdateSkaterFrames();
	}
	
	
	/// <summary>
	/// The trick tip is shown and saved only the first time a push-off completes. DoTrick with push
	/// then starts rolling with a push animation.
	/// </summary>
	void DropBoardAndTakeOff()
	{
		standingStill = false;
		currentMoveType = MOVE_ROLLING;
		
		// show trick tip
		if(!GlobalSettings.pushTrickTip)
		{
			// show tip if needed
			if(currentMoveType == MOVE_ROLLING)
			{
				GlobalSettings.pushTrickTip = true;
				GlobalSettings.SavePushTrickTip();
				
				showingPushTrickTip = true;
				showTrickTip = true;
			}
		}
		
		DoTrick(TRICK_PUSH);
		
		PlaySound(soundLand);
		PlaySound(soundRolling);
	}
	
	/// <summary>
	/// Outside level-select mode the rider's position is left unchanged.
	/// </summary>
	void SetSkaterPositionAtLastCheckpoint()
	{
		if(GlobalSettings.levelSelectMode)
		{
			theSkater.position = new Vector3(GlobalSettings.levelSelectCurrentCheckpointXPos, GlobalSettings.levelSelectCurrentCheckpointYPos, theSkater.position.z);
		}
	}
	
	/// <summary>
	/// Counts slamDelay seconds of slam time, then respawns at the checkpoint and resets the rider
	/// and moving objects. The game-over menu opens only when lives have reached zero. Nothing
	/// happens once the game is over.
	/// </summary>
	void UpdateSlam()
	{
		if(this.currentGameState == GAME_STATE_GAME_OVER)
			return;
		
		this.slamTimer +=  this.currentDelta;
		
		if(this.slamTimer >= this.slamDelay)
		{		
			slamTimer = 0;
			
			SetSkaterPositionAtLastCheckpoint();
			
			ResetGame();
			ResetMovingItems();
			
			if(GlobalSettings.levelSelectNumberOfLives == 0)
			{
				ShowEndgameMenu(MENU_GAME_OVER);
			}
		}
	}
	
	void OnFallStart()
	{
		collisionLock = false;
		boosting = false;
		
		// The trick buffer stays allowed only when the fall starts from grinding or rolling. It is
		// decided before currentMoveType changes.
		if(currentMoveType != MOVE_GRINDING && currentMoveType != MOVE_ROLLING)
		{
			this.trickBufferAllowed = false;
		}
		else
		{
			this.trickBufferAllowed = true;
		}
		
		// A slamming rider keeps the slam state. The collision lock, boost and buffer flags are
		// still cleared above.
		if(currentMoveType == MOVE_SLAMMING)
			return;
		
		currentMoveType = MOVE_FALLING;
		StopAllLoopingSounds();
		
		lastFallTime = Time.time;
	}
	
	void StopAllLoopingSounds()
	{
		if(soundLedgeGrind.audio.isPlaying)
			soundLedgeGrind.audio.Stop();
		
		if(soundRailGrind.audio.isPlaying)
			soundRailGrind.audio.Stop();
		
		if(soundRolling.audio.isPlaying)
			soundRolling.audio.Stop();
	}
	
	public void StopAllMovingObjectSounds()
	{
		if(soundEngine.audio.isPlaying)
			soundEngine.audio.Stop();
		
		if(soundBoulder.audio.isPlaying)
			soundBoulder.audio.Stop();
		
		if(soundSaw.audio.isPlaying)
			soundSaw.audio.Stop();
		
		if(soundWhaleSpout.audio.isPlaying)
			soundWhaleSpout.audio.Stop();
	}
	
	/// <summary>
	/// Linear scan of randomJumpTricks, with defaultJumpTrick also counted. IsGrindTrick works the
	/// same way with its own list and default; IsFlatTrick has no default entry.
	/// </summary>
	bool IsJumpTrick(int trickID)
	{
		for(int i=0; i<this.randomJumpTricks.Length; i++)
		{
			if(this.randomJumpTricks[i] == trickID)
			{
				return true;
			}
		}
		
		if(trickID == this.defaultJumpTrick)
			return true;
		
		return false;
	}
	
	bool IsGrindTrick(int trickID)
	{
		for(int i=0; i<this.randomGrindTricks.Length; i++)
		{
			if(this.randomGrindTricks[i] == trickID)
			{
				return true;
			}
		}
		
		if(trickID == this.defaultGrindTrick)
			return true;
		
		return false;
	}
	
	bool IsFlatTrick(int trickID)
	{
		for(int i=0; i<this.randomFlatTricks.Length; i++)
		{
			if(this.randomFlatTricks[i] == trickID)
			{
				return true;
			}
		}
		
		return false;
	}
	
	void OnJumpStart()
	{
		OnJumpStart(false);
	}

	/// <summary>
	/// Guards: no jump while boosting, while jump boost is prevented, or while slamming.
	/// </summary>
	void OnJumpStart(bool inertiaDrivenJump)
	{
		if(boosting)
			return;
		
		if(preventJumpBoost)
			return;
		
		if(currentMoveType == MOVE_SLAMMING)
			return;
		
		soundOllieHit.audio.volume = 0.7f;
		
		// After an inertia jump, another jump is allowed only while still inside
		// inertiaTrickJumpBuffer seconds of it.
		if(lastJumpWasInertia) // allow inertia jump to inertia jump
		{
			if(Time.time-lastInertiaJumpTime >= inertiaTrickJumpBuffer)
				return;
		}
		
		// Only one manual jump per airtime. jumpTrickComboCount is cleared in OnFallLand and
		// OnGrindStart, and inertia jumps do not increment it.
		if(this.jumpTrickComboCount > 0 && !this.lastJumpWasInertia)
		{
			return;
		}
		
		this.forwardBoost = false;
		if(inertiaDrivenJump)
		{
			lastInertiaJumpTime = Time.time;
			lastJumpWasInertia = true;
		}
		else
		{
			lastJumpWasInertia = false;		
		}
		
		StopSound(soundRolling);
		
		jumpStartPos = collisionPoint.position;
		moveVector.y = 0.0f;
		
		// Popping from a grind or mid-fall uses popGrindForce. A slow rider, below
		// popGrindForwardMomentumBoostStartThreshold, also gets a forward push.
		if(currentMoveType == MOVE_GRINDING || currentMoveType == MOVE_FALLING)
		{
			moveVector.y += popGrindForce;
			
			if(moveVector.x < popGrindForwardMomentumBoostStartThreshold)
			{
				moveVector.x += popGrindForwardMomentumBoost;
			}
		}
		else
		{
			moveVector.y += popNormalForce;
		}
		
		if(!inertiaDrivenJump)
		{
			jumpTrickComboCount ++;
		}
		
		// Uses the smallest of the rear slope, front slope and lastCollisionSlope. Missing tiles
		// contribute 0, so a positive slope never wins over 0.
		float slopeToUse = 0.0f;
		if(currTile != null || currRearTile != null)
		{
			float frontSlope = 0.0f;
			float rearSlope = 0.0f;
			
			if(currRearTile != null)
				rearSlope = currRearTile.GetSlopeAtCollisionPoint(rearCollisionPoint);
			
			if(currTile != null)
				frontSlope = currTile.GetSlopeAtCollisionPoint(collisionPoint);
			
			slopeToUse = Mathf.Min(rearSlope, frontSlope);
		}
		
		slopeToUse = Mathf.Min(slopeToUse, lastCollisionSlope);
		
		// Kicker boost for negative slopes on manual jumps. Slope is clamped at -45 and the speed
		// factor is at least 0.8. With slope -30, moveVector.x 15 and maximumSpeed 30, the factor
		// is 0.5, raised to 0.8, giving (30/45) * 0.8 ≈ 0.53 of maxKickerBoostForce.
		if(slopeToUse < 0.0f && !inertiaDrivenJump)
		{
			float slope = Mathf.Max(slopeToUse, -45.0f);
			float slopeX = Mathf.Min(moveVector.x, this.maximumSpeed) / this.maximumSpeed;
			
			slopeX = Mathf.Max(0.8f, slopeX);
			
			float forceToAdd = (slope/-45.0f)*slopeX*maxKickerBoostForce;
			forceToAdd = Mathf.Min(this.maxKickerBoostForce, forceToAdd);
			
			moveVector.y += forceToAdd;			
		}
		
		StopAllLoopingSounds();
	
		if(!inertiaDrivenJump)
		{	
			PlaySound(soundOllieHit);
		}
	
		currentMoveType = MOVE_JUMPING;
		collisionLock = false;
		lastJumpTime = Time.time;
	}
	
	/// <summary>
	/// Does nothing when sound is disabled, and never restarts a source that is already playing, so
	/// looping sounds can be requested every frame.
	/// </summary>
	void PlaySound(GameObject target)
	{
		if(!GlobalSettings.soundEnabled)
		{
			return;
		}
		
		if(!target.audio.isPlaying)
		{
			target.audio.Play();
		}
	}
	
	/// <summary>
	/// Pitch rises with horizontal speed around 25. At speed 50 the grind pitch is 1.2 and the
	/// rolling pitch 1.4; at speed 0 they are 0.8 and 0.6. Only the ledge or rail source matching
	/// the tile is changed, and only when a tile is present.
	/// </summary>
	void UpdateRollSoundPitch()
	{
		// modify sound pitch when grinding based on speed
		if(currentMoveType == MOVE_GRINDING)
		{
			float extraSpeed = moveVector.x - 25.0f;
			float grindSoundAdd = ((extraSpeed/25.0f)*0.2f);
			
			if(currTile != null)
			{
				if(currTile.IsLedge(theSkater) || useLedgeSoundOnRails)
				{
					soundLedgeGrind.audio.pitch = 1.0f + grindSoundAdd;
				}
				else
				{
					soundRailGrind.audio.pitch = 1.0f + grindSoundAdd;
				}
			}
		
		}
		else
		{
			float extraSpeed = moveVector.x - 25.0f;
			float rollSoundAdd = ((extraSpeed/25.0f)*0.4f);
			
			soundRolling.audio.pitch = 1.0f + rollSoundAdd;
		}
	}
	
	void OnFallLand()
	{
		// These combo and jump flags are cleared before the slamming check, so they reset even on
		// a slam landing.
		this.lastCollisionSlope = 0.0f;
		this.grindPoseBeforeGrind = false;
		this.jumpTrickComboCount = 0;
		this.preventJumpBoost = false;	
		this.lastJumpWasInertia = false;
		
		
		if(currentMoveType == MOVE_SLAMMING)
			return;
		
		forwardBoost = false;
		boosting = false;
		Tile.grindDepth = Tile.normalGrindDepth;
		
		currentTrick = TRICK_NONE;
		currentMoveType = MOVE_ROLLING;
		trickBufferAllowed = true;
		StopAllLoopingSounds();
		
		PlaySound(soundRolling);
		
		EndTrickCombo();
		
		// Flipping landings need currTile to be set. For a double flip, the rider's z rotation
		// must be within 20 degrees of 90 minus the slope; with slope 10 that is 60 to 100.
		// Outside that range the landing becomes a slam.
		if(isFlipping)
		{
			float slope = currTile.GetSlopeAtCollisionPoint(collisionPoint);			
			float rotationZ = theSkater.rotation.eulerAngles.z;
			
			// back flips need to land in the right place
			
			if(numberOfBackflipRotations > 1) // only for double back flip at the moment
			{
				float targetRotationZ = 90.0f - slope;
				if(rotationZ > (targetRotationZ+20.0f) || rotationZ < (targetRotationZ-20.0f))
				{
					StopFlip();
					OnSlamStart();
					return;
				}
			}
			
			
			StopFlip();
		}
		
		// Soft branch when vertical speed is above softLandingThreshold. On a non-negative slope,
		// vertical speed is converted to forward speed. For example, y -20 on a 45 slope adds 3 to
		// x. Slopes below -20 also scale both axes by 0.9.
		if(moveVector.y > softLandingThreshold)
		{
			if(moveVector.x < 0.0f)
				moveVector.x = 0.0f;
			
			float slope = currTile.GetSlopeAtCollisionPoint(collisionPoint);
			
			DoTrick(TRICK_LAND_SOFT);
			
			if(slope < 0.0f)
			{
				moveVector.x -= this.frictionLandSoft;
				
				moveVector.y = 0.0f;
				
				PlaySound(soundLand); // land normally on negative incline
				
				// incoming condition for wipeout, low speed vs -45
				if(slope < -20.0f)
				{
					moveVector.x *= 0.9f;
					moveVector.y *= 0.9f;
					
					// slow things down
				}
			}
			else
			{
				moveVector.x += (moveVector.y * (slope/45.0f)) * -0.15f;
				PlaySound(soundLand); // land normally on positive incline
			}
			
		}
		else // hard landing
		{
			
			// reduce x
			if(moveVector.x < 0.0f)
				moveVector.x = 0.0f;
			
			float slope = currTile.GetSlopeAtCollisionPoint(collisionPoint);
			
			if(slope < 0.0f) // hard land check
			{
				DoTrick(TRICK_LAND_HARD);
				
				// incoming condition for wipeout, low speed vs -45
				if(slope < -20.0f)
				{
					moveVector.x *= 0.9f;
					moveVector.y *= 0.9f;
					
					// slow things down
				}
				
				PlaySound(soundLand);
			}
			else
			{
				DoTrick(TRICK_LAND_SOFT);
				
				moveVector.x += (moveVector.y * (slope/45.0f)) * -0.3f; // add momentum up to 45 degrees
				PlaySound(soundLand);
			}
		}
		
		moveVector.y = 0.0f;
	
		// prevTrick is cleared only when the landing did not start a running trick.
		if(!IsTricking())
		{
			prevTrick = TRICK_NONE;
		}
		
		// The car horn is rate-limited by carHornDelay. timeSinceCarHorn is reset here and in
		// OnGrindStart.
		if(currTile.IsVehicle(theSkater) && timeSinceCarHorn > this.carHornDelay)
		{
			PlaySound(soundCarHorn);
			timeSinceCarHorn = 0.0f;
		}
		
	}
	
	/// <summary>
	/// Boost sets vertical speed outright and raises horizontal speed to at least
	/// popBoostMinXForce. The default jump trick is started before the state becomes jumping.
	/// </summary>
	void OnBoostStart()
	{
		if(currentMoveType == MOVE_SLAMMING)
			return;
		
		boosting = true;
		boostingCombo = true;
		
		moveVector.y = popBoostForce;
		
		moveVector.x = Mathf.Max(moveVector.x, popBoostMinXForce);
		
		StopAllLoopingSounds();
		
		PlaySound(soundBoost);
		
		DoTrick(this.defaultJumpTrick);
		
		currentMoveType = MOVE_JUMPING;
		collisionLock = false;
		
		boostEmitter.transform.position = theSkater.position;
		boostEmitter.Emit();
	}
	
	
	void OnSlamStart()
	{
		SubtractLife();
		
		currentMoveType = MOVE_SLAMMING;
		
		CancelCombo();
		
		// In level-select mode the slam count is saved and the user data is reloaded at once.
		if(GlobalSettings.levelSelectMode)
		{
			GlobalSettings.AddLevelSelectSlamCount();
			GlobalSettings.SaveLevelSelectUserData();
			GlobalSettings.LoadLevelSelectUserData();
		}
		
		UpdateCurrentScore();
		
		this.ResetTokens();
		
		ResetJoystick();
		
		if(GlobalSettings.levelSelectAutoMode)
		{
			ResetAutoModeButtons();
		}
		else
		{
			ResetManualModeButtons();	
		}
		
		StopAllSounds();
		
		if(GlobalSettings.screamEnabled)
			PlaySound(soundSlam);
		
		boosting = false;
	}
	
	void ResetManualModeButtons()
	{
		if(GlobalSettings.showControls)
		{
			ShowGUIPart(GUI_buttonPushUpTransform);
			HideGUIPart(GUI_buttonPushDownTransform);
		}
	}
	
	void ResetJoystick()
	{
		if(!GlobalSettings.levelSelectAutoMode)
		{
			if(GlobalSettings.showControls)
				GUI_joystickKnobTransform.localPosition = joystickKnobCenter;
		}
	}
	
	/// <summary>
	/// The flag resets run before the slamming check, as in OnFallLand. The speed adjustment and
	/// sound setup happen only on the transition into grinding.
	/// </summary>
	void OnGrindStart()
	{
		this.lastCollisionSlope = 0.0f;
		this.grindPoseBeforeGrind = false;
		this.preventJumpBoost = false;	
		this.lastJumpWasInertia = false;
		this.jumpTrickComboCount = 0;
		
		if(currentMoveType == MOVE_SLAMMING)
			return;
		
		trickBufferAllowed = true;
		
		if(currTile.IsVehicle(theSkater))
		{
			vehicleBonus = true;
		}
		
		if(currentMoveType != MOVE_GRINDING)
		{
			float slope = currTile.GetSlopeAtCollisionPoint(collisionPoint);
			
			// Up-slopes above 1 convert vertical speed into forward speed at a factor of 0.25 per
			// 25 units of slope. For example, y -10 on slope 25 adds 2.5. Flatter slopes use 0.03.
			// Both cases clamp x to at least minGrindSpeed and zero y.
			if(slope > 1.0f)
			{
				// decrease x motion based on upward slope at fixed rate
				moveVector.x +=  (moveVector.y * (slope/25.0f)) * -0.25f;
				
				
				if(moveVector.x < this.minGrindSpeed)
				{
					moveVector.x = this.minGrindSpeed;
				}
				
				moveVector.y = 0.0f;
			}
			else
			{
				moveVector.x +=  (moveVector.y * (slope/25.0f)) * -0.03f;
				
				moveVector.y = 0.0f;
				
				if(moveVector.x < this.minGrindSpeed)
				{
					moveVector.x = this.minGrindSpeed;
				}
			}
			
			// A grind trick already chosen in the air is kept; otherwise the default grind starts.
			if(!IsGrindTrick(this.currentTrick))
			{
				DoTrick(this.defaultGrindTrick);
			}
			
			currentMoveType = MOVE_GRINDING;
			
			soundRolling.audio.Stop();
			
			if(currTile != null)
			{
				if(currTile.IsLedge(theSkater))
				{
					StopAllLoopingSounds();
										
					if(useLedgeSoundOnRails)
					{
						PlaySound(soundLedgeGrind);
					}
					else
					{
						PlaySound(soundRailGrind);
						PlaySound(soundRailHit);
					}
					
					if(IsDeepGrindTrick(currentTrick))
					{
						Tile.grindDepth = Tile.ledgeSmithGrindDepth;
					}
					else
					{
						Tile.grindDepth = Tile.ledgeGrindDepth;
					}
					
					Tile.grindDepth = Tile.ledgeGrindDepth;
					
					if(currTile.IsVehicle(theSkater) && timeSinceCarHorn > this.carHornDelay)
					{
						PlaySound(soundCarHorn);
						timeSinceCarHorn = 0.0f;
					}
				}
				else
				{
					StopAllLoopingSounds();
					
					if(useLedgeSoundOnRails)
					{
						PlaySound(soundLedgeGrind);
					}
					else
					{
						PlaySound(soundRailGrind);
						PlaySound(soundRailHit);
					}

					// On rails, deep grind tricks use the smith depth and all others the normal
					// depth.
					Tile.grindDepth = Tile.normalGrindDepth;
					
					if(IsDeepGrindTrick(currentTrick))
					{
						Tile.grindDepth = Tile.smithGrindDepth;
					}
					else
					{
						Tile.grindDepth = Tile.normalGrindDepth;
					}
				}
								
				// Runs the tile's collision check again after the grind depth for this tile has
				// been chosen.
				currTile.CheckCollision(theSkater, collisionPoint, true);
			}
		}
		
		this.grindPoseBeforeGrind = false;
	}
	
	void OnPushStart()
	{
		if(this.currentMoveType == MOVE_SLAMMING)
			return;
		
		this.forwardBoostAmount = this.moveVector.x + this.pushBoostIncrease;
		this.forwardBoost = true;
	}
	
	bool CheckOutsideMinimumJumpDistance()
	{
		return false;
	}
	
	/// <summary>
	/// The trigger checks form a priority chain and only the first match acts. Head contact is
	/// checked before body contact for slams, then boost, then leaving a grind, then leaving a jump
	/// tile.
	/// </summary>
	void TestCollision()
	{
		skipCollisionTest = false;
		
		if(currentMoveType == MOVE_SLAMMING)
		{
			// no triggers while slamming
		}
		else
		if(currTile != null && currTile.CheckSlam(headCollisionPoint))
		{
			moveVector.x = 0.0f;
			moveVector.y = -15;
			OnSlamStart();
						
			skipCollisionTest = true;
		}
		else
		if(currTile != null && currTile.CheckSlam(collisionPoint))
		{
			moveVector.x = 0.0f;
			moveVector.y = -15;
			OnSlamStart();
			
			skipCollisionTest = true;
		}
		else
		if(currTile != null && currTile.CheckBoost(theSkater))
		{
			if(!boosting)
			{
				OnBoostStart();
			}
			skipCollisionTest = true;
		}
		else
		if(currTile != null && currentMoveType == MOVE_GRINDING && !(currTile.IsGrind(collisionPoint)))
		{		
			trickBufferAllowed = true;
			OnFallStart();
			
			skipCollisionTest = true;
		}
		else
		if(currTile != null && CheckForJumpTile())
		{
			skipCollisionTest = true;
		}
		
		
		// rider collision
		if((!skipCollisionTest && currentMoveType == MOVE_FALLING) || 
			currentMoveType == MOVE_GRINDING || 
			currentMoveType == MOVE_ROLLING || 
			(currentMoveType == MOVE_JUMPING && CheckOutsideMinimumJumpDistance())
		)
		{
			bool didCollide = false;
			
			currentSkaterPos = theSkater.position;
			
			if((currTile != null) &&
				(currentMoveType == MOVE_ROLLING || 
				currentMoveType == MOVE_GRINDING))
			{	
				didCollide = currTile.CheckCollision(theSkater, collisionPoint, true);
			}
			else
			if(currentMoveType == MOVE_FALLING && prevSkaterPosSet)
			{			
				int lerpSteps = 5;
				for(int loop = 0; loop <= lerpSteps; loop++)
				{
					Vector3 currentPos = Vector3.Lerp(prevSkaterPos, currentSkaterPos, (float)loop/(float)lerpSteps);
					theSkater.position = currentPos;
					
					FindCurrentTiles();
					
					if(currTile != null)
					{
						if(currTile.GetTileID() == 2119)
						{
							debuggingLerp = true;
						}
					}	
					
					if(currTile != null)
					{
						didCollide = currTile.CheckCollision(theSkater, collisionPoint, false);
					}
					
					if(didCollide)
					{
						break;
					}
				}
			
				if(!didCollide)
				{
					theSkater.position = currentSkaterPos;
					FindCurrentTiles();
				}
			}
			else
			if(currTile != null)
			{
				didCollide = currTile.CheckCollision(theSkater, collisionPoint, false);
			}
			
			// A grind surface starts a grind unless already grinding. Otherwise a falling or
			// jumping rider lands. A rolling rider only gains the collision lock.
			if(didCollide)
			{
				collisionLock = true;
				
				if(currTile.IsGrind(collisionPoint))
				{
					if(currentMoveType != MOVE_GRINDING)
					{
						OnGrindStart();
					}
				}
				else
				if(currentMoveType == MOVE_FALLING)
				{
					OnFallLand();
				}
				else
				if(currentMoveType == MOVE_JUMPING)
				{
					OnFallLand();
				}
				
			}
			else
			{
				collisionLock = false;
			}
		}
		
	}
	
	/// <summary>
	/// Leaving a jump tile for a tile with a different id starts a fall with the trick buffer
	/// allowed. Returns true so TestCollision skips its other checks.
	/// </summary>
	public bool CheckForJumpTile()
	{
		if(prevTile != null)
		{
			if(prevTile.IsJumpTile())
			{
				if(currTile != null)
				{
					if(currTile.GetTileID() != prevTile.GetTileID())
					{
						trickBufferAllowed = true;
						OnFallStart();
						return true;
					}
				}
			}
		}
		
		return false;
	}
}
