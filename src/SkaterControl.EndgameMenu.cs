/*
 * Runs the pop-up menu shown at level end, game over or pause, plus the lives, token and
 * trick-timing helpers used during play. ShowEndgameMenu hides every popup part, shows the parts
 * for the requested mode, and sets currentMenuMode and showEndgameMenu. UpdateEndgameMenu uses
 * Time.deltaTime, so its timers only advance across repeated calls. A Fire1 press over a button
 * records menuItemPressed and tints that button. Once menuPressedDelay has passed, the recorded
 * action runs: it either loads another scene through GlobalSettings or changes state in place.
 * HideEndgameMenu undoes the popup, its ad banner and the button tints.
 */
using System;
using UnityEngine;
public partial class SkaterControl : MonoBehaviour
{
 /// <summary>
 /// Handles, in order, the wake-up delay, following the camera, revealing achievements, running a
 /// pending button action, and reading a new click.
 /// </summary>
 private void UpdateEndgameMenu()
 {
  // After waking, the first call only sets allowedOneFrameToDrawEndgameMenu and falls through, so
  // the menu is placed once. Later calls return early, ignoring input, until wakingGameTimer
  // reaches wakingGameDelay. For example, with a delay of 0.5 s at 60 fps, about 30 calls return
  // early.
  if (wakingGameFromExit)
  {
   if (allowedOneFrameToDrawEndgameMenu)
   {
    wakingGameTimer += Time.deltaTime;
    if (wakingGameTimer >= wakingGameDelay)
    {
     wakingGameFromExit = false;
    }
    else
    {
     return;
    }
   }
   else
   {
    allowedOneFrameToDrawEndgameMenu = true;
   }
  }
  // Re-placed relative to the camera on every call, so the menu follows the camera. This also
  // pulls it back from the far x offset that HideEndgameMenu parks it at.
  endgameMenuParent.position = new Vector3(mainCamera.position.x + 14.6f, mainCamera.position.y - 19.5f, mainCamera.position.z);
  // Achievements the player already had are shown at once. Newly earned ones are revealed one at a
  // time with a sound.
  if (currentMenuMode == MENU_ENDGAME_WIN)
  {
   if (alreadyHadLives)
   {
    ShowGUIPart(popupLevelCompleteNoSlamsAchievement);
   }
   if (alreadyHadTokens)
   {
    ShowGUIPart(popupLevelCompleteAllTokensAchievement);
   }
   if (alreadyHadScore)
   {
    ShowGUIPart(popupLevelCompleteHighScoreAchievement);
   }
   // Because of the else-if chain, only one reveal timer runs at a time, in the order lives,
   // tokens, score. revealTimer restarts at 0 after each reveal, so with a revealDelay of 1 s and
   // all three new, they appear at about 1 s, 2 s and 3 s.
   if (achievedLives && !alreadyHadLives && !shownLives)
   {
    revealTimer += Time.deltaTime;
    if (revealTimer > revealDelay)
    {
     revealTimer = 0;
     ShowGUIPart(popupLevelCompleteNoSlamsAchievement);
     PlaySound(soundAchievement);
     shownLives = true;
    }
   }
   else if (achievedTokens && !alreadyHadTokens && !shownTokens)
   {
    revealTimer += Time.deltaTime;
    if (revealTimer > revealDelay)
    {
     revealTimer = 0;
     ShowGUIPart(popupLevelCompleteAllTokensAchievement);
     PlaySound(soundAchievement);
     shownTokens = true;
    }
   }
   else if (achievedScore && !alreadyHadScore && !shownScore)
   {
    revealTimer += Time.deltaTime;
    if (revealTimer > revealDelay)
    {
     revealTimer = 0;
     ShowGUIPart(popupLevelCompleteHighScoreAchievement);
     PlaySound(soundAchievement);
     shownScore = true;
    }
   }
  }
  // The action waits menuPressedDelay so the tinted button is visible before anything happens. A
  // second click before then replaces menuItemPressed without restarting the timer.
  if (menuItemPressed != MENU_ITEM_NONE)
  {
   menuPressedTimer += Time.deltaTime;
   if (menuPressedTimer >= menuPressedDelay)
   {
    menuPressedTimer = 0;
    // Scene-loading branches return without clearing menuItemPressed, because the scene is being
    // replaced.
    if (menuItemPressed == INGAME_MENU_ITEM_REPLAY)
    {
     ShowGUIPart(loadingIcon);
     // Restores the level and location captured at the start of the level, then reloads the
     // in-game scene.
     GlobalSettings.levelSelectCurrentLevelNumber = levelNumberAtStart;
     GlobalSettings.levelSelectCurrentLocationNumber = locationNumberAtStart;
     GlobalSettings.ResetLevelSelectGame();
     Application.LoadLevel(GlobalSettings.SCENE_INGAME);
     return;
    }
    else if (menuItemPressed == INGAME_MENU_ITEM_INSTANT_REPLAY)
    {
     // Only the button tints are restored here; menuItemPressed is cleared below.
     ResetEndgameButtonColors();
    }
    else if (menuItemPressed == INGAME_MENU_ITEM_MAIN_MENU)
    {
     ShowGUIPart(loadingIcon);
     // Credits take priority: when DisplayCreditsOnFinish or DisplayRaceCreditsOnFinish returns
     // true, the endgame scene loads. Otherwise it falls through to the normal menu return.
     if (showCredits)
     {
      if (GlobalSettings.DisplayCreditsOnFinish())
      {
       Application.LoadLevel(GlobalSettings.SCENE_ENDGAME);
       return;
      }
     }
     else if (showRaceCredits)
     {
      if (GlobalSettings.DisplayRaceCreditsOnFinish())
      {
       Application.LoadLevel(GlobalSettings.SCENE_ENDGAME);
       return;
      }
     }
     GlobalSettings.levelSelectCurrentLocationNumber = locationNumberAtStart;
     // In lite mode without the free full version, the menu reopens on backToMenuPanel instead of
     // the starting location's panel.
     if (!GlobalSettings.liteMode || GlobalSettings.freeFullVersion)
     {
      GlobalSettings.SaveMenuCurrentPanel(locationNumberAtStart);
     }
     else
     {
      GlobalSettings.SaveMenuCurrentPanel(backToMenuPanel);
     }
     GlobalSettings.ResetLevelSelectGame();
     // Either buy-now flag sends the player to SCENE_MENU_A instead of the level-select scene.
     if (GlobalSettings.showBuyNowFullScreen || GlobalSettings.showProPackBuyNowFullScreen)
     {
      Application.LoadLevel(GlobalSettings.SCENE_MENU_A);
      return;
     }
     // && binds tighter than ||, so page 1 is chosen for levels up to 15 or for lite without the
     // full version. For example, level 16 in the full game opens page 2.
     if (GlobalSettings.levelSelectCurrentLevelNumber <= 15 || GlobalSettings.liteMode && !GlobalSettings.freeFullVersion)
     {
      GlobalSettings.currentPageNumber = 1;
     }
     else
     {
      GlobalSettings.currentPageNumber = 2;
     }
     Application.LoadLevel(GlobalSettings.SCENE_MENU_B);
     return;
    }
    else if (menuItemPressed == INGAME_MENU_ITEM_NEXT)
    {
     ShowGUIPart(loadingIcon);
     if (showCredits)
     {
      if (GlobalSettings.DisplayCreditsOnFinish())
      {
       Application.LoadLevel(GlobalSettings.SCENE_ENDGAME);
       return;
      }
     }
     // The nextBackToMenu path mirrors the main-menu return, but always saves backToMenuPanel and
     // sets menuCurrentPanelNumber directly.
     if (nextBackToMenu)
     {
      GlobalSettings.menuCurrentPanelNumber = backToMenuPanel;
      GlobalSettings.SaveMenuCurrentPanel(backToMenuPanel);
      GlobalSettings.ResetLevelSelectGame();
      nextBackToMenu = true;
      if (GlobalSettings.showBuyNowFullScreen || GlobalSettings.showProPackBuyNowFullScreen)
      {
       Application.LoadLevel(GlobalSettings.SCENE_MENU_A);
      }
      else
      {
       if (GlobalSettings.levelSelectCurrentLevelNumber <= 15 || GlobalSettings.liteMode && !GlobalSettings.freeFullVersion)
       {
        GlobalSettings.currentPageNumber = 1;
       }
       else
       {
        GlobalSettings.currentPageNumber = 2;
       }
       Application.LoadLevel(GlobalSettings.SCENE_MENU_B);
      }
      return;
     }
     ShowGUIPart(loadingIcon);
     GlobalSettings.ResetLevelSelectGame();
     // Only when exactly 5 or 15 levels have been completed this session, the shop opens instead.
     // The current level and location are stored so the menu can send the player back.
     if (GlobalSettings.levelsCompleteThisSession == 5 || GlobalSettings.levelsCompleteThisSession == 15)
     {
      GlobalSettings.redirectShopFromIngame = true;
      GlobalSettings.redirectShopFromIngameLevelNumber = GlobalSettings.levelSelectCurrentLevelNumber;
      GlobalSettings.redirectShopFromIngameLocationNumber = GlobalSettings.levelSelectCurrentLocationNumber;
      Application.LoadLevel(GlobalSettings.SCENE_MENU_A);
      return;
     }
     else
     {
      // Loads the in-game scene with whatever level numbers GlobalSettings holds at this point.
      Application.LoadLevel(GlobalSettings.SCENE_INGAME);
      return;
     }
    }
    else if (menuItemPressed == INGAME_MENU_ITEM_RESUME)
    {
     HideEndgameMenu();
    }
    else if (menuItemPressed == INGAME_MENU_ITEM_TRY_AGAIN)
    {
     ShowGUIPart(loadingIcon);
     // Resets only the level number to its starting value before reloading.
     GlobalSettings.levelSelectCurrentLevelNumber = levelNumberAtStart;
     GlobalSettings.ResetLevelSelectGame();
     Application.LoadLevel(GlobalSettings.SCENE_INGAME);
     return;
    }
    else if (menuItemPressed == INGAME_MENU_ITEM_CONTINUE)
    {
     // Continue stays in the same scene. It restores the initial lives, zeroes score and level
     // tokens, saves them, and refreshes the HUD. It then hides the menu and recentres the in-game
     // GUI on the camera while keeping that GUI's own z.
     GlobalSettings.levelSelectNumberOfLives = GlobalSettings.initNumberOfLives;
     GlobalSettings.levelSelectCurrentScore = 0;
     GlobalSettings.levelSelectTokensCollectedLevel = 0;
     GlobalSettings.SaveLevelSelectUserLives();
     GlobalSettings.SaveLevelSelectScore();
     UpdateCurrentScore();
     RefreshLives();
     RefreshTokenDisplay();
     GlobalSettings.SaveLevelSelectUserData();
     HideEndgameMenu();
     inGameGuiParent.position = new Vector3(mainCamera.position.x, mainCamera.position.y, inGameGuiParent.position.z);
    }
    else if (menuItemPressed == INGAME_MENU_ITEM_SOUND_ON)
    {
     // SOUND_ON means the button showing sound as on was pressed, so this turns sound off. It then
     // swaps that button for the sound-off one in the same slot.
     GlobalSettings.soundEnabled = false;
     GlobalSettings.SaveSoundSettings();
     StopAllSounds();
     StopAllMovingObjectSounds();
     ResetEndgameButtonColors();
     HideGUIPart(popupButtonSoundOn);
     ShowGUIPart(popupButtonSoundOff);
    }
    else if (menuItemPressed == INGAME_MENU_ITEM_SOUND_OFF)
    {
     GlobalSettings.soundEnabled = true;
     GlobalSettings.SaveSoundSettings();
     ResetEndgameButtonColors();
     HideGUIPart(popupButtonSoundOff);
     ShowGUIPart(popupButtonSoundOn);
    }
    // Cleared so the recorded action runs only once.
    menuItemPressed = MENU_ITEM_NONE;
   }
  }
  if (Input.GetButtonDown("Fire1"))
  {
   // ShowEndgameMenu maps pause and game over to MENU_ENDGAME_LOSE, so clicks are read in those
   // popups too. Buttons are tested in a fixed order and the first hit wins.
   if (currentMenuMode == MENU_ENDGAME_WIN || currentMenuMode == MENU_ENDGAME_LOSE || currentMenuMode == MENU_RACE_WON
    || currentMenuMode == MENU_RACE_LOST)
   {
    if (CheckButtonHit(popupButtonResume))
    {
     menuItemPressed = INGAME_MENU_ITEM_RESUME;
     PlaySound(soundMenuButtonHit);
     popupButtonResume.renderer.material.color = buttonPressedColor;
    }
    else if (CheckButtonHit(popupButtonReplay))
    {
     menuItemPressed = INGAME_MENU_ITEM_REPLAY;
     PlaySound(soundMenuButtonHit);
     popupButtonReplay.renderer.material.color = buttonPressedColor;
    }
    else if (CheckButtonHit(popupButtonInstantReplay))
    {
     menuItemPressed = INGAME_MENU_ITEM_INSTANT_REPLAY;
     PlaySound(soundMenuButtonHit);
     popupButtonInstantReplay.renderer.material.color = buttonPressedColor;
    }
    else if (CheckButtonHit(popupButtonNext))
    {
     menuItemPressed = INGAME_MENU_ITEM_NEXT;
     PlaySound(soundMenuButtonHit);
     popupButtonNext.renderer.material.color = buttonPressedColor;
    }
    else if (CheckButtonHit(popupButtonContinue))
    {
     menuItemPressed = INGAME_MENU_ITEM_CONTINUE;
     PlaySound(soundMenuButtonHit);
     popupButtonContinue.renderer.material.color = buttonPressedColor;
    }
    else if (CheckButtonHit(popupButtonTryAgain))
    {
     menuItemPressed = INGAME_MENU_ITEM_TRY_AGAIN;
     PlaySound(soundMenuButtonHit);
     popupButtonTryAgain.renderer.material.color = buttonPressedColor;
    }
    else if (CheckButtonHit(popupButtonMainMenu))
    {
     menuItemPressed = INGAME_MENU_ITEM_MAIN_MENU;
     PlaySound(soundMenuButtonHit);
     popupButtonMainMenu.renderer.material.color = buttonPressedColor;
    }
    else if (CheckButtonHit(popupButtonSoundOn))
    {
     // No click sound here, since this press is about to turn sound off.
     menuItemPressed = INGAME_MENU_ITEM_SOUND_ON;
     popupButtonSoundOn.renderer.material.color = buttonPressedColor;
    }
    else if (CheckButtonHit(popupButtonSoundOff))
    {
     menuItemPressed = INGAME_MENU_ITEM_SOUND_OFF;
     // Sound is enabled before PlaySound so the click on the next line runs with sound on.
     GlobalSettings.soundEnabled = true;
     PlaySound(soundMenuButtonHit);
     popupButtonSoundOff.renderer.material.color = buttonPressedColor;
    }
   }
  }
 }
 /// <summary>
 /// Only for players with no previous purchase: turns off the AdMob waterfall, shows an
 /// interstitial, and adds a bottom-centre smart banner. HideEndgameMenu re-enables interstitials
 /// and destroys the banner.
 /// </summary>
 private void ShowInGameMenuAd()
 {
  if (!GlobalSettings.HasPurchasedPreviously())
  {
   AdHelper.AllowAdmobWaterfall = false;
   AdHelper.AdmobShowInterstitial();
   AdMobAndroid.createBanner(AdMobAndroidAd.smartBanner, AdMobAdPlacement.BottomCenter);
  }
 }
 /// <summary>
 /// Every popup part is hidden first, so each mode starts from a blank popup. Race modes show no
 /// parts from the branches below; they only get the hidden state, the click sound and their menu
 /// mode.
 /// </summary>
 private void ShowEndgameMenu(int displayMenuMode)
 {
  ShowInGameMenuAd();
  StopAllSounds();
  StopAllMovingObjectSounds();
  HideGUIPart(popupRaceFlag1);
  HideGUIPart(popupRaceFlag2);
  HideGUIPart(popupRaceFlag3);
  HideGUIPart(popupRaceBackPanelLHS);
  HideGUIPart(popupRaceBackPanelRHS);
  HideGUIPart(popupLevelCompleteBackPanelLHS);
  HideGUIPart(popupLevelCompleteBackPanelRHS);
  HideGUIPart(popupLevelCompleteNoSlamsAchievement);
  HideGUIPart(popupLevelCompleteHighScoreAchievement);
  HideGUIPart(popupLevelCompleteAllTokensAchievement);
  HideGUIPart(popupButtonContinue);
  HideGUIPart(popupButtonTryAgain);
  HideGUIPart(popupButtonResume);
  HideGUIPart(popupButtonNext);
  HideGUIPart(popupButtonMainMenu);
  HideGUIPart(popupButtonSoundOn);
  HideGUIPart(popupButtonSoundOff);
  HideGUIPart(popupButtonReplay);
  HideGUIPart(popupTitle);
  HideGUIPart(popupTitleShadow);
  HideGUIPart(popupTextScore);
  HideGUIPart(popupTextHighScore);
  HideGUIPart(popupTextScoreShadow);
  HideGUIPart(popupTextHighScoreShadow);
  if (displayMenuMode == MENU_LEVEL_COMPLETE)
  {
   ShowGUIPart(popupTitle);
   ShowGUIPart(popupTitleShadow);
   if (!GlobalSettings.liteMode || GlobalSettings.freeFullVersion)
   {
    SetPopupTitleText("LEVEL " + locationNumberAtStart + "-" + levelNumberAtStart + " COMPLETE!");
   }
   else
   {
    // Lite numbering runs across locations. For example, with 5 levels per location, location 2
    // level 3 gives (2-1)*5+3 = 8, so the title reads "LEVEL 8 COMPLETE!". The full game would
    // read "LEVEL 2-3 COMPLETE!".
    int actualLevelNumber = (locationNumberAtStart - 1) * GlobalSettings.numberOfLevelsPerLocation_LITE + levelNumberAtStart;
    SetPopupTitleText("LEVEL " + actualLevelNumber + " COMPLETE!");
   }
   ShowGUIPart(popupLevelCompleteBackPanelLHS);
   ShowGUIPart(popupLevelCompleteBackPanelRHS);
   ShowGUIPart(popupButtonMainMenu);
   ShowGUIPart(popupButtonReplay);
   ShowGUIPart(popupButtonNext);
   ShowGUIPart(popupTextScore);
   ShowGUIPart(popupTextHighScore);
   ShowGUIPart(popupTextScoreShadow);
   ShowGUIPart(popupTextHighScoreShadow);
   // Level complete puts main menu, replay and next in slots 1, 2 and 3.
   popupButtonMainMenu.localPosition = popupButton1Pos;
   popupButtonReplay.localPosition = popupButton2Pos;
   popupButtonNext.localPosition = popupButton3Pos;
  }
  else if (displayMenuMode == MENU_GAME_OVER)
  {
   ShowGUIPart(popupTitle);
   ShowGUIPart(popupTitleShadow);
   SetPopupTitleText("GAME OVER");
   ShowGUIPart(popupButtonMainMenu);
   ShowGUIPart(popupButtonReplay);
   ShowGUIPart(popupButtonContinue);
   // Game over and pause use slot 1 for main menu, slot 3 for replay, and slot 2 for the sound
   // toggle.
   popupButtonMainMenu.localPosition = popupButton1Pos;
   popupButtonReplay.localPosition = popupButton3Pos;
   if (GlobalSettings.soundEnabled)
   {
    ShowGUIPart(popupButtonSoundOn);
    popupButtonSoundOn.localPosition = popupButton2Pos;
    // Both sound buttons are moved to slot 2, so the swap done when the toggle is pressed keeps
    // the visible button in the same place.
    popupButtonSoundOff.localPosition = popupButton2Pos;
    HideGUIPart(popupButtonSoundOff);
   }
   else
   {
    ShowGUIPart(popupButtonSoundOff);
    popupButtonSoundOff.localPosition = popupButton2Pos;
    popupButtonSoundOn.localPosition = popupButton2Pos;
    HideGUIPart(popupButtonSoundOn);
   }
   ShowGUIPart(popupLevelCompleteBackPanelRHS);
   if (alreadyHadLives)
   {
    ShowGUIPart(popupLevelCompleteNoSlamsAchievement);
   }
   if (alreadyHadTokens)
   {
    ShowGUIPart(popupLevelCompleteAllTokensAchievement);
   }
   if (alreadyHadScore)
   {
    ShowGUIPart(popupLevelCompleteHighScoreAchievement);
   }
  }
  else if (displayMenuMode == MENU_PAUSE)
  {
   ShowGUIPart(popupTitle);
   ShowGUIPart(popupTitleShadow);
   SetPopupTitleText("GAME PAUSED");
   ShowGUIPart(popupButtonResume);
   ShowGUIPart(popupButtonMainMenu);
   ShowGUIPart(popupButtonReplay);
   ShowGUIPart(popupLevelCompleteBackPanelRHS);
   if (alreadyHadLives)
   {
    ShowGUIPart(popupLevelCompleteNoSlamsAchievement);
   }
   if (alreadyHadTokens)
   {
    ShowGUIPart(popupLevelCompleteAllTokensAchievement);
   }
   if (alreadyHadScore)
   {
    ShowGUIPart(popupLevelCompleteHighScoreAchievement);
   }
   popupButtonMainMenu.localPosition = popupButton1Pos;
   popupButtonReplay.localPosition = popupButton3Pos;
   if (GlobalSettings.soundEnabled)
   {
    ShowGUIPart(popupButtonSoundOn);
    popupButtonSoundOn.localPosition = popupButton2Pos;
    popupButtonSoundOff.localPosition = popupButton2Pos;
    HideGUIPart(popupButtonSoundOff);
   }
   else
   {
    ShowGUIPart(popupButtonSoundOff);
    popupButtonSoundOff.localPosition = popupButton2Pos;
    popupButtonSoundOn.localPosition = popupButton2Pos;
    HideGUIPart(popupButtonSoundOn);
   }
  }
  PlaySound(soundMenuButtonHit);
  // MENU_LEVEL_COMPLETE becomes MENU_ENDGAME_WIN and race modes keep their own value. Every other
  // mode, including game over and pause, becomes MENU_ENDGAME_LOSE.
  if (displayMenuMode == MENU_LEVEL_COMPLETE)
  {
   currentMenuMode = MENU_ENDGAME_WIN;
  }
  else if (displayMenuMode == MENU_RACE_WON)
  {
   currentMenuMode = MENU_RACE_WON;
  }
  else if (displayMenuMode == MENU_RACE_LOST)
  {
   currentMenuMode = MENU_RACE_LOST;
  }
  else
  {
   currentMenuMode = MENU_ENDGAME_LOSE;
  }
  showEndgameMenu = true;
 }
 /// <summary>
 /// Moves the menu to a far local x so it is out of view. A later UpdateEndgameMenu call places it
 /// back relative to the camera.
 /// </summary>
 private void HideEndgameMenu()
 {
  //Destroy ad
  AdHelper.ReEnableInterstitals();
  AdMobAndroid.destroyBanner();
  currentMenuMode = MENU_NONE;
  showEndgameMenu = false;
  ResumeSounds();
  endgameMenuParent.localPosition = new Vector3(-99999, endgameMenuParent.localPosition.y, endgameMenuParent.localPosition.z);
  ResetEndgameButtonColors();
 }
 /// <summary>
 /// Undoes buttonPressedColor on all nine popup buttons.
 /// </summary>
 private void ResetEndgameButtonColors()
 {
  popupButtonResume.renderer.material.color = resetButtonColor;
  popupButtonReplay.renderer.material.color = resetButtonColor;
  popupButtonInstantReplay.renderer.material.color = resetButtonColor;
  popupButtonNext.renderer.material.color = resetButtonColor;
  popupButtonContinue.renderer.material.color = resetButtonColor;
  popupButtonTryAgain.renderer.material.color = resetButtonColor;
  popupButtonMainMenu.renderer.material.color = resetButtonColor;
  popupButtonSoundOn.renderer.material.color = resetButtonColor;
  popupButtonSoundOff.renderer.material.color = resetButtonColor;
 }
 /// <summary>
 /// Unlike HideEndgameMenu, this only destroys the banner: interstitials are not re-enabled and
 /// nothing is moved.
 /// </summary>
 private void HideIngameMenu()
 {
  AdMobAndroid.destroyBanner();
  currentMenuMode = MENU_NONE;
  showIngameMenu = false;
  ResumeSounds();
 }
 /// <summary>
 /// Restarts the sound that matches the current move type. Jumping and falling restart nothing, and
 /// the slam sound plays only when screams are enabled.
 /// </summary>
 private void ResumeSounds()
 {
  if (currentMoveType == MOVE_ROLLING)
  {
   PlaySound(soundRolling);
  }
  else if (currentMoveType == MOVE_JUMPING || currentMoveType == MOVE_FALLING)
  {
  }
  else if (currentMoveType == MOVE_SLAMMING)
  {
   if (GlobalSettings.screamEnabled)
   {
    PlaySound(soundSlam);
   }
  }
  else if (currentMoveType == MOVE_GRINDING)
  {
   // A grind uses the ledge sound on ledge tiles or when useLedgeSoundOnRails is set, and the rail
   // sound otherwise.
   if (currTile.IsLedge(theSkater) || useLedgeSoundOnRails)
   {
    PlaySound(soundLedgeGrind);
   }
   else
   {
    PlaySound(soundRailGrind);
   }
  }
 }
 private void RefreshLives()
 {
  if (GlobalSettings.levelSelectMode)
  {
   livesTextMesh.text = "" + GlobalSettings.levelSelectNumberOfLives;
  }
 }
 /// <summary>
 /// The extra-life sound plays even outside level-select mode, where no count changes.
 /// </summary>
 private void AddLife()
 {
  if (GlobalSettings.levelSelectMode)
  {
   GlobalSettings.levelSelectNumberOfLives++;
   livesTextMesh.text = "" + GlobalSettings.levelSelectNumberOfLives;
  }
  PlaySound(soundExtraLife);
 }
 private void SubtractLife()
 {
  // A life lost after the first checkpoint removes the no-slams achievement for this run.
  if (passedFirstCheckpoint)
  {
   achievedLives = false;
  }
  if (GlobalSettings.levelSelectMode)
  {
   // Lives stop at 0; a further loss leaves the count and the text unchanged.
   if (GlobalSettings.levelSelectNumberOfLives == 0)
   {
    return;
   }
   else
   {
    GlobalSettings.levelSelectNumberOfLives--;
    livesTextMesh.text = "" + GlobalSettings.levelSelectNumberOfLives;
   }
  }
 }
 /// <summary>
 /// Reverses TriggerTokenHit. hiddenTokens and hiddenTokenMapCoords are parallel lists read at the
 /// same index, and neither list is cleared here.
 /// </summary>
 private void ResetTokens()
 {
  for (int i = 0; i < hiddenTokens.Count; i++)
  {
   Transform token = (Transform)hiddenTokens[i];
   Vector2 mapVector = (Vector2)hiddenTokenMapCoords[i];
   // Collected tokens were moved by -99999 on each axis. The x < 0 test picks those still moved
   // away, and the restore adds 999 back to their map cell.
   if (token.position.x < 0)
   {
    token.position = new Vector3(token.position.x + 99999, token.position.y + 99999, token.position.z + 99999);
    levelSetupScript.levelMap[(int)mapVector.y, (int)mapVector.x] = levelSetupScript.levelMap[(int)mapVector.y,(int)mapVector.x] + 999;
   }
  }
  RefreshTokenDisplay();
 }
 /// <summary>
 /// A map value from collectTokenID to starTokenID counts as a token. The cell drops by 999; for
 /// example, a collectTokenID cell becomes collectTokenID - 999 until ResetTokens restores it.
 /// </summary>
 private void TriggerTokenHit(int mapX, int mapY)
 {
  int collectType = levelSetupScript.levelMap[mapY, mapX];
  if (collectType >= GlobalSettings.collectTokenID && collectType <= GlobalSettings.starTokenID)
  {
   levelSetupScript.levelMap[mapY, mapX] = collectType - 999;
   // tokenHash is keyed "x_y", so mapX 4 and mapY 7 look up "4_7".
   Transform theCollectObj = (Transform)levelSetupScript.tokenHash[("" + mapX + "_" + mapY)];
   if (collectType != GlobalSettings.starTokenID)
   {
    tokenEmitter.transform.position = theCollectObj.position;
    tokenEmitter.Emit();
   }
   else
   {
    starEmitter.transform.position = theCollectObj.position;
    starEmitter.Emit();
   }
   // The object is moved far off rather than destroyed, and recorded so ResetTokens can bring it
   // back.
   theCollectObj.position = new Vector3(theCollectObj.position.x - 99999, theCollectObj.position.y - 99999, theCollectObj.position.z - 99999);
   hiddenTokens.Add(theCollectObj);
   hiddenTokenMapCoords.Add(new Vector2(mapX, mapY));
   if (collectType == GlobalSettings.collectTokenID)
   {
    // The count is capped at 5, matching the "/5" shown by RefreshTokenDisplay.
    if (GlobalSettings.levelSelectMode && GlobalSettings.levelSelectTokensCollectedLevel < 5)
    {
     GlobalSettings.levelSelectTokensCollectedLevel++;
    }
    PlaySound(soundToken);
    RefreshTokenDisplay();
   }
   else if (collectType == GlobalSettings.starTokenID)
   {
    // A star adds 200 to the score. IDs strictly between the two token IDs get the particles and
    // are hidden, but add no count, score or sound.
    GlobalSettings.levelSelectCurrentScore += 200;
    UpdateCurrentScore();
    PlaySound(soundStar);
   }
  }
 }
 private void RefreshTokenDisplay()
 {
  if (GlobalSettings.levelSelectMode)
  {
   tokensTextMesh.text = "" + GlobalSettings.levelSelectTokensCollectedLevel + "/5";
  }
 }
 /// <summary>
 /// Decides whether a new trick may start now, and may consume the trick buffer or set
 /// preventJumpBoost as side effects.
 /// </summary>
 private bool CanDoFirstLevelTrick()
 {
  // Mid-combo near a grindable tile while not yet grinding, any trick other than a grind is
  // refused.
  if ((this.currentComboList.Count > 0) && IsInCloseRangeOfGrindableTile() && (currentMoveType != MOVE_GRINDING) && 
   !IsGrindTrick(currentTrick))
  {
   return false;
  }
  // An active jump combo, or grinding, allows the trick at once; otherwise an ongoing trick blocks
  // it.
  if (this.jumpTrickComboCount > 0)
   return true;
  if (currentMoveType == MOVE_GRINDING)
  {
   return true;
  }
  else if (!IsTricking())
  {
   if (currentMoveType == MOVE_ROLLING)
   {
    return true;
   }
   else if (currentMoveType == MOVE_FALLING)
   {
    // Within trickTimeBuffer of the last fall, the trick is allowed once and the buffer is used
    // up. For example, with a 0.2 s buffer and a fall at 10.0 s, a check at 10.1 s passes, but a
    // second at 10.15 s reaches the grind-range test.
    if ((Time.time - lastFallTime) < trickTimeBuffer && trickBufferAllowed)
    {
     this.trickBufferAllowed = false;
     return true;
    }
    if (IsInCloseRangeOfGrindableTile())
    {
     return false;
    }
    // Allowed away from grindable tiles, but the jump boost is suppressed.
    preventJumpBoost = true;
    return true;
   }
   else if (currentMoveType == MOVE_JUMPING)
   {
    if ((Time.time - lastJumpTime) < trickTimeBuffer && trickBufferAllowed)
    {
     this.trickBufferAllowed = false;
     return true;
    }
    if (IsInCloseRangeOfGrindableTile())
    {
     return false;
    }
    preventJumpBoost = true;
    return true;
   }
   else if (currentMoveType == MOVE_GRINDING || currentTrick == this.TRICK_LAND_SOFT ||
    currentTrick == this.TRICK_LAND_HARD || currentTrick == TRICK_PUSH)
   {
    return true;
   }
   else
   {
    return false;
   }
  }
  return false;
 }
 /// <summary>
 /// Only in object locations 2 and 3 does it look for "car"-tagged entries in
 /// GlobalSettings.boulderList. It reports a hit when theCar lies further along x than one of them
 /// and within 18 units in 3D. If theCar is in the list itself, it never matches itself, because
 /// its x is not greater than its own x.
 /// </summary>
 private bool CheckHitOtherCar(Transform theCar)
 {
  for (int i = 0; i < GlobalSettings.boulderList.Count; i++)
  {
   Transform otherCar = (Transform)GlobalSettings.boulderList[i];
   if (locationNumberForObjects == 2 || locationNumberForObjects == 3)
   {
    if (otherCar.tag.Equals("car"))
    {
     if (theCar.position.x > otherCar.position.x && Vector3.Distance(theCar.position, otherCar.position) < 18)
     {
      return true;
     }
    }
   }
  }
  return false;
 }
}
