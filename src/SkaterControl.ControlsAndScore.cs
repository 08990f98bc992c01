/*
 * Reads touch, mouse and key input for the skater, turns it into tricks and pushes, and builds and
 * scores trick combos, the on-screen trick text and the star meter. Input handlers call
 * DoRandomTrick, DoRandomGrind or DoTrick. AddTrickToCombo collects tricks into currentComboList,
 * and EndTrickCombo passes the total through AddCurrentComboScore and on to UpdateCurrentScore.
 * CancelCombo and FlushDisplayTricks reset the same shared combo fields, and UpdateTrickDisplay
 * decides when the text is cleared. The rest of the file maps world positions to cells of
 * levelMap, and GetCurrentRotation, UpdateRotation and the grind-range checks read tiles through
 * those cells.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Linq;

public partial class SkaterControl : MonoBehaviour {


    /******************************************************************
	 * 
	 * RANDOM TRICK METHODS
	 * 
	 * **************************************************************** */
    private void DoRandomTrick() {
        // A flat or jump trick clears the remembered grind choice.
        lastRandomGrind = -1;

        // A flat trick is drawn first and is replaced by a jump trick when CanDoBigJumpTrick
        // allows one.
        int trickIndex = 0;

        // Get flat ground trick
        trickIndex = randomFlatTricks[UnityEngine.Random.Range(0, randomFlatTricks.Length)];

        // Check for a jump trick spot
        bool bigJumpTrick = false;
        if (CanDoBigJumpTrick()) {
            trickIndex = randomJumpTricks[UnityEngine.Random.Range(0, randomJumpTricks.Length)];
            bigJumpTrick = true;
        }

        // Ensure there are no duplicates
        for (int i = 0; i < 10; i++) {
            // Don't filter out duplicates on big jumps
            if (bigJumpTrick) break;

            // Leaves the loop as soon as the draw differs from the previous random trick. After
            // ten rerolls a repeat is kept. For example, if randomFlatTricks has a single entry,
            // every draw matches and the loop runs out.
            if (trickIndex != lastRandomTrick) break;

            trickIndex = randomFlatTricks[UnityEngine.Random.Range(0, randomFlatTricks.Length)];
        }

        // The chosen index is stored only after DoTrick, so the next call compares its draw
        // against this trick.
        DoTrick(trickIndex);

        lastRandomTrick = trickIndex;

    }

    /// <summary>
    /// Clears lastRandomTrick, so the first flat trick after a grind may repeat the one before the
    /// grind. Grind picks are never checked for repeats.
    /// </summary>
    private void DoRandomGrind() {
        lastRandomTrick = -1;

        DoTrick(randomGrindTricks[UnityEngine.Random.Range(0, randomGrindTricks.Length)]);

    }

    /// <summary>
    /// Puts both auto-mode buttons back to their released art. Nothing changes when controls are
    /// hidden.
    /// </summary>
    private void ResetAutoModeButtons() {

        if (GlobalSettings.showControls) {
            ShowGUIPart(GUI_buttonTrickUpTransform);
            HideGUIPart(GUI_buttonTrickDownTransform);
            ShowGUIPart(GUI_buttonPushUpTransform);
            HideGUIPart(GUI_buttonPushDownTransform);
        }
    }


    /******************************************************************
	 * CONTROLS
	 * **************************************************************** */


    private void UpdateAutoModeButtons() {
        // Hold the position of the touch being processed in the loop below.
        float touchX = 0f;
        float touchY = 0f;


        // Handle trick button timeout state
        if (trickButtonDown) {

            // The button releases itself after buttonDownDelay seconds, even if the finger is
            // still down.
            trickButtonDownTimer += Time.deltaTime;

            if (trickButtonDownTimer > buttonDownDelay) {
                trickButtonDown = false;
                trickButtonDownTimer = 0f;

                if (GlobalSettings.showControls) {
                    ShowGUIPart(GUI_buttonTrickUpTransform);
                    HideGUIPart(GUI_buttonTrickDownTransform);
                }

                // Setting the ID to -1 stops a later Ended or Canceled event for that finger from
                // matching this button.
                trickButtonTouchID = -1;


            }
        }


        // Handle push button timeout state
        if (pushButtonDown) {

            // Same timeout as the trick button, applied to the push button.
            pushButtonDownTimer += Time.deltaTime;

            if (pushButtonDownTimer > buttonDownDelay) {
                pushButtonDown = false;
                pushButtonDownTimer = 0f;

                if (GlobalSettings.showControls) {
                    ShowGUIPart(GUI_buttonPushUpTransform);
                    HideGUIPart(GUI_buttonPushDownTransform);
                }

                pushButtonTouchID = -1;



            }
        }


        // Handle touches or clicks
        if (Input.touchCount > 0) {

            // Every touch is processed each frame, so one finger can push while another tricks.
            for (int i = 0; i < Input.touchCount; i++) {
                Touch myTouch = Input.GetTouch(i);

                touchX = myTouch.position.x;
                touchY = myTouch.position.y;

                // Only a new touch starts an action. Moved and Stationary phases are ignored.
                if (myTouch.phase == TouchPhase.Began) {

                    // CHECK PAUSE BUTTON
                    if (CheckButtonHit(GUI_pauseTransform, myTouch.position)) {
                        // Returns at once, so the remaining touches in this frame are not
                        // processed.
                        ShowEndgameMenu(MENU_PAUSE);
                        return;
                    }

                    // Check if pushing
                    if (IsPushArea(new Vector2(touchX, touchY)) && CanDoFirstLevelTrick() && currentMoveType != MOVE_GRINDING) {
                        // A push needs the push area, permission for a first-level trick, and a
                        // move type other than grinding. A push pressed while a push is already
                        // running is cached instead.
                        if (currentTrick != TRICK_PUSH) {
                            // Push off of a bump

                            if (currentMoveType == MOVE_ROLLING) {
                                // DoTrick runs only while rolling. In other move types the button
                                // still shows as pressed, but no push starts.
                                DoTrick(TRICK_PUSH);
                            }

                            pushButtonDownTimer = 0f;
                            pushButtonDown = true;

                            if (GlobalSettings.showControls) {
                                HideGUIPart(GUI_buttonPushUpTransform);
                                ShowGUIPart(GUI_buttonPushDownTransform);
                            }

                            // Lets the release branch below match this finger to the push button.
                            pushButtonTouchID = myTouch.fingerId;
                        } else {
                            // cache a push

                            pushButtonCached = true;

                            // Don't check if can do first level trick
                            pushButtonDownTimer = 0f;
                            // No finger ID is stored in this branch, so the art returns to the
                            // released state only through the timeout.
                            pushButtonDown = true;

                            if (GlobalSettings.showControls) {
                                HideGUIPart(GUI_buttonPushUpTransform);
                                ShowGUIPart(GUI_buttonPushDownTransform);
                            }
                        }

                    }

                    // Check if in swipe area
                    if (IsSwipeArea(new Vector2(touchX, touchY))) {

                        // The swipe check is a separate if, not an else branch. A touch lying in
                        // both the push area and the swipe area triggers both. When a first-level
                        // trick is not allowed, a grind is attempted with no range check here.
                        if (CanDoFirstLevelTrick()) {
                            // AUTO - flat and jumping
                            DoRandomTrick();

                            trickButtonDownTimer = 0f;
                            trickButtonDown = true;

                            if (GlobalSettings.showControls) {
                                HideGUIPart(GUI_buttonTrickUpTransform);
                                ShowGUIPart(GUI_buttonTrickDownTransform);
                            }

                            trickButtonTouchID = myTouch.fingerId;
                        } else {
                            // AUTO - grinding
                            DoRandomGrind();

                            trickButtonDownTimer = 0f;
                            trickButtonDown = true;

                            if (GlobalSettings.showControls) {
                                HideGUIPart(GUI_buttonTrickUpTransform);
                                ShowGUIPart(GUI_buttonTrickDownTransform);
                            }

                            trickButtonTouchID = myTouch.fingerId;
                        }
                    }

                } else if (myTouch.phase == TouchPhase.Canceled || myTouch.phase == TouchPhase.Ended) {


                    // Releasing a finger only restores the art. trickButtonDown and the stored ID
                    // stay set until the timeout clears them.
                    if (myTouch.fingerId == trickButtonTouchID) {
                        if (GlobalSettings.showControls) {
                            ShowGUIPart(GUI_buttonTrickUpTransform);
                            HideGUIPart(GUI_buttonTrickDownTransform);
                        }

                    } else if (myTouch.fingerId == pushButtonTouchID) {
                        // This is reached only when the finger did not match the trick button, so
                        // one ID is never handled for both buttons.
                        if (GlobalSettings.showControls) {
                            ShowGUIPart(GUI_buttonPushUpTransform);
                            HideGUIPart(GUI_buttonPushDownTransform);
                        }
                    }

                }
            }
        }

    }

    /// <summary>
    /// Runs the push timeout before the slam check, so the push button still releases while
    /// slamming.
    /// </summary>
    private void UpdateControls() {

        // Handle push button timeout
        if (pushButtonDown) {

            pushButtonDownTimer += Time.deltaTime;

            if (pushButtonDownTimer > buttonDownDelay) {
                pushButtonDown = false;
                pushButtonDownTimer = 0f;

                if (GlobalSettings.showControls) {
                    ShowGUIPart(GUI_buttonPushUpTransform);
                    HideGUIPart(GUI_buttonPushDownTransform);
                }

                pushButtonTouchID = -1;
            }
        }

        // While slamming, no touch, joystick or key input is read this frame.
        if (currentMoveType == MOVE_SLAMMING) {
            return;
        }


        // Auto mode uses the touch buttons. Otherwise the joystick handles movement input.
        if (GlobalSettings.levelSelectAutoMode) {
            UpdateAutoModeButtons();
        } else {
            UpdateJoystick();
        }

        // Keyboard shortcuts run after the touch or joystick handling in the same frame.
        if (keysEnabled) {



            if (Input.GetKeyDown(KeyCode.M)) {
                // Returns so that no other key is processed once the pause menu opens.
                ShowEndgameMenu(MENU_PAUSE);
                return;
            }

            if (Input.GetKeyDown(KeyCode.O)) {
                // O halves and P doubles the current time scale with no bounds. From 1, pressing O
                // twice gives 0.25, and then P gives 0.5.
                Time.timeScale = Time.timeScale / 2f;
            }

            if (Input.GetKeyDown(KeyCode.P)) {
                Time.timeScale = Time.timeScale * 2f;
            }


            // A copies the swipe: a random trick when a first-level trick is allowed, and a random
            // grind otherwise. The art changes only in auto mode.
            if (Input.GetKeyDown(KeyCode.A)) {
                debugACount++;

                if (CanDoFirstLevelTrick()) {
                    DoRandomTrick();


                    trickButtonDown = true;

                    if (GlobalSettings.showControls) {
                        if (GlobalSettings.levelSelectAutoMode) {
                            HideGUIPart(GUI_buttonTrickUpTransform);
                            ShowGUIPart(GUI_buttonTrickDownTransform);
                        }
                    }


                } else {
                    // AUTO - grinding
                    DoRandomGrind();

                    trickButtonDown = true;

                    if (GlobalSettings.showControls) {
                        if (GlobalSettings.levelSelectAutoMode) {
                            HideGUIPart(GUI_buttonTrickUpTransform);
                            ShowGUIPart(GUI_buttonTrickDownTransform);
                        }
                    }
                }
            }

            // S copies the push touch, including caching a push while a push is already running.
            if (Input.GetKeyDown(KeyCode.S)) {
                if (CanDoFirstLevelTrick() && currentMoveType != MOVE_GRINDING) {
                    if (currentTrick != TRICK_PUSH) {
                        if (currentMoveType == MOVE_ROLLING) {
                            DoTrick(TRICK_PUSH);
                        }

                        pushButtonDown = true;

                        if (GlobalSettings.showControls) {
                            HideGUIPart(GUI_buttonPushUpTransform);
                            ShowGUIPart(GUI_buttonPushDownTransform);
                        }

                    } else {
                        // cache a push

                        pushButtonCached = true;

                        // Don't check if can do first level trick
                        pushButtonDownTimer = 0f;
                        pushButtonDown = true;

                        if (GlobalSettings.showControls) {
                            HideGUIPart(GUI_buttonPushUpTransform);
                            ShowGUIPart(GUI_buttonPushDownTransform);
                        }
                    }
                }
            }
        }


    }


    /******************************************************************
	 * TRICKS
	 * **************************************************************** */

    private void StartTrickCombo() {

        // Flushing sets inTrickCombo to false and clears the list and score, so the flag must be
        // set after it.
        FlushDisplayTricks();

        // Restores the normal text color after a landed or failed color was applied.
        tricksTextMesh.transform.renderer.material.color = guiTextColor;

        inTrickCombo = true;

    }

    /// <summary>
    /// Victory, race-lost and push-off tricks never enter a combo.
    /// </summary>
    private void AddTrickToCombo(int trickType) {

        if (trickType == TRICK_VICTORY || trickType == TRICK_RACE_LOST || trickType == TRICK_PUSH_OFF) {
            return;
        }

        if (IsGrindTrick(trickType) && currentMoveType != MOVE_GRINDING) {
            // A grind trick requested while not grinding waits here until UpdateTrickDisplay sees
            // the grinding move type. Only one trick can wait, so a newer request replaces an
            // older one.
            fillerTrickInWaiting = trickType;
            return;
        }

        if (!inTrickCombo) {
            // The trick that opens a combo adds no score here. Each trick is scored when the next
            // one joins, and EndTrickCombo scores currentScoringTrick when the combo lands.
            StartTrickCombo();
        } else {

            // Scores the trick that was last in the combo, now that another trick follows it.
            currentComboScore += CalculateTrickScore(currentScoringTrick);
        }

        // The newest trick stays unscored until the next trick joins or the combo ends.
        currentScoringTrick = trickType;
        currentComboList.Add(trickType);

        RefreshTrickDisplay();

    }

    /// <summary>
    /// Fires at most once from here. Setting customGrind makes the first condition false on every
    /// later call.
    /// </summary>
    private void CheckForFallingTrickTips() {

        if (!GlobalSettings.customGrind &&
            GlobalSettings.levelSelectCurrentLevelNumber == 2 &&
            currentMoveType == MOVE_FALLING &&
            IsInRangeOfGrindableTile()) {

            GlobalSettings.customGrind = true;
            // The flag is saved right away so the tip stays used across sessions.
            GlobalSettings.SaveCustomGrind();

            showTrickTip = true;

        }
    }

    /// <summary>
    /// Has side effects: a hang-time bonus sets bigTrickBonus and resets the air timer. Calling
    /// this twice for one trick can therefore give different results.
    /// </summary>
    private float CalculateTrickScore(int trickType) {

        float trickScore = 0f;

        if (GlobalSettings.levelSelectAutoMode) {

            if (trickType == defaultGrindTrick) {
                // In auto mode the default grind is worth a quarter of the flat score. For
                // example, 100 becomes 25, and 37.5 with the hang bonus.
                trickScore = autoModeTrickScore / 4f;
            } else {
                trickScore = autoModeTrickScore;
            }

        } else {
            // In manual mode, trickScores is indexed by trick type, so every trick type needs an
            // entry.
            trickScore = trickScores[trickType];
        }

        // Extra score for big time in air (HALF PIPE)
        if (timeInAirSinceLastTrick >= bigGapHangTime) {
            bigTrickBonus = true;

            trickScore *= 1.5f;

            // Resetting the timer means one long hang boosts only one trick.
            timeInAirSinceLastTrick = 0f;
        }

        return trickScore;
    }

    private void EndTrickCombo() {


        if (inTrickCombo) {

            // A landing counts as a dud when the scoring trick's animation is on a frame from 2 up
            // to three frames before its end. With 10 frames the limit is 7, so frames 2 to 6 are
            // duds, and frames 0, 1 and 7 or later are clean.
            var maxScoringFrame = trickFrameIndexes[currentScoringTrick].Length - 3;

            if (currentFrame < maxScoringFrame && currentFrame > 1) {
                dudLanding = true;
            }

            inTrickCombo = false;

            // The last trick in the combo is scored only here.
            currentComboScore += CalculateTrickScore(currentScoringTrick);

            if (GlobalSettings.currentVehicleType == GlobalSettings.VehicleType.BLINGSON) {
                // The doubling happens before AddCurrentComboScore applies the combo, token,
                // vehicle and dud factors.
                currentComboScore *= 2f;
                tricksTextMesh.transform.renderer.material.color = guiComboLandedColor_BLINGSON;
            } else {
                tricksTextMesh.transform.renderer.material.color = guiComboLandedColor;
            }

            // Restarts the countdown that UpdateTrickDisplay uses to keep the landed text on
            // screen for trickDisplayDelay.
            trickDisplayTimer = 0f;

            // sum the current combo score to the current score
            AddCurrentComboScore();

            // Runs after scoring, so the final points appear, and before dudLanding is cleared, so
            // SKETCHY can appear.
            RefreshTrickDisplay();

            // add to list of combos
            string tricksString = ArrayListToString(currentComboList);
            // The key is added after AddCurrentComboScore has counted repeats, so a combo is never
            // counted as a repeat of itself.
            comboList.Add(tricksString);

            currentComboList.Clear();

            dudLanding = false;

        }

    }

    /// <summary>
    /// Joins the items with a trailing underscore after each one, so [3, 7] becomes "3_7_". An
    /// empty list gives an empty string.
    /// </summary>
    private string ArrayListToString(ArrayList theList) {

        var tricksString = string.Empty;
        for (var i = 0; i < theList.Count; i++) {
            tricksString += string.Empty + theList[i] + "_";
        }

        return tricksString;
    }

    private void AddCurrentComboScore() {

        // Was this combo already used?
        string tricksString = ArrayListToString(currentComboList);
        // The combo bonus is half the trick count with a minimum of 1. One or two tricks give 1,
        // three give 1.5, and four give 2.
        float currentComboBonus = (float)(currentComboList.Count);
        currentComboBonus = currentComboBonus / 2f;
        if (currentComboBonus < 1f) {
            currentComboBonus = 1f;
        }

        var comboOccuranceCount = 0;
        // Counts how often this exact trick sequence has landed before.
        for (var c = 0; c < comboList.Count; c++) {
            if (comboList[c].Equals(tricksString)) {
                comboOccuranceCount++;
            }
        }

        // ADD SLASH FOR EACH DUP
        currentComboScore = currentComboScore / (comboOccuranceCount + 1f);
        // Each earlier use divides the score. For example, 400 raw points for four tricks seen
        // once before gives 400 / 2 × 2 = 400.
        currentComboScore = currentComboBonus * currentComboScore;

        if (currentComboBonus > 1f) {
            comboBonus = true;
            // The cast truncates, so a bonus of 1.5 is stored as 1. RefreshTrickDisplay clears
            // this flag and the multiplier.
            comboMultiplier = (int)currentComboBonus;
        }

        // A token multiplier of zero means no token, so it is skipped rather than zeroing the
        // score.
        if (tokenMultiplier > 0) {
            currentComboScore = tokenMultiplier * currentComboScore;
        }

        if (vehicleBonus) {
            currentComboScore *= 1.5f;
        }

        // A sketchy landing keeps half the score after every other factor.
        if (dudLanding) {
            currentComboScore = 0.5f * currentComboScore;
        }

        var previousScore = 0f;

        if (GlobalSettings.levelSelectMode) {
            previousScore = GlobalSettings.levelSelectCurrentScore;
        }

        if (GlobalSettings.levelSelectMode) {

            GlobalSettings.levelSelectCurrentScore += (int)currentComboScore;

            // Grants a life when the score crosses a multiple of extraLifeScore. With 10000, going
            // from 9500 to 10300 gives 0 then 1 and adds one life. Crossing two multiples at once
            // still adds only one life.
            var prevLives = (int)(previousScore / extraLifeScore);
            var currentLives = (int)(GlobalSettings.levelSelectCurrentScore / extraLifeScore);

            if (prevLives < currentLives) {
                AddLife();
            }
        }


        UpdateCurrentScore();

    }

    /// <summary>
    /// The text is written only in level-select mode. The star meter is always based on
    /// levelSelectCurrentScore, with the location and level numbers counted from 1 in the table.
    /// </summary>
    private void UpdateCurrentScore() {

        if (GlobalSettings.levelSelectMode) {
            scoreTextMesh.text = string.Empty + GlobalSettings.levelSelectCurrentScore;
        }


        float scoreToBeat = GlobalSettings.levelScoresToBeat[GlobalSettings.levelSelectCurrentLocationNumber - 1, GlobalSettings.levelSelectCurrentLevelNumber - 1];
        float currentScore = GlobalSettings.levelSelectCurrentScore;

        float scorePercentage = currentScore / scoreToBeat;

        HideGUIPart(GUI_star1);
        HideGUIPart(GUI_star2);
        HideGUIPart(GUI_star3);
        HideGUIPart(GUI_star4);
        HideGUIPart(GUI_star5);
        HideGUIPart(GUI_star6);
        HideGUIPart(GUI_star7);
        HideGUIPart(GUI_star8);
        HideGUIPart(GUI_star9);

        // Exactly one of the nine stars shows, one per eighth of the target. For example, 3000 of
        // 8000 is 0.375, which fails the 0.375 test and shows star 4. A target of zero gives
        // infinity or NaN, both of which show star 9.
        if (scorePercentage < 0.125f) ShowGUIPart(GUI_star1);
        else if (scorePercentage < 0.25f) ShowGUIPart(GUI_star2);
        else if (scorePercentage < 0.375f) ShowGUIPart(GUI_star3);
        else if (scorePercentage < 0.5f) ShowGUIPart(GUI_star4);
        else if (scorePercentage < 0.625f) ShowGUIPart(GUI_star5);
        else if (scorePercentage < 0.750f) ShowGUIPart(GUI_star6);
        else if (scorePercentage < 0.875f) ShowGUIPart(GUI_star7);
        else if (scorePercentage < 1f) ShowGUIPart(GUI_star8);
        else ShowGUIPart(GUI_star9);

    }

    private void UpdateScrollingTrickText() {
        // Eases the text toward its start position raised by trickDisplayOffsetY. Lerp clamps the
        // 5 × delta factor to 1, so a long frame snaps straight to the target.
        tricksTextMesh.transform.localPosition = Vector3.Lerp(
            tricksTextMesh.transform.localPosition,
            new Vector3(tricksTextStartPosition.x,
                tricksTextStartPosition.y + trickDisplayOffsetY,
                tricksTextStartPosition.z),
            5f * currentDelta
        );
    }

    /// <summary>
    /// Rebuilds the full text from currentComboList each call, one " + NAME" row per trick. The
    /// default jump trick is shown as BOOST while boostingCombo is set.
    /// </summary>
    private void RefreshTrickDisplay() {

        // Show tricks
        int trickDisplayCount = 0;
        tricksDisplayText = string.Empty;
        for (var i = 0; i < currentComboList.Count; i++) {

            int trick = (int)currentComboList[i];

            tricksDisplayText += " + ";
            if (trick == defaultJumpTrick && boostingCombo) {
                tricksDisplayText += "BOOST";
            } else {
                tricksDisplayText += trickDescriptions[trick];
            }

            trickDisplayCount++;

            tricksDisplayText += "\n";
        }

        if (dudLanding) {
            tricksDisplayText += "  SKETCHY!!!";
        }

        // Moves the text up one row step for each row past the visible count. With 6 tricks and 4
        // visible rows the offset is 2 steps. Only FlushDisplayTricks sets it back to zero.
        if (trickDisplayCount > textRowsVisible) {
            float diff = trickDisplayCount - textRowsVisible;
            trickDisplayOffsetY = diff * trickRowOffsetAmount;
        }

        // Consumes the combo flag set by AddCurrentComboScore. When the bumped row count is even,
        // Trim also removes the first row's leading space and any trailing whitespace before a
        // single newline is put back.
        if (comboBonus) {
            comboBonus = false;
            comboMultiplier = 0;
            trickDisplayCount++;
            if (trickDisplayCount % 2 == 0) {
                if (tricksDisplayText.EndsWith("\n")) {
                    tricksDisplayText = tricksDisplayText.Trim();
                    tricksDisplayText += "\n";
                }
            }
        }

        // Outside a combo, meaning after a landing, a summary is added: an optional BLING line and
        // the score truncated to whole points.
        if (!inTrickCombo) {

            // Finish off the display
            if (!tricksDisplayText.EndsWith("\n")) {
                tricksDisplayText += "\n";
            }

            if (GlobalSettings.currentVehicleType == GlobalSettings.VehicleType.BLINGSON) {
                tricksDisplayText += "   BLING x2!\n";
            }

            tricksDisplayText += "   " + (int)currentComboScore + " pts";
        }

        tricksTextMesh.text = tricksDisplayText;
    }

    private void UpdateTrickDisplay() {


        if (inTrickCombo) {

            // Adjust hang time
            if (currentMoveType != MOVE_GRINDING) {
                // Any move type other than grinding counts toward hang time, rolling included.
                // Grinding resets it.
                timeInAirSinceLastTrick += currentDelta;
            } else {
                timeInAirSinceLastTrick = 0f;
            }

            if (fillerTrickInWaiting != TRICK_NONE && currentMoveType == MOVE_GRINDING) {
                // Adding the waiting grind while inTrickCombo is set scores the trick before it.
                AddTrickToCombo(fillerTrickInWaiting);
                fillerTrickInWaiting = TRICK_NONE;
            }

        } else {

            // Wait for a short time before clearing out display list
            trickDisplayTimer += currentDelta;
            // After a landing or bail, the text stays for trickDisplayDelay seconds, then
            // FlushDisplayTricks clears the text and all combo fields.
            if (trickDisplayTimer >= trickDisplayDelay) {
                trickDisplayTimer = 0f;
                FlushDisplayTricks();
            }
        }
    }

    private bool CheckButtonHit(Transform buttonCheck, Vector2 touchPos) {
        RaycastHit hitResult;
        // Only the first collider along the ray counts. A collider in front of the button, or one
        // on a child of the button, makes this return false.
        if (Physics.Raycast(Camera.main.ScreenPointToRay((Vector3)touchPos), out hitResult)) {
            if (hitResult.transform.Equals(buttonCheck)) {
                return true;
            }
        }
        return false;
    }

    private bool CheckButtonHit(Transform buttonCheck) {
        // The mouse version of the touch hit test above.
        Vector2 mousePos = Input.mousePosition;
        RaycastHit hitResult;

        if (Physics.Raycast(Camera.main.ScreenPointToRay(mousePos), out hitResult)) {
            if (hitResult.transform.Equals(buttonCheck)) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Scans tilesAheadToCheck columns, each from the current row down through tilesBelowToCheck
    /// rows. It returns (tile ID, slope) for the first tile with a nonzero slope and (0, 0) when
    /// none is found. Columns are the outer loop, so a deep tile in a nearer column wins over a
    /// shallow tile further ahead.
    /// </summary>
    private Vector2 GetCurrentRotation() {
        rotationTilesAway = 0f;
        var currentTileIndex = GetCurrentTileIndex();

        bool firstLoop = false;

        for (var i = 0; i < tilesAheadToCheck; i++) {

            // Curved tiles are skipped only in columns ahead. In the current column their slope is
            // used.
            if (i == 0) {
                firstLoop = true;
            } else {
                firstLoop = false;
            }

            bool isCurvedTile = false;

            for (var j = 0; j < tilesBelowToCheck; j++) {

                float tilesAheadDistance = i * GlobalSettings.tileWidth;

                var checkTileX = (int)currentTileIndex.x + i;
                var checkTileY = (int)currentTileIndex.y + j;


                var tile = GetTileAtIndex(checkTileX, checkTileY, true);
                if (tile != null) {

                    float originalCollisionX = collisionPoint.position.x;

                    // Shifts collisionPoint by i tiles to sample the slope ahead, then moves it
                    // back before any return, so the caller sees it unchanged.
                    collisionPoint.position = new Vector3(collisionPoint.position.x + tilesAheadDistance, collisionPoint.position.y, collisionPoint.position.z);
                    var rotAmount = tile.GetSlopeAtCollisionPoint(collisionPoint);

                    if (tile.IsCurvedTile() && !firstLoop) {
                        isCurvedTile = true;
                    } else {
                        isCurvedTile = false;
                    }

                    collisionPoint.position = new Vector3(originalCollisionX, collisionPoint.position.y, collisionPoint.position.z);

                    if (rotAmount != 0f && !isCurvedTile) {

                        // Records how many rows below the hit was, not how many columns ahead.
                        // UpdateRotation rotates slowly in the air when this is 3 or more.
                        rotationTilesAway = j;

                        return new Vector2(tile.GetTileID(), rotAmount);
                    }

                }

            }

        }

        return new Vector2(0f, 0f);

    }

    /// <summary>
    /// Clears the same combo fields as FlushDisplayTricks, but leaves the text mesh and its
    /// position alone. The last text then shows in the failed color until UpdateTrickDisplay
    /// flushes it after the delay. Unlike a flush, it clears boostingCombo even while boosting.
    /// </summary>
    private void CancelCombo() {

        tricksTextMesh.transform.renderer.material.color = guiComboFailedColor;
        ShowGUIPart(GUI_bailedTransform);

        tricksDisplayText = string.Empty;
        boostingCombo = false;
        currentComboList.Clear();
        inTrickCombo = false;
        fillerTrickInWaiting = TRICK_NONE;
        timeInAirSinceLastTrick = 0f;
        currentComboScore = 0f;
        bigTrickBonus = false;
        vehicleBonus = false;
        comboBonus = false;
        comboMultiplier = 0;
        tokenMultiplier = 0;
        trickDisplayTimer = 0f;

        currentScoringTrick = TRICK_NONE;
    }

    /// <summary>
    /// Returns the display and every combo field to their idle state. StartTrickCombo relies on
    /// this before a new combo begins.
    /// </summary>
    private void FlushDisplayTricks() {


        tricksDisplayText = string.Empty;
        tricksTextMesh.text = string.Empty;

        tricksTextMesh.transform.localPosition = tricksTextStartPosition;
        trickDisplayOffsetY = 0f;

        // A boost still running keeps its BOOST label for the next combo.
        if (!boosting) {
            boostingCombo = false;
        }

        currentComboList.Clear();
        inTrickCombo = false;
        fillerTrickInWaiting = TRICK_NONE;
        timeInAirSinceLastTrick = 0f;

        currentComboScore = 0f;
        bigTrickBonus = false;
        vehicleBonus = false;
        comboBonus = false;
        trickDisplayTimer = 0f;
        comboMultiplier = 0;
        tokenMultiplier = 0;

        currentScoringTrick = TRICK_NONE;
    }

    private void UpdateTimer() {
    }

    /// <summary>
    /// Follows the tile's slope when the tile applies rotation to the skater. Otherwise the target
    /// is level, but the tile ID is still passed.
    /// </summary>
    private void UpdateRotation(Tile currentTile) {

        if (currentTile.ApplyRotation(theSkater)) {
            float rotAmount = currentTile.GetSlopeAtCollisionPoint(collisionPoint);
            UpdateRotation(rotAmount, currentTile.GetTileID());
        } else {
            UpdateRotation(0f, currentTile.GetTileID());
        }
    }

    /// <summary>
    /// Every branch below gives a target of -rotationAmount around z. A NaN slope on a nonzero tile
    /// fails all three tests and clears skaterSlopeYOffset instead.
    /// </summary>
    private void UpdateRotation(float rotationAmount, int tileID) {

        if (isFlipping) {
            // Don't update a flipping trick
            return;
        }

        Quaternion targetRotation = theSkater.rotation;
        bool rotSuccess = false;

        if (currentMoveType == MOVE_SLAMMING) {
            // While slamming, the skater spins 1000 degrees per second and ignores the slope.
            theSkater.Rotate(new Vector3(0f, 0f, 1000f * currentDelta));
            return;
        }

        // only adjust this when the current tile rotation isn't null
        if (tileID != 0) {

            // Set rotation to the slope of the angle
            if (rotationAmount > 0f) {
                targetRotation = Quaternion.Euler(new Vector3(0f, 0f, -rotationAmount));
                rotSuccess = true;

            } else if (rotationAmount < 0f) {
                targetRotation = Quaternion.Euler(new Vector3(0f, 0f, -rotationAmount));
                rotSuccess = true;

            } else if (rotationAmount == 0f) {
                targetRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
                rotSuccess = true;
            }


        } else {
            targetRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
            rotSuccess = true;
        }

        // On the ground, the turn rate scales with the share of maximum speed, so half speed turns
        // half as fast. Slow-rotation tiles use an extra 0.7 factor. Slerp clamps the factor, so a
        // negative speed gives no turn.
        if (rotSuccess) {
            if (collisionLock) {
                if (currTile != null) {

                    // How does skater's speed affect rotation?
                    float speedPercentage = moveVector.x / maximumSpeed;

                    if (currTile.IsSlowRotation(theSkater)) {
                        theSkater.rotation = Quaternion.Slerp(theSkater.rotation, targetRotation, currentDelta * fastRotationSlerpSpeed * speedPercentage * 0.7f);
                    } else if (currTile.IsGrind(collisionPoint)) {
                        theSkater.rotation = Quaternion.Slerp(theSkater.rotation, targetRotation, currentDelta * grindRotationSlerpSpeed * speedPercentage);
                    } else {
                        theSkater.rotation = Quaternion.Slerp(theSkater.rotation, targetRotation, currentDelta * fastRotationSlerpSpeed * speedPercentage);
                    }


                } else {
                    theSkater.rotation = Quaternion.Slerp(theSkater.rotation, targetRotation, currentDelta * slowRotationSlerpSpeed);
                }

            } else {

                // In the air, a slope found 3 or more rows below turns slowly, and a closer one
                // turns at the normal rate.
                if (rotationTilesAway >= 3) {
                    theSkater.rotation = Quaternion.Slerp(theSkater.rotation, targetRotation, currentDelta * slowRotationSlerpSpeed);
                } else {
                    theSkater.rotation = Quaternion.Slerp(theSkater.rotation, targetRotation, currentDelta * rotationSlerpSpeed);
                }

            }

        } else {
            skaterSlopeYOffset = 0f;
        }
    }

    private Vector2 GetCurrentTileIndex() {
        return GetCurrentTileIndex(POINT_MID);
    }

    /// <summary>
    /// Finds the child points on first use. The rear point is the child named LeftPoint.
    /// </summary>
    private Vector2 GetCurrentTileIndex(int pointID) {

        if (skaterMidPoint == null) {
            skaterMidPoint = theSkater.Find("MidPoint");
        }
        if (skaterRearPoint == null) {
            skaterRearPoint = theSkater.Find("LeftPoint");
        }

        Transform targetTransform = skaterMidPoint;
        if (pointID == POINT_MID) {
            targetTransform = skaterMidPoint;
        }
        if (pointID == POINT_REAR) {
            targetTransform = skaterRearPoint;
        }

        // Adding half a tile before truncating picks the nearest tile center. Rows grow downward,
        // so y is negated. With tile sizes of 1, a position of (2.6, -2.4) gives (3.1, -2.9) and
        // the index (3, 2).
        var myXPos = targetTransform.position.x + (GlobalSettings.tileWidth / 2f);
        var myYPos = targetTransform.position.y - (GlobalSettings.tileHeight / 2f);

        var xIndex = (int)(myXPos / tileWidth);
        var yIndex = (int)(myYPos / tileHeight) * -1;

        return new Vector2(xIndex, yIndex);
    }

    /// <summary>
    /// The same index math as GetCurrentTileIndex, applied to any world point.
    /// </summary>
    private Vector2 GetTileIndexByCoords(float xp, float yp) {
        var myXPos = xp + (GlobalSettings.tileWidth / 2f);
        var myYPos = yp - (GlobalSettings.tileHeight / 2f);

        var xIndex = (int)(myXPos / tileWidth);
        var yIndex = (int)(myYPos / tileHeight) * -1;

        return new Vector2(xIndex, yIndex);
    }

    /// <summary>
    /// Converts a cell back to world space. y is moved up by half the skater height less the
    /// collision buffer.
    /// </summary>
    private Vector2 GetTilePositionFromXY(float xp, float yp) {
        var xPos = xp * tileWidth;
        var yPos = (yp * -tileHeight) + (GlobalSettings.skaterHeight / 2f) - Tile.collisionBuffer;

        return new Vector2(xPos, yPos);
    }

    /// <summary>
    /// Either tile is null when its point is over an empty cell or outside the map.
    /// </summary>
    private void FindCurrentTiles() {

        tilePos = GetCurrentTileIndex(POINT_MID);
        var tileposx = (int)tilePos.x;
        var tileposy = (int)tilePos.y;

        tilePosRear = GetCurrentTileIndex(POINT_REAR);
        var tileposrearx = (int)tilePosRear.x;
        var tileposreary = (int)tilePosRear.y;

        currTile = GetTileAtIndex(tileposx, tileposy, true);
        currRearTile = GetTileAtIndex(tileposrearx, tileposreary, true);
    }

    /// <summary>
    /// levelMap is indexed [row, column]. Dimension 1 holds the columns and dimension 0 the rows.
    /// Out-of-range cells and values of 0 or less give null.
    /// </summary>
    private Tile GetTileAtIndex(int xPos, int yPos, bool checkSlams) {

        int checkXPos = xPos;
        int checkYPos = yPos;

        // Handle out of bounds issue
        if (checkXPos < 0 || checkXPos >= levelSetupScript.levelMap.GetLength(1)) {
            return null;
        }

        // Check for out of bounds
        if (checkYPos < 0 || checkYPos >= levelSetupScript.levelMap.GetLength(0)) {
            return null;
        }

        int tileType = levelSetupScript.levelMap[checkYPos, checkXPos];

        // no tile found
        if (tileType <= 0) {
            return null;
        }

        if (tileMappings[tileType] != null) {

            // tileMappings holds one Tile per type, so this overwrites that shared instance's
            // position. A returned tile is positioned only for the latest lookup of its type.
            tileMappings[tileType].tilePos = new Vector3(tileWidth * checkXPos, tileHeight * checkYPos * -1f, tileZPos);
        }

        return (tileMappings[tileType]);
    }

    /// <summary>
    /// Push, landings, grinds and no trick do not count as tricking. Any other trick counts
    /// whatever the move type.
    /// </summary>
    private bool IsTricking() {
        if (currentTrick == TRICK_NONE)
            return false;

        if (currentTrick == TRICK_PUSH)
            return false;

        if (currentTrick == TRICK_LAND_SOFT || currentTrick == TRICK_LAND_HARD)
            return false;

        if (IsGrindTrick(currentTrick))
            return false;

        if (currentMoveType == MOVE_FALLING || currentMoveType == MOVE_JUMPING) {
            return true;
        }

        return true;
    }

    private bool IsFillerTile(int tileType) {
        // Tile types 15 to 21 inclusive count as filler.
        if (tileType == 15 || tileType == 16 || tileType == 17 || tileType == 18 || tileType == 19 || tileType == 20 || tileType == 21)
            return true;

        return false;
    }

    /// <summary>
    /// Looks for a grindable tile in 11 cells: up to 3 rows below in the current column, rows 0 to
    /// 3 in the next column, and rows 2 to 3 in the two columns after that. Every check uses the
    /// current collisionPoint.
    /// </summary>
    private bool IsInCloseRangeOfGrindableTile() {
        // Even if already grinding, check special

        if (currentMoveType == MOVE_SLAMMING)
            return false;


        if (currTile != null && currTile.IsGrind(collisionPoint))
            return true;

        var currentIndex = GetCurrentTileIndex();

        rangeTiles[0] = GetTileAtIndex((int)currentIndex.x, (int)currentIndex.y + 1, false);
        rangeTiles[1] = GetTileAtIndex((int)currentIndex.x, (int)currentIndex.y + 2, false);
        rangeTiles[2] = GetTileAtIndex((int)currentIndex.x, (int)currentIndex.y + 3, false);

        rangeTiles[3] = GetTileAtIndex((int)currentIndex.x + 1, (int)currentIndex.y + 0, false);
        rangeTiles[4] = GetTileAtIndex((int)currentIndex.x + 1, (int)currentIndex.y + 1, false);
        rangeTiles[5] = GetTileAtIndex((int)currentIndex.x + 1, (int)currentIndex.y + 2, false);
        rangeTiles[6] = GetTileAtIndex((int)currentIndex.x + 1, (int)currentIndex.y + 3, false);

        rangeTiles[7] = GetTileAtIndex((int)currentIndex.x + 2, (int)currentIndex.y + 2, false);
        rangeTiles[8] = GetTileAtIndex((int)currentIndex.x + 2, (int)currentIndex.y + 3, false);

        rangeTiles[9] = GetTileAtIndex((int)currentIndex.x + 3, (int)currentIndex.y + 2, false);
        rangeTiles[10] = GetTileAtIndex((int)currentIndex.x + 3, (int)currentIndex.y + 3, false);

        // Reads only the first 11 slots, so entries left from the wider scan are never read here.
        for (var i = 0; i < 11; i++) {
            if (rangeTiles[i] != null) {

                if (rangeTiles[i].IsGrind(collisionPoint)) {
                    return true;
                }

            }
        }

        return false;

    }

    /// <summary>
    /// Covers a wider area of 24 cells reaching 6 or 7 rows below, so rangeTiles needs at least 24
    /// slots.
    /// </summary>
    private bool IsInRangeOfGrindableTile() {
        // Even if already grinding, check special

        if (currentMoveType == MOVE_SLAMMING)
            return false;


        if (currTile != null && currTile.IsGrind(collisionPoint))
            return true;

        var currentIndex = GetCurrentTileIndex();

        rangeTiles[0] = GetTileAtIndex((int)currentIndex.x, (int)currentIndex.y + 1, false);
        rangeTiles[1] = GetTileAtIndex((int)currentIndex.x, (int)currentIndex.y + 2, false);
        rangeTiles[2] = GetTileAtIndex((int)currentIndex.x, (int)currentIndex.y + 3, false);
        rangeTiles[3] = GetTileAtIndex((int)currentIndex.x, (int)currentIndex.y + 4, false);
        rangeTiles[4] = GetTileAtIndex((int)currentIndex.x, (int)currentIndex.y + 5, false);
        rangeTiles[5] = GetTileAtIndex((int)currentIndex.x, (int)currentIndex.y + 6, false);

        rangeTiles[6] = GetTileAtIndex((int)currentIndex.x + 1, (int)currentIndex.y + 0, false);
        rangeTiles[7] = GetTileAtIndex((int)currentIndex.x + 1, (int)currentIndex.y + 1, false);
        rangeTiles[8] = GetTileAtIndex((int)currentIndex.x + 1, (int)currentIndex.y + 2, false);
        rangeTiles[9] = GetTileAtIndex((int)currentIndex.x + 1, (int)currentIndex.y + 3, false);
        rangeTiles[10] = GetTileAtIndex((int)currentIndex.x + 1, (int)currentIndex.y + 4, false);
        rangeTiles[11] = GetTileAtIndex((int)currentIndex.x + 1, (int)currentIndex.y + 5, false);
        rangeTiles[12] = GetTileAtIndex((int)currentIndex.x + 1, (int)currentIndex.y + 6, false);

        rangeTiles[13] = GetTileAtIndex((int)currentIndex.x + 2, (int)currentIndex.y + 2, false);
        rangeTiles[14] = GetTileAtIndex((int)currentIndex.x + 2, (int)currentIndex.y + 3, false);
        rangeTiles[15] = GetTileAtIndex((int)currentIndex.x + 2, (int)currentIndex.y + 4, false);
        rangeTiles[16] = GetTileAtIndex((int)currentIndex.x + 2, (int)currentIndex.y + 5, false);
        rangeTiles[17] = GetTileAtIndex((int)currentIndex.x + 2, (int)currentIndex.y + 6, false);

        rangeTiles[18] = GetTileAtIndex((int)currentIndex.x + 3, (int)currentIndex.y + 2, false);
        rangeTiles[19] = GetTileAtIndex((int)currentIndex.x + 3, (int)currentIndex.y + 3, false);
        rangeTiles[20] = GetTileAtIndex((int)currentIndex.x + 3, (int)currentIndex.y + 4, false);
        rangeTiles[21] = GetTileAtIndex((int)currentIndex.x + 3, (int)currentIndex.y + 5, false);
        rangeTiles[22] = GetTileAtIndex((int)currentIndex.x + 3, (int)currentIndex.y + 6, false);

        rangeTiles[23] = GetTileAtIndex((int)currentIndex.x + 3, (int)currentIndex.y + 7, false);


        for (var i = 0; i < rangeTiles.Length; i++) {
            if (rangeTiles[i] != null) {

                if (rangeTiles[i].IsGrind(collisionPoint)) {
                    return true;
                }

            }
        }

        return false;

    }
}
