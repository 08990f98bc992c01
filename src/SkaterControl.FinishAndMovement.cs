/*
 * Runs the end-of-level flow and the per-frame skater physics for SkaterControl. When the finish
 * is reached, OnReachedFinish waits one call and then records scores, achievements, tokens and
 * lives in GlobalSettings. It fills in the completion text and hands off to MoveNextLevel, or its
 * LITE variant, which picks the next level or menu panel and saves that choice. UpdateMovement
 * applies friction, boost, gravity and slope forces to moveVector, clamps the result, moves the
 * skater and switches it into jumping or falling. The flip, sound, parallax, checkpoint and
 * GUI-anchoring helpers share the same instance fields and currentDelta.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public partial class SkaterControl : MonoBehaviour
{
	/// <summary>
	/// Saves the level just played as completed, unlocks the one after it, and then chooses where
	/// the player goes next. Locations and levels are 1-based. Setting backToMenuPanel together
	/// with nextBackToMenu sends the player to a menu panel. Every other path moves the
	/// level-select cursor instead.
	/// </summary>
	private void MoveNextLevel()
	{
		GlobalSettings.SaveNumberOfLevelsCompleted(this.locationNumberAtStart, this.levelNumberAtStart);
		GlobalSettings.SaveNumberOfLevelsUnlocked(this.locationNumberAtStart, this.levelNumberAtStart + 1);
		// On the last level of a location, the player goes to the next location's panel, or to
		// panel 4 after the final location.
		if (this.levelNumberAtStart == GlobalSettings.numberOfLevelsPerLocation)
		{
			if (this.locationNumberAtStart == GlobalSettings.numberOfLocations)
			{
				this.backToMenuPanel = 4;
				this.nextBackToMenu = true;
			}
			else
			{
				this.backToMenuPanel = this.locationNumberAtStart + 1;
				this.nextBackToMenu = true;
			}
		}
		else if (this.levelNumberAtStart == 5)
		{
			if (this.locationNumberAtStart < GlobalSettings.numberOfLocations)
			{
				// The array is indexed with locationNumberAtStart, and the unlock below targets
				// locationNumberAtStart + 1. Together they send the cursor to the next location,
				// at the level after its completed count. For example, a count of 2 lands on level
				// 3.
				if (GlobalSettings.numberOfLevelsCompleted[this.locationNumberAtStart] < 5)
				{
					GlobalSettings.levelSelectCurrentLevelNumber = GlobalSettings.numberOfLevelsCompleted[this.locationNumberAtStart] + 1;
					GlobalSettings.levelSelectCurrentLocationNumber++;
					GlobalSettings.SaveNumberOfLevelsUnlocked(this.locationNumberAtStart + 1, 1);
				}
				else
				{
					GlobalSettings.levelSelectCurrentLevelNumber++;
				}
			}
			else if (!GlobalSettings.reachedTourEnd)
			{
				GlobalSettings.SetReachedTourEnd();
				if (GlobalSettings.numberOfLevelsCompleted[0] < GlobalSettings.numberOfLevelsPerLocation)
				{
					this.backToMenuPanel = 1;
					this.nextBackToMenu = true;
				}
				else if (GlobalSettings.numberOfLevelsCompleted[1] < GlobalSettings.numberOfLevelsPerLocation)
				{
					this.backToMenuPanel = 2;
					this.nextBackToMenu = true;
				}
				else if (GlobalSettings.numberOfLevelsCompleted[2] < GlobalSettings.numberOfLevelsPerLocation)
				{
					this.backToMenuPanel = 3;
					this.nextBackToMenu = true;
				}
				else if (GlobalSettings.numberOfLevelsCompleted[3] < GlobalSettings.numberOfLevelsPerLocation)
				{
					this.backToMenuPanel = 4;
					GlobalSettings.levelSelectCurrentLevelNumber++;
				}
			}
			else
			{
				GlobalSettings.levelSelectCurrentLevelNumber++;
			}
		}
		else if (this.locationNumberAtStart < GlobalSettings.numberOfLocations)
		{
			// This branch runs only for levels that are neither 5 nor the last, so the second test
			// holds only for levels from 6 up to one below numberOfLevelsPerLocation.
			if (GlobalSettings.numberOfLevelsCompleted[this.locationNumberAtStart] < 5 && this.levelNumberAtStart >= 5)
			{
				GlobalSettings.levelSelectCurrentLevelNumber = GlobalSettings.numberOfLevelsCompleted[this.locationNumberAtStart] + 1;
				GlobalSettings.levelSelectCurrentLocationNumber++;
				GlobalSettings.SaveNumberOfLevelsUnlocked(this.locationNumberAtStart + 1, 1);
			}
			else
			{
				GlobalSettings.levelSelectCurrentLevelNumber++;
			}
		}
		else
		{
			GlobalSettings.levelSelectCurrentLevelNumber++;
		}
		// The updated cursor is saved whichever branch ran.
		GlobalSettings.SaveLevelSelectUserData();
	}

	/// <summary>
	/// Takes the base angle from the slope under the rear contact, then the front contact, and uses
	/// 0 when neither tile is set. UpdateFlip measures progress from this angle.
	/// </summary>
	private void StartFlip(bool isForwardFlip)
	{
		this.forwardFlipping = isForwardFlip;
		if (this.currRearTile != null)
		{
			this.startRotation = this.currRearTile.GetSlopeAtCollisionPoint(this.rearCollisionPoint);
		}
		else if (this.currTile != null)
		{
			this.startRotation = this.currTile.GetSlopeAtCollisionPoint(this.collisionPoint);
		}
		else
		{
			this.startRotation = 0f;
		}
		this.rotationAmount = 0f;
		this.isFlipping = true;
	}

	/// <summary>
	/// Restores single-rotation defaults, so the next flip starts with one rotation at
	/// singleBackflipSpeed.
	/// </summary>
	private void StopFlip()
	{
		this.isFlipping = false;
		this.rotationAmount = 0f;
		this.numberOfBackflipRotations = 1;
		this.backflipSpeed = this.singleBackflipSpeed;
	}

	/// <summary>
	/// A backflip ends 60 degrees short of its full turns, and a forward flip completes them. For
	/// example, with one rotation and startRotation 0, a backflip stops once rotationAmount passes
	/// 300.
	/// </summary>
	private void UpdateFlip()
	{
		if (this.isFlipping)
		{
			float stopShortDegrees = 60f;
			if (this.forwardFlipping)
			{
				stopShortDegrees = 0f;
			}
			float rotationStep = this.backflipSpeed * this.currentDelta;
			// The test uses the amount from before this frame's step, and the step below is still
			// applied on the frame that stops.
			if (this.rotationAmount - this.startRotation > this.numberOfBackflipRotations * 360 - stopShortDegrees)
			{
				this.StopFlip();
			}
			this.rotationAmount += rotationStep;
			if (this.forwardFlipping)
			{
				// Forward flips turn the skater clockwise (negative z); backflips turn it
				// counter-clockwise.
				this.theSkater.Rotate(0f, 0f, -rotationStep);
			}
			else
			{
				this.theSkater.Rotate(0f, 0f, rotationStep);
			}
		}
	}

	/// <summary>
	/// The first call only sets lastFrameBeforeFinish and finishNextFrame and then returns. All of
	/// the finishing work happens on the next call.
	/// </summary>
	private void OnReachedFinish()
	{
		if (!this.lastFrameBeforeFinish)
		{
			this.lastFrameBeforeFinish = true;
			this.finishNextFrame = true;
			return;
		}
		GlobalSettings.levelsCompleteThisSession++;
		this.finishedLevel = true;
		this.popupTextScoreMesh.text = string.Empty + GlobalSettings.levelSelectCurrentScore;
		this.popupTextScoreShadowMesh.text = this.popupTextScoreMesh.text;
		// The stored high score is read here, before the update below, so the popup shows the best
		// score from before this run.
		this.popupTextHighScoreMesh.text = string.Empty + GlobalSettings.GetHighScoreForLocationAndLevel(GlobalSettings.levelSelectCurrentLocationNumber, GlobalSettings.levelSelectCurrentLevelNumber);
		this.popupTextHighScoreShadowMesh.text = this.popupTextHighScoreMesh.text;
		FlurryHelper.endTimedEvent("PLAY_LEVEL");
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("LEVEL_NUMBER", string.Empty + GlobalSettings.levelSelectCurrentLevelNumber);
		FlurryHelper.logEventWithParameters("FINISHED_LEVEL", parameters, false);
		if (GlobalSettings.levelSelectAutoMode)
		{
			this.ResetAutoModeButtons();
		}
		else
		{
			this.ResetManualModeButtons();
			this.ResetJoystick();
		}
		if (GlobalSettings.levelSelectMode)
		{
			// The level token count is copied before it is cleared further down. The five-token
			// check and later screens read this copy.
			GlobalSettings.levelSelectLastTokenCount = GlobalSettings.levelSelectTokensCollectedLevel;
		}
		if (GlobalSettings.levelSelectCurrentScore > GlobalSettings.GetHighScoreForLocationAndLevel(GlobalSettings.levelSelectCurrentLocationNumber, GlobalSettings.levelSelectCurrentLevelNumber))
		{
			GlobalSettings.SetHighScoreForLocationAndLevel(GlobalSettings.levelSelectCurrentLocationNumber, GlobalSettings.levelSelectCurrentLevelNumber, (int)GlobalSettings.levelSelectCurrentScore);
		}
		if (GlobalSettings.levelSelectMode)
		{
			// The level's own score is the cumulative score minus the score at level start; for
			// example, 1800 - 1200 gives 600. The target comes from a table indexed [location - 1,
			// level - 1].
			int scoreThisLevel = (int)GlobalSettings.levelSelectCurrentScore - GlobalSettings.levelSelectLevelStartScore;
			int scoreToBeat = GlobalSettings.levelScoresToBeat[GlobalSettings.levelSelectCurrentLocationNumber - 1, GlobalSettings.levelSelectCurrentLevelNumber - 1];
			if (GlobalSettings.liteMode && !GlobalSettings.freeFullVersion)
			{
				scoreToBeat = GlobalSettings.levelScoresToBeat_LITE[GlobalSettings.levelSelectCurrentLocationNumber - 1, GlobalSettings.levelSelectCurrentLevelNumber - 1];
			}
			if (scoreThisLevel >= scoreToBeat)
			{
				GlobalSettings.AddLevelAchievement(GlobalSettings.levelSelectCurrentLocationNumber, GlobalSettings.levelSelectCurrentLevelNumber, GlobalSettings.ACHIEVE_TYPE_SCORE);
				this.achievedScore = true;
			}
		}
		int levelOnlyScore = 0;
		if (GlobalSettings.levelSelectMode)
		{
			levelOnlyScore = (int)GlobalSettings.levelSelectCurrentScore - GlobalSettings.levelSelectLevelStartScore;
		}
		if (GlobalSettings.levelSelectMode && GlobalSettings.levelSelectLastTokenCount >= 5)
		{
			GlobalSettings.AddLevelAchievement(GlobalSettings.levelSelectCurrentLocationNumber, GlobalSettings.levelSelectCurrentLevelNumber, GlobalSettings.ACHIEVE_TYPE_TOKENS);
			this.achievedTokens = true;
		}
		if (GlobalSettings.levelSelectMode)
		{
			// Finishing a level adds a life, moves the level's tokens into the running total, and
			// clears the checkpoint so the next level starts from its beginning.
			GlobalSettings.levelSelectNumberOfLives++;
			GlobalSettings.levelSelectTokensCollectedTotal += GlobalSettings.levelSelectTokensCollectedLevel;
			GlobalSettings.levelSelectTokensCollectedLevel = 0;
			GlobalSettings.levelSelectCurrentCheckpointXPos = 0f;
			GlobalSettings.levelSelectCurrentCheckpointYPos = 0f;
			GlobalSettings.SaveLevelSelectScore();
		}
		if (this.achievedLives && GlobalSettings.levelSelectMode)
		{
			GlobalSettings.AddLevelAchievement(GlobalSettings.levelSelectCurrentLocationNumber, GlobalSettings.levelSelectCurrentLevelNumber, GlobalSettings.ACHIEVE_TYPE_LIVES);
		}
		this.StopAllSounds();
		this.PlaySound(this.soundOllieHit);
		this.boosting = false;
		// The state changes before the victory trick starts, so the rest of the code treats the
		// level as finished from this point on.
		this.currentGameState = this.GAME_STATE_LEVEL_FINISHED;
		this.TrickFinished();
		this.DoTrick(this.TRICK_VICTORY);
		this.SetGuiLevelInfoText("LEVEL COMPLETE!", string.Empty);
		this.ShowGUIPart(this.levelInfoText.transform);
		this.ShowGUIPart(this.levelInfoShadowText.transform);
		this.ShowGUIPart(this.levelInfoSmallerText.transform);
		this.ShowGUIPart(this.levelInfoSmallerShadowText.transform);
		if (!GlobalSettings.liteMode || GlobalSettings.freeFullVersion)
		{
			this.SetGuiLevelInfoText("LEVEL " + this.locationNumberAtStart + "-" + this.levelNumberAtStart + " COMPLETE!", string.Empty);
		}
		else
		{
			// The lite build numbers levels continuously across locations. For example, with 4
			// lite levels per location, location 2 level 3 is shown as level 7.
			int actualLevelNumber = (this.locationNumberAtStart - 1) * GlobalSettings.numberOfLevelsPerLocation_LITE + this.levelNumberAtStart;
			this.SetGuiLevelInfoText("LEVEL " + actualLevelNumber + " COMPLETE!", string.Empty);
		}
		// Finishing the last level of location 4 turns on the credits, and also the upsell screen
		// if the pack has not been bought.
		if (this.levelNumberAtStart == GlobalSettings.numberOfLevelsPerLocation && this.locationNumberAtStart == 4)
		{
			this.showCredits = true;
			if (!GlobalSettings.purchasedProPack)
			{
				GlobalSettings.showProPackBuyNowFullScreen = true;
			}
		}
		else if (GlobalSettings.levelSelectCurrentLocationNumber == 4 && GlobalSettings.levelSelectCurrentLevelNumber == 5 && !GlobalSettings.purchasedProPack && !GlobalSettings.HasShownProPackPurchasePreviously())
		{
			// This upsell is shown once only: the flag is saved, and the menu scene loads straight
			// away.
			GlobalSettings.showProPackBuyNowFullScreen = true;
			GlobalSettings.SetHasShownProPackPurchasePreviously();
			Application.LoadLevel(GlobalSettings.SCENE_MENU_A);
		}
		// The share message is built here and cut to 140 characters further down.
		GlobalSettings.twitterMessage = "I just finished level " + this.locationNumberAtStart + "-" + this.levelNumberAtStart + " of the game Stick Rider http://game-download.example/getit ";
		// achievementCount makes the sound play only for the first achievement. Each achievement
		// appends a line to the smaller text. A lastPlayGot flag is set only when that achievement
		// was not already held.
		int achievementCount = 0;
		if (this.achievedScore)
		{
			this.SetGuiLevelInfoSubText("HIGH SCORE ACHIEVEMENT!\n", true);
			if (achievementCount == 0)
			{
				this.PlaySound(this.soundAchievement);
			}
			if (!this.alreadyHadScore)
			{
				GlobalSettings.lastPlayGotScoreAchievement = true;
			}
			achievementCount++;
		}
		if (this.achievedTokens)
		{
			this.SetGuiLevelInfoSubText("ALL TOKENS ACHIEVEMENT!\n", true);
			if (achievementCount == 0)
			{
				this.PlaySound(this.soundAchievement);
			}
			if (!this.alreadyHadTokens)
			{
				GlobalSettings.lastPlayGotTokensAchievement = true;
			}
			achievementCount++;
		}
		if (this.achievedLives)
		{
			this.SetGuiLevelInfoSubText("NO SLAMS ACHIEVEMENT!\n", true);
			if (achievementCount == 0)
			{
				this.PlaySound(this.soundAchievement);
			}
			if (!this.alreadyHadLives)
			{
				GlobalSettings.lastPlayGotLivesAchievement = true;
			}
			achievementCount++;
		}
		// The level-only score is 0 outside level-select mode, and it is recorded and saved either
		// way.
		GlobalSettings.lastLevelOnlyScore = levelOnlyScore;
		GlobalSettings.AddLevelScore(GlobalSettings.levelSelectCurrentLocationNumber, GlobalSettings.levelSelectCurrentLevelNumber, levelOnlyScore);
		GlobalSettings.SaveAchievements();
		GlobalSettings.SaveLevelScores();
		GlobalSettings.lastPlayAchievementCount = achievementCount;
		if (GlobalSettings.twitterMessage.Length > 140)
		{
			GlobalSettings.twitterMessage = GlobalSettings.twitterMessage.Substring(0, 140);
		}
		// Progression runs after all scores are saved. The lite rules apply only when the full
		// version is not unlocked.
		if (GlobalSettings.liteMode && !GlobalSettings.freeFullVersion)
		{
			this.MoveNextLevelLITE();
		}
		else
		{
			this.MoveNextLevel();
		}
		// Tokens are cleared again, and the cursor and the menu panel (the current location
		// number) are saved before the per-level values are reset.
		if (GlobalSettings.levelSelectMode)
		{
			GlobalSettings.levelSelectTokensCollectedLevel = 0;
			GlobalSettings.SaveLevelSelectUserData();
			GlobalSettings.SaveMenuCurrentPanel(GlobalSettings.levelSelectCurrentLocationNumber);
			GlobalSettings.ResetLevelSelectLevelValues();
		}
	}

	/// <summary>
	/// Resets score, lives and level tokens to their starting values and saves all three, so the
	/// next run starts fresh.
	/// </summary>
	private void OnGameOver()
	{
		this.currentGameState = this.GAME_STATE_GAME_OVER;
		this.SetGuiLevelInfoText("GAME OVER!", string.Empty);
		this.ShowGUIPart(this.levelInfoText.transform);
		this.ShowGUIPart(this.levelInfoShadowText.transform);
		GlobalSettings.levelSelectCurrentScore = 0f;
		GlobalSettings.levelSelectNumberOfLives = GlobalSettings.initNumberOfLives;
		GlobalSettings.levelSelectTokensCollectedLevel = 0;
		GlobalSettings.SaveLevelSelectUserData();
		GlobalSettings.SaveLevelSelectUserLives();
		GlobalSettings.SaveLevelSelectScore();
	}

	/// <summary>
	/// The timer builds up by frame delta, and the endgame menu appears once it passes
	/// gameOverDelay.
	/// </summary>
	private void UpdateGameOver()
	{
		this.gameOverTimer += this.currentDelta;
		if (this.gameOverTimer > this.gameOverDelay)
		{
			this.ShowEndgameMenu(this.MENU_GAME_OVER);
		}
	}

	/// <summary>
	/// The shadow text gets the same content, so both labels stay identical.
	/// </summary>
	private void SetGuiLevelInfoSubText(string subText, bool append)
	{
		if (append)
		{
			this.levelInfoSmallerText.text += subText;
			this.levelInfoSmallerShadowText.text += subText;
		}
		else
		{
			this.levelInfoSmallerText.text = subText;
			this.levelInfoSmallerShadowText.text = subText;
		}
	}

	/// <summary>
	/// Replaces both the main line and the smaller line, together with their shadow copies.
	/// </summary>
	private void SetGuiLevelInfoText(string theText, string subText)
	{
		this.levelInfoText.text = theText;
		this.levelInfoShadowText.text = theText;
		this.levelInfoSmallerText.text = subText;
		this.levelInfoSmallerShadowText.text = subText;
	}

	/// <summary>
	/// The bool overload changes only the main line and its shadow, either appending or replacing.
	/// </summary>
	private void SetGuiLevelInfoText(string theText, bool append)
	{
		if (append)
		{
			this.levelInfoText.text += theText;
			this.levelInfoShadowText.text += theText;
		}
		else
		{
			this.levelInfoText.text = theText;
			this.levelInfoShadowText.text = theText;
		}
	}

	/// <summary>
	/// An unmatched value keeps its number in the text, for example "unknown7".
	/// </summary>
	private string GetMoveTypeDesc(int moveType)
	{
		string result = string.Empty;
		if (moveType == this.MOVE_ROLLING)
		{
			result = "rolling";
		}
		else if (moveType == this.MOVE_JUMPING)
		{
			result = "jumping";
		}
		else if (moveType == this.MOVE_FALLING)
		{
			result = "falling";
		}
		else if (moveType == this.MOVE_GRINDING)
		{
			result = "grinding";
		}
		else if (moveType == this.MOVE_SLAMMING)
		{
			result = "slamming";
		}
		else
		{
			result = "unknown" + moveType;
		}
		return result;
	}

	/// <summary>
	/// The steps run in a fixed order: forces first, then clamps, then the position step, then the
	/// state changes. Each step depends on the values the one before it left.
	/// </summary>
	private void UpdateMovement()
	{
		if (standingStill)
		{
			return;
		}
		if (this.currentMoveType == this.MOVE_GRINDING)
		{
			// lastCollisionSlope is updated only on slopes that are not flat, so it keeps the most
			// recent real incline.
			if (this.currTile.GetSlopeAtCollisionPoint(this.collisionPoint) != 0f && this.currTile.GetSlopeAtCollisionPoint(this.collisionPoint) != Tile.flatTileAngle)
			{
				this.lastCollisionSlope = this.currTile.GetSlopeAtCollisionPoint(this.collisionPoint);
			}
			// Grinding loses speed at half the frictionGrind rate.
			this.moveVector.x = this.moveVector.x - this.frictionGrind * 0.5f * this.currentDelta;
		}
		if (this.currentMoveType == this.MOVE_FALLING || this.currentMoveType == this.MOVE_JUMPING)
		{
			// Leaving the ground cancels any boost and ends the push trick, and the skater goes
			// back to the rolling frame.
			this.forwardBoost = false;
			if (this.currentTrick == this.TRICK_PUSH)
			{
				this.SetSkaterFrame(this.rollingFrame);
				this.currentTrick = this.TRICK_NONE;
			}
		}
		if (this.forwardBoost)
		{
			// The boost adds speed until it reaches forwardBoostAmount and then switches itself
			// off.
			if (this.moveVector.x < this.forwardBoostAmount)
			{
				this.moveVector.x = this.moveVector.x + this.currentDelta * this.forwardBoostApplySpeed;
			}
			else
			{
				this.forwardBoost = false;
			}
		}
		if (this.currentMoveType == this.MOVE_ROLLING)
		{
			this.moveVector.x = this.moveVector.x - this.frictionRolling * this.currentDelta;
		}
		if (this.currentMoveType == this.MOVE_FALLING || this.currentMoveType == this.MOVE_JUMPING)
		{
			this.moveVector.y = this.moveVector.y - this.gravityForce * this.currentDelta;
		}
		if (this.currentMoveType == this.MOVE_SLAMMING)
		{
			// Slamming replaces both components with fixed values, whatever the earlier steps did.
			this.moveVector.y = this.slammingYSuck;
			this.moveVector.x = 30f;
		}
		// Following the slope applies only while locked to ground contact, and not while jumping
		// or slamming.
		if (this.currentMoveType != this.MOVE_JUMPING && this.currentMoveType != this.MOVE_SLAMMING)
		{
			if (this.collisionLock)
			{
				if (this.currTile != null)
				{
					if (this.currTile.GetSlopeAtCollisionPoint(this.collisionPoint) != 0f && this.currTile.GetSlopeAtCollisionPoint(this.collisionPoint) != Tile.flatTileAngle)
					{
						this.lastCollisionSlope = this.currTile.GetSlopeAtCollisionPoint(this.collisionPoint);
					}
					float slopeAtCollisionPoint = this.currTile.GetSlopeAtCollisionPoint(this.collisionPoint);
					if (slopeAtCollisionPoint != 0f)
					{
						// Slopes between -5 and 5 degrees count as flat. Otherwise y works out to
						// -x * slope / 45, so the velocity follows the incline. For example, slope
						// 45 with x at 10 gives y -10, and slope 22.5 gives -5.
						if (slopeAtCollisionPoint > 5f)
						{
							float inverseSlopeFraction = 45f / slopeAtCollisionPoint;
							this.moveVector.x = this.moveVector.x + this.downSlopeSpeedGain * (slopeAtCollisionPoint / 45f) * this.currentDelta;
							this.moveVector.y = this.moveVector.x / -inverseSlopeFraction;
						}
						else if (slopeAtCollisionPoint < -5f)
						{
							// With a negative slope, speedChange has the opposite sign to
							// upSlopeSpeedLoss, and y comes out positive. For example, slope -45
							// with x at 10 gives y 10.
							float inverseSlopeFraction = 45f / slopeAtCollisionPoint;
							float speedChange = this.upSlopeSpeedLoss * (slopeAtCollisionPoint / 45f) * this.currentDelta;
							this.moveVector.x += speedChange;
							this.moveVector.y = this.moveVector.x / -inverseSlopeFraction;
						}
						else
						{
							this.moveVector.y = 0f;
						}
					}
				}
			}
		}
		if (this.currentMoveType == this.MOVE_JUMPING)
		{
		}
		else if (this.currentMoveType == this.MOVE_FALLING)
		{
			// The change to x has the sign of moveVector.y times the factor. Horizontal speed is
			// floored at 0 while falling.
			float parabolicSlowdown = this.moveVector.y * this.fallingParabolicSlowdown;
			this.moveVector.x -= parabolicSlowdown * this.currentDelta;
			if (this.moveVector.x < 0f)
			{
				this.moveVector.x = 0f;
			}
		}
		else if (this.moveVector.x < this.minimumSpeed)
		{
			this.moveVector.x = this.minimumSpeed;
		}
		else if (this.moveVector.x > this.maximumSpeed)
		{
			this.moveVector.x = this.maximumSpeed;
		}
		// maxFallingSpeed is a lower bound on y, which limits how fast the skater can fall.
		if (this.moveVector.y < this.maxFallingSpeed)
		{
			this.moveVector.y = this.maxFallingSpeed;
		}
		this.theSkater.position = new Vector3(this.theSkater.position.x + this.moveVector.x * this.currentDelta, this.theSkater.position.y + this.moveVector.y * this.currentDelta, this.theSkater.position.z + this.moveVector.z * this.currentDelta);
		if (this.currentMoveType != this.MOVE_SLAMMING)
		{
			// A skater rising with no ground lock starts a jump, unless it is already jumping.
			if (this.moveVector.y > 0f && !this.collisionLock)
			{
				if (this.currentMoveType != this.MOVE_JUMPING)
				{
					this.OnJumpStart(true);
				}
			}
			else if (this.moveVector.y < 0f && !this.collisionLock)
			{
				// A skater descending with no lock starts a fall only from states other than
				// falling, rolling and grinding.
				if (this.currentMoveType != this.MOVE_FALLING && this.currentMoveType != this.MOVE_ROLLING && this.currentMoveType != this.MOVE_GRINDING)
				{
					this.OnFallStart();
				}
			}
			else if (!this.collisionLock || this.moveVector.y <= 0f)
			{
				// This branch runs when y is zero or the skater is locked. Of those cases, only an
				// unlocked, rolling skater with zero y starts a fall.
				if (!this.collisionLock && this.currentMoveType == this.MOVE_ROLLING)
				{
					this.OnFallStart();
				}
			}
		}
		this.UpdateRollSoundPitch();
	}

	/// <summary>
	/// Restarts the looping sound for the current move when it has stopped, and stops the other
	/// loops first so only one plays. Jumping, falling and slamming restart nothing.
	/// </summary>
	private void CheckForSoundDropouts()
	{
		if (this.currentMoveType == this.MOVE_ROLLING)
		{
			if (!this.soundRolling.audio.isPlaying)
			{
				this.StopAllLoopingSounds();
				this.PlaySound(this.soundRolling);
			}
		}
		else if (this.currentMoveType != this.MOVE_JUMPING && this.currentMoveType != this.MOVE_FALLING)
		{
			if (this.currentMoveType == this.MOVE_GRINDING)
			{
				// Ledges, or rails when useLedgeSoundOnRails is set, use the ledge grind sound;
				// other rails use the rail sound.
				if (this.currTile.IsLedge(this.theSkater) || this.useLedgeSoundOnRails)
				{
					if (!this.soundLedgeGrind.audio.isPlaying)
					{
						this.StopAllLoopingSounds();
						this.PlaySound(this.soundLedgeGrind);
					}
				}
				else if (!this.soundRailGrind.audio.isPlaying)
				{
					this.StopAllLoopingSounds();
					this.PlaySound(this.soundRailGrind);
				}
			}
		}
	}

	/// <summary>
	/// The camera's position across the level is turned into fractions of tileWidth * maxTilesWide
	/// and tileWidth * maxTilesHigh. The Y fraction is negated because the level extends downward.
	/// These fractions interpolate the layer's offset from the camera; for example, fraction 0.5
	/// with a start of 0 and an end of -20 gives -10.
	/// </summary>
	private void UpdateMidgroundLayerPosition()
	{
		this.mainCamStartX = this.cameraStartPos.x;
		this.mainCamStartY = this.cameraStartPos.y;
		this.mainCamEndX = this.cameraStartPos.x + this.tileWidth * GlobalSettings.maxTilesWide;
		this.mainCamEndY = this.cameraStartPos.y - this.tileWidth * GlobalSettings.maxTilesHigh;
		this.mainCamFractionX = (this.mainCamera.position.x - this.cameraStartPos.x) / (this.tileWidth * GlobalSettings.maxTilesWide);
		this.mainCamFractionY = (this.mainCamera.position.y - this.cameraStartPos.y) / (this.tileWidth * GlobalSettings.maxTilesHigh) * -1f;
		this.newLayerXPos = (this.midLayerEndX - this.midLayerStartX) * this.mainCamFractionX + this.midLayerStartX;
		this.newLayerYPos = (this.midLayerEndY - this.midLayerStartY) * this.mainCamFractionY + this.midLayerStartY;
		this.midgroundLayer.position = new Vector3(this.mainCamera.position.x + this.newLayerXPos, this.mainCamera.position.y + this.newLayerYPos, this.midgroundLayer.position.z);
	}

	/// <summary>
	/// Converts the saved checkpoint to tile units and removes every checkpoint whose x is at or
	/// before it, including the saved one. Removal happens in a second pass, because removing
	/// entries during the indexed loop would skip some of them.
	/// </summary>
	private void DeleteAllPriorCheckpointsInclusive()
	{
		Vector2 savedCheckpoint = new Vector2(GlobalSettings.levelSelectCurrentCheckpointXPos / GlobalSettings.tileWidth, GlobalSettings.levelSelectCurrentCheckpointYPos / GlobalSettings.tileHeight);
		ArrayList checkpointsToRemove = new ArrayList();
		for (int i = 0; i < this.levelSetupScript.checkPoints.Count; i++)
		{
			Vector2 checkpoint = (Vector2)this.levelSetupScript.checkPoints[i];
			if (savedCheckpoint.x >= checkpoint.x)
			{
				checkpointsToRemove.Add(checkpoint);
			}
		}
		for (int j = 0; j < checkpointsToRemove.Count; j++)
		{
			Vector2 checkpoint = (Vector2)checkpointsToRemove[j];
			this.levelSetupScript.checkPoints.Remove(checkpoint);
		}
		checkpointsToRemove.Clear();
	}

	private void UpdateIngameMenu()
	{
	}

	/// <summary>
	/// Places the transform at a corner of the camera view, moved inward by the padding, and keeps
	/// its z. The padding is added directly to world coordinates. If no corner matches, the
	/// transform goes to the world origin.
	/// </summary>
	private void SetTransformRelativeToCorner(GlobalSettings.GUICorner theCorner, float xPaddingScreenPixels, float yPaddingScreenPixels, Transform theTransform, Camera theCamera)
	{
		Vector3 cornerPoint = new Vector3(0f, 0f, 0f);
		float z = theTransform.position.z;
		if (theCorner == GlobalSettings.GUICorner.CORNER_TOP_LEFT)
		{
			cornerPoint = theCamera.ScreenToWorldPoint(new Vector3(0f, theCamera.pixelHeight, theCamera.nearClipPlane));
			cornerPoint = new Vector3(cornerPoint.x + xPaddingScreenPixels, cornerPoint.y - yPaddingScreenPixels, cornerPoint.z);
		}
		else if (theCorner == GlobalSettings.GUICorner.CORNER_TOP_RIGHT)
		{
			cornerPoint = theCamera.ScreenToWorldPoint(new Vector3(theCamera.pixelWidth, theCamera.pixelHeight, theCamera.nearClipPlane));
			cornerPoint = new Vector3(cornerPoint.x - xPaddingScreenPixels, cornerPoint.y - yPaddingScreenPixels, cornerPoint.z);
		}
		else if (theCorner == GlobalSettings.GUICorner.CORNER_BOTTOM_LEFT)
		{
			// Viewport (0,0) is the same point as screen (0,0), so this corner matches the others.
			cornerPoint = theCamera.ViewportToWorldPoint(new Vector3(0f, 0f, theCamera.nearClipPlane));
			cornerPoint = new Vector3(cornerPoint.x + xPaddingScreenPixels, cornerPoint.y + yPaddingScreenPixels, cornerPoint.z);
		}
		else if (theCorner == GlobalSettings.GUICorner.CORNER_BOTTOM_RIGHT)
		{
			cornerPoint = theCamera.ScreenToWorldPoint(new Vector3(theCamera.pixelWidth, 0f, theCamera.nearClipPlane));
			cornerPoint = new Vector3(cornerPoint.x - xPaddingScreenPixels, cornerPoint.y + yPaddingScreenPixels, cornerPoint.z);
		}
		theTransform.position = new Vector3(cornerPoint.x, cornerPoint.y, z);
	}
}
