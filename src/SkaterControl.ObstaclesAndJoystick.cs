/*
 * Handles the skater's per-frame obstacle and touch work. UpdateMovingObjects moves boulders, cars
 * and birds from the shared boulder list and triggers cliff hangers, whale spouts, whale jumps,
 * saws and ghouls. On the first collision it finds, it starts a slam and returns at once. The
 * nearest distances it gathers feed PlayDynamicSFX, which scales looping sound volume by how close
 * the skater is. UpdateJoystick turns right-half swipes into directional tricks and left-half taps
 * into pushes, and moves the on-screen knob through SetJoystickPosition until a timer recenters
 * it. Checkpoint and finish tests compare the current tile index with tile indices held by
 * levelSetupScript.
 */
using UnityEngine;
using System;

public partial class SkaterControl : MonoBehaviour {

	/// <summary>
	/// Does nothing while slamming. Otherwise it scans the lists in a fixed order: boulder list,
	/// cliff hangers, whale spouts, whale jumps, saws, then ghouls. Any collision calls OnSlamStart
	/// and returns, which skips the remaining lists and the sound update at the end for that frame.
	/// </summary>
	private void UpdateMovingObjects() {
		if (currentMoveType == MOVE_SLAMMING) {
			return;
		}

		// Very large starting values stand for "nothing seen yet". The loops lower several of them
		// with min comparisons, and closestBoulder, closestCar and closestSaw are later passed to
		// PlayDynamicSFX as distances.
		float closestBoulder = 9999999f;
		float closestIceBoulder = 9999999f;
		float closestCarBeforeThis = 9999999f;
		float closestCar = 9999999f;
		float closestBird = 9999999f;
		float closestCliffHanger = 9999999f;
		float closestWhaleSpout = 9999999f;
		float closestWhaleJump = 9999999f;

		float closestSaw = 9999999f;
		float closestGhoul = 9999999f;
		
		// These flags record whether any boulder or car was activated this frame. At the end they
		// decide whether the boulder and engine loops start or stop.
		bool bouldersMoving = false;
		
		bool carsMoving = false;
		
		// The boulder list is shared by location types. Locations 1 and 2 read its entries as
		// Boulder components, while location 4 reads them as Car or Bird components. distToObject
		// is measured from the skater's position to the object's origin.
		for (int i=0; i < GlobalSettings.boulderList.Count; i++) {
			Transform currentBoulderTransform = (Transform)GlobalSettings.boulderList[i];
			float distToObject = Vector3.Distance(theSkater.position, currentBoulderTransform.position);
			if (locationNumberForObjects == 1 || locationNumberForObjects == 2) {
				currentBoulder = (Boulder)currentBoulderTransform.GetComponent(typeof(Boulder));
				if (currentBoulder != null) {	
					if (distToObject < boulderTriggerDistance) {
						// A boulder starts rolling once the skater is more than 10 units to its
						// right. After that, boulderActivated keeps it rolling even if the skater
						// falls back. A blocked boulder is never moved again.
						if ( theSkater.position.x > currentBoulder.transform.position.x + 10f || currentBoulder.boulderActivated ) {
							if (!currentBoulder.boulderBlocked) {
								currentBoulder.boulderActivated = true;
								bouldersMoving = true;
								
								currentBoulderVelocity = currentBoulder.GetVelocity();
								currentBoulderRotationSpeed = currentBoulder.GetRotationSpeed();
								
								Vector3 oldBoulderPos = currentBoulderTransform.position;

								// Moves the boulder by velocity times currentDelta. For example,
								// velocity (-20, -5, 0) with a delta of 0.02 moves it by (-0.4,
								// -0.1, 0).
								currentBoulderTransform.position = new Vector3(currentBoulderTransform.position.x + (currentBoulderVelocity.x * currentDelta), currentBoulderTransform.position.y + (currentBoulderVelocity.y * currentDelta), currentBoulderTransform.position.z + (currentBoulderVelocity.z * currentDelta));
								
								// The probe point sits 2.75 units below the boulder's origin. The
								// tile lookup and collision test therefore use the point under the
								// boulder rather than its centre.
								movingObjectBasePoint.position = new Vector3(currentBoulderTransform.position.x, currentBoulderTransform.position.y - 2.75f, currentBoulderTransform.position.z);
								
								currentBoulderTransform.Rotate(0f, 0f, currentBoulderRotationSpeed * currentDelta);
								
								Vector2 tileIndex  = GetTileIndexByCoords(movingObjectBasePoint.position.x, movingObjectBasePoint.position.y);
								
								currentBoulderTile = GetTileAtIndex((int)tileIndex.x, (int)tileIndex.y, true);
								
								if (currentBoulderTile != null) {
									// When the probe touches the tile, the slope there is stored
									// on the boulder. If the boulder rejects that tile ID, it
									// bursts: the snowball effect and sound play, this frame's
									// move is undone, and the boulder is marked blocked and parked
									// at a far-off position.
									if (currentBoulderTile.CheckCollision(currentBoulderTransform, movingObjectBasePoint, true)) {
                                        currentBoulder.currentTileSlope = currentBoulderTile.GetSlopeAtCollisionPoint(movingObjectBasePoint);
										if (!currentBoulder.IsValidBoulderTile(currentBoulderTile.GetTileID())) {
											snowballEmitter.transform.position = currentBoulder.transform.position;
											snowballEmitter.Emit();
											PlaySound(soundSnowballExplode);
											currentBoulderTransform.position = oldBoulderPos;
											closestBoulder = closestIceBoulder;
											currentBoulder.boulderBlocked = true;
											currentBoulder.transform.position = new Vector3(-99999f, -99999f, -9999f);
										}
									}
								}
							}
						}
					}
				// Skater collision is tested for every Boulder in locations 1 and 2, not only
				// moving ones. The feet point uses a radius of 4 when the skater is right of the
				// boulder and 3 otherwise. The body centre and head point then use a radius of 2.
				// The first match starts a slam and ends the whole update.
				if (theSkater.position.x > currentBoulderTransform.position.x && Mathf.Abs(Vector3.Distance(collisionPoint.position, currentBoulderTransform.position)) < 4f) {
					if (currentMoveType == MOVE_SLAMMING) {
						return;
					}

					OnSlamStart();
					return;									
				} else if (theSkater.position.x <= currentBoulderTransform.position.x && Mathf.Abs(Vector3.Distance(collisionPoint.position, currentBoulderTransform.position)) < 3f) {
					if (currentMoveType == MOVE_SLAMMING) {
						return;
					}

					OnSlamStart();
					return;									
				} else if (Mathf.Abs(Vector3.Distance(theSkater.position, currentBoulderTransform.position)) < 2f) {
					if (currentMoveType == MOVE_SLAMMING) {
						return;
					}

					OnSlamStart();
					return;									
				} else if (Mathf.Abs(Vector3.Distance(headCollisionPoint.position, currentBoulderTransform.position)) < 2f) {
					if (currentMoveType == MOVE_SLAMMING) {
						return;
					}

					OnSlamStart();
					return;									
				}
			}
			}
			// Location 4 reuses the boulder list. An entry with a Car component is handled as a
			// car; otherwise, if it has a Bird component, it is handled as a bird.
			if (locationNumberForObjects == 4) {
				currentCar = (Car)currentBoulderTransform.GetComponent(typeof(Car));
				currentBird = (Bird)currentBoulderTransform.GetComponent(typeof(Bird));
				if (currentCar != null) {
					// The minimum from before this car is kept so that, if this car gets blocked
					// this frame, its distance can be withdrawn from the value used for the engine
					// sound.
					closestCarBeforeThis = closestCar;
					// Fixed wheel spin rate. It is applied as a z rotation of this value times
					// currentDelta to both wheels.
					currentBoulderRotationSpeed = -650f;
					if (distToObject < closestCar) {
						closestCar = distToObject;
					}
					if (distToObject < boulderTriggerDistance) {
						if (!currentCar.carBlocked) {
							// A car starts once the skater is more than 19 units to its right, and
							// carActivated keeps it going after that. Activation is checked only
							// inside the not-blocked test, so a blocked car never moves again.
							if ( theSkater.position.x > currentCar.transform.position.x + 19f || currentCar.carActivated ) {
								currentCar.carActivated = true;
								carsMoving = true;
							}
							if (currentCar.carActivated) {
								currentBoulderVelocity = currentCar.GetCarVelocity();
								
								Vector3 oldBoulderPos = currentBoulderTransform.position;
								
								currentBoulderTransform.position = new Vector3(currentBoulderTransform.position.x + (currentBoulderVelocity.x * currentDelta), currentBoulderTransform.position.y + (currentBoulderVelocity.y * currentDelta), currentBoulderTransform.position.z + (currentBoulderVelocity.z * currentDelta));
								
								if (currentBoulderTransform.position.y > oldBoulderPos.y) {
									// rising boulders not yet supported
									currentBoulderTransform.position = oldBoulderPos;
								}
								
								// The car's probe point is 10 units along +x and 3.2 units below
								// its origin. The tile under that point decides whether the move
								// is kept.
								movingObjectBasePoint.position = new Vector3(currentBoulderTransform.position.x + 10f, currentBoulderTransform.position.y - 3.2f, currentBoulderTransform.position.z);
								
								Vector2 tileIndex  = GetTileIndexByCoords(movingObjectBasePoint.position.x, movingObjectBasePoint.position.y);
								currentBoulderTile = GetTileAtIndex((int)tileIndex.x, (int)tileIndex.y, true);
								
								if (currentBoulderTile != null) {
									if (currentBoulderTile.CheckCollision(currentBoulderTransform, movingObjectBasePoint, true)) {
										// Touching a tile the car rejects, or hitting another car,
										// undoes this frame's move. It also restores the earlier
										// closest-car distance and blocks the car for good.
										// Otherwise the move stands and both wheels spin.
										if (!currentCar.IsValidCarTile(currentBoulderTile.GetTileID()) || CheckHitOtherCar(currentBoulderTransform)) {
											currentBoulderTransform.position = oldBoulderPos;
											closestCar = closestCarBeforeThis;
											currentCar.carBlocked = true;
										} else {
											currentCar.lhsWheel.Rotate(0f, 0f, currentBoulderRotationSpeed * currentDelta);
											currentCar.rhsWheel.Rotate(0f, 0f, currentBoulderRotationSpeed * currentDelta);
										}
									} else {
										// When the probe is not touching the tile, the move is
										// undone unless that tile's ID equals
										// GlobalSettings.policeCarID.
										if (currentBoulderTile.GetTileID() != GlobalSettings.policeCarID) {
											currentBoulderTransform.position = oldBoulderPos;
										}
									}
								}
							}
						}
					}
						
					// A car hit is a ray cast from the feet point along +z against the car's box
					// collider, limited to cars within the trigger distance. This check runs for
					// idle and blocked cars as well as moving ones.
					collisionPointRay = new Ray(collisionPoint.position, Vector3.forward);

					carCollider = (BoxCollider)currentBoulderTransform.GetComponent(typeof(BoxCollider));

					if (currentMoveType != MOVE_SLAMMING && distToObject < boulderTriggerDistance && carCollider.Raycast(collisionPointRay, out colliderHit, 100f)) {
						OnSlamStart();
						return;									
					}
						
					// The wheels are repositioned each frame for every car that did not cause a
					// slam.
					currentCar.UpdateWheelPositions();
				} else if (currentBird != null) {
					if (distToObject < closestBird) {
						closestBird = distToObject;
					}
					
					// Birds have no activation flag. Whenever the skater is within range, they
					// move along x only, using the shared birdVelocity.
					if (distToObject < boulderTriggerDistance) {
						currentBoulderVelocity = birdVelocity;
						
						currentBoulderTransform.position = new Vector3(currentBoulderTransform.position.x + (currentBoulderVelocity.x * currentDelta), currentBoulderTransform.position.y, currentBoulderTransform.position.z);
						movingObjectBasePoint.position = new Vector3(currentBoulderTransform.position.x, currentBoulderTransform.position.y - 3f, currentBoulderTransform.position.z);

						// Three rays along +z, from the feet, the head and the body centre, catch
						// a bird at any height on the skater.
						collisionPointRay = new Ray(collisionPoint.position, Vector3.forward);
						headCollisionPointRay = new Ray(headCollisionPoint.position, Vector3.forward);
						torsoCollisionPointRay = new Ray(theSkater.position, Vector3.forward);
						birdCollider = (BoxCollider)currentBoulderTransform.GetComponent(typeof(BoxCollider));
						if (birdCollider.Raycast(collisionPointRay, out colliderHit, 100f) || birdCollider.Raycast(headCollisionPointRay, out colliderHit, 100f) || birdCollider.Raycast(torsoCollisionPointRay, out colliderHit, 100f)) {
							if (currentMoveType == MOVE_SLAMMING) {
								return;
							}

							OnSlamStart();
							return;									
						}
					}
				}
			}
		}
		
		// Cliff hangers never slam the skater. A feet-ray hit on one that isn't already falling
		// sets it falling, adds 1000 to the level score and plays a sound. The falling flag keeps
		// the same cliff hanger from scoring twice.
		for (int i=0; i < GlobalSettings.cliffHangerList.Count; i++) {
			Transform currentCliffHangerTransform = (Transform)GlobalSettings.cliffHangerList[i];
			float distToObject = Vector3.Distance(theSkater.position, currentCliffHangerTransform.position);
			if (distToObject < closestCliffHanger) {
				closestCliffHanger = distToObject;
			}

			if (distToObject < cliffHangerTriggerDistance) {
				cliffHangerScriptObject = (CliffHangerScript)currentCliffHangerTransform.GetComponent(typeof(CliffHangerScript));

				collisionPoint2D = new Vector2(collisionPoint.position.x, collisionPoint.position.y);

				collisionPointRay = new Ray(collisionPoint.position, Vector3.forward);
				
				cliffHangerCollider = (BoxCollider)currentCliffHangerTransform.GetComponent(typeof(BoxCollider));

				if (cliffHangerCollider.Raycast(collisionPointRay, out colliderHit, 100f) && !cliffHangerScriptObject.IsFalling()) {
					cliffHangerScriptObject.SetFalling(true);
					
					GlobalSettings.levelSelectCurrentScore += 1000f;
					UpdateCurrentScore();
					PlaySound(soundCliffy);
				}
			}
		}
		
		// Whale spouts have no collision. Once the skater is within range and to the spout's
		// right, the spout starts moving with a sound, and its moving flag stops the sound from
		// replaying.
		for (int i=0; i < GlobalSettings.whaleSpoutList.Count; i++) {
			Transform currentWhaleSpoutTransform = (Transform)GlobalSettings.whaleSpoutList[i];
			float distToObject = Vector3.Distance(theSkater.position, currentWhaleSpoutTransform.position);
			if (distToObject < closestWhaleSpout) {
				closestWhaleSpout = distToObject;
			}

			if (distToObject < whaleSpoutTriggerDistance) {				
				if (theSkater.position.x > currentWhaleSpoutTransform.position.x) {
					whaleSpoutScriptObject = (WhaleSpoutScript)currentWhaleSpoutTransform.GetComponent(typeof(WhaleSpoutScript));
				
					collisionPoint2D = new Vector2(collisionPoint.position.x, collisionPoint.position.y);
					
					collisionPointRay = new Ray(collisionPoint.position, Vector3.forward);
					
					whaleSpoutCollider = (BoxCollider)currentWhaleSpoutTransform.GetComponent(typeof(BoxCollider));
					
					if (!whaleSpoutScriptObject.IsMoving()) {
						whaleSpoutScriptObject.SetMoving(true);
						PlaySound(soundWhaleSpout);
					}

				}
			}
		}

		// Whale jumps within boulderTriggerDistance are set moving on every frame when the
		// component exists. A feet-ray hit on their box collider starts a slam.
		for (int i=0; i < GlobalSettings.whaleJumpList.Count; i++) {
			Transform currentWhaleJumpTransform = (Transform)GlobalSettings.whaleJumpList[i];
			float distToObject = Vector3.Distance(theSkater.position, currentWhaleJumpTransform.position);
			if (distToObject < closestWhaleJump) {
				closestWhaleJump = distToObject;
			}

			if (distToObject < boulderTriggerDistance) {
				whaleJumpScriptObject = (WhaleJumpScript)currentWhaleJumpTransform.GetComponent(typeof(WhaleJumpScript));
				if (whaleJumpScriptObject != null) {
					whaleJumpScriptObject.SetMoving(true);
				}

				whaleJumpCollisionRect = new Rect(currentWhaleJumpTransform.position.x - 4f, currentWhaleJumpTransform.position.y - 15f, 8f, 30f);
				
				collisionPoint2D = new Vector2(collisionPoint.position.x, collisionPoint.position.y);
				
				collisionPointRay = new Ray(collisionPoint.position, Vector3.forward);
				
				whaleJumpCollider = (BoxCollider)currentWhaleJumpTransform.GetComponent(typeof(BoxCollider));
				
				if (whaleJumpCollider.Raycast(collisionPointRay, out colliderHit, 100f)) {
					if (currentMoveType == MOVE_SLAMMING) {
						return;
					}
					
					OnSlamStart();
					return;									
				}
			}
		}
		
		// Saws within range are set moving, and a feet-ray or head-ray hit on their box collider
		// starts a slam. closestSaw drives the saw sound's volume at location 2.
		for (int i=0; i < GlobalSettings.sawList.Count; i++) {
			Transform currentSawTransform = (Transform)GlobalSettings.sawList[i];
			float distToObject = Vector3.Distance(theSkater.position, currentSawTransform.position);
			if (distToObject < closestSaw) {
				closestSaw = distToObject;
			}

			if (distToObject < boulderTriggerDistance) {
				sawScriptObject = (SawScript)currentSawTransform.GetComponent(typeof(SawScript));

				sawScriptObject.SetMoving(true);

				sawCollisionRect = new Rect(currentSawTransform.position.x - 6f, currentSawTransform.position.y - 9f, 12f, 18f);

				collisionPoint2D = new Vector2(collisionPoint.position.x, collisionPoint.position.y);
				
				sawCollider = (BoxCollider)currentSawTransform.GetComponent(typeof(BoxCollider));
				
				collisionPointRay = new Ray(collisionPoint.position, Vector3.forward);
				headCollisionPointRay = new Ray(headCollisionPoint.position, Vector3.forward);
				
				if (distToObject < closestSaw) {
					closestSaw = distToObject;
				}
				
				if (sawCollider.Raycast(collisionPointRay, out colliderHit, 100f) || sawCollider.Raycast(headCollisionPointRay, out colliderHit, 100f)) {
					if (currentMoveType == MOVE_SLAMMING) {
						return;
					}
					
					OnSlamStart();
					return;									
				}
			}
		}
		
		// Ghouls follow the same pattern as saws: set moving when near, and a slam on a feet-ray
		// or head-ray hit.
		for (int i=0; i < GlobalSettings.ghoulList.Count; i++) {
			Transform currentGhoulTransform = (Transform)GlobalSettings.ghoulList[i];
			float distToObject = Vector3.Distance(theSkater.position, currentGhoulTransform.position);
			if (distToObject < closestGhoul) {
				closestGhoul = distToObject;
			}

			if (distToObject < boulderTriggerDistance) {
				ghoulScriptObject = (GhoulScript)currentGhoulTransform.GetComponent(typeof(GhoulScript));
				
				ghoulScriptObject.SetMoving(true);
				
				currentBoulderVelocity = birdVelocity;
				
				ghoulCollisionRect = new Rect(currentGhoulTransform.position.x - 6f, currentGhoulTransform.position.y - 9f, 12f, 18f);
				
				collisionPoint2D = new Vector2(collisionPoint.position.x, collisionPoint.position.y);
				
				ghoulCollider = (BoxCollider)currentGhoulTransform.GetComponent(typeof(BoxCollider));
				
				collisionPointRay = new Ray(collisionPoint.position, Vector3.forward);
				headCollisionPointRay = new Ray(headCollisionPoint.position, Vector3.forward);
				
				if (distToObject < closestGhoul) {
					closestGhoul = distToObject;
				}
				
				if (ghoulCollider.Raycast(collisionPointRay, out colliderHit, 100f) || ghoulCollider.Raycast(headCollisionPointRay, out colliderHit, 100f)) {
					if (currentMoveType == MOVE_SLAMMING) {
						return;
					}
					
					OnSlamStart();
					return;									
				}
			}
		}


		// Sound volume falls linearly to zero at 130 units. The boulder and engine loops use this
		// same threshold.
		float thresholdRockSlideSound = 130f;
		float thresholdRocketSound = thresholdRockSlideSound / 1;
		
		// Sounds are managed only while the endgame menu is hidden. The boulder and engine loops
		// start when something of their kind moved this frame and stop otherwise. At location 2
		// the saw sound is refreshed every frame, whatever the saws are doing.
		if (!showEndgameMenu) {
			// This path calls PlayDynamicSFX only when the sound is not playing, so it always
			// takes that method's start-and-return branch and leaves the volume unchanged.
			if (bouldersMoving) {
				if (!soundBoulder.audio.isPlaying) {
					PlayDynamicSFX(soundBoulder, thresholdRocketSound, closestBoulder);	
				}
			} else {
				if (soundBoulder.audio.isPlaying) {
					StopSound(soundBoulder);
				}
			}
			
			if (carsMoving) {
				if (!soundEngine.audio.isPlaying) {
					PlayDynamicSFX(soundEngine, thresholdRocketSound, closestCar);	
				}
			} else {
				if (soundEngine.audio.isPlaying) {
					StopSound(soundEngine);
				}
			}

			if (GlobalSettings.levelSelectCurrentLocationNumber == 2) {
				PlayDynamicSFX(soundSaw, thresholdRockSlideSound, closestSaw);
			}
		}
	}

	/// <summary>
	/// Returns at once when sound is disabled. A sound that is not playing is started at its
	/// current volume and the call returns. On later calls the volume is (threshold - distance) /
	/// threshold times the volume setting, and the sound stops once the distance reaches the
	/// threshold. Example: threshold 130, distance 65 and soundVolume 80 give 0.5 * 0.8 = 0.4.
	/// </summary>
	private void PlayDynamicSFX(GameObject audioToPlay, float sensitivityThreshold, float distanceToObject) {
		if (!GlobalSettings.soundEnabled) {
			return;
		}

		if (!audioToPlay.audio.isPlaying) {
			audioToPlay.audio.Play();
			return;
		}
		
		// soundVolume is read as a 0–100 percentage and scaled to 0–1.
		float currentSoundVolume = GlobalSettings.soundVolume / 100f;
		
		// Volume is zeroed first, so an object at or beyond the threshold leaves the source both
		// silent and stopped.
		audioToPlay.audio.volume = 0f;
		
		float adjustedDist = sensitivityThreshold - distanceToObject;
		
		if (adjustedDist > 0f) {
			// as skater approaches the object, the volume gradually becomes larger
			adjustedDist /= sensitivityThreshold;
			audioToPlay.audio.volume = adjustedDist * currentSoundVolume; 
			if (!audioToPlay.audio.isPlaying) {
				audioToPlay.audio.Play();
			}
		} else {
			audioToPlay.audio.Stop();
		}
	}

	private bool IsThumbInsideBounds(Vector2 touchPosition, Rect analogBounds) {
		return analogBounds.Contains(touchPosition);
	}
	
	/// <summary>
	/// The screen splits at half of GetMaxScreenDimension. Touches with x strictly greater are
	/// swipe touches; those at or below are push touches, so every touch falls in exactly one of
	/// the two areas.
	/// </summary>
	private bool IsSwipeArea(Vector2 swipeStartPos) {
		if (swipeStartPos.x > (GlobalSettings.GetMaxScreenDimension() / 2f)) {
			return true;
		}
		
		return false;
	}
	
	private bool IsPushArea(Vector2 pushPos) {
		if (pushPos.x <= (GlobalSettings.GetMaxScreenDimension() / 2f)) {
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Counts the checkpoint and plays its sound. In level-select mode it also saves the score,
	/// after CheckReachedCheckpoint has stored the checkpoint position. passedFirstCheckpoint stays
	/// true once set.
	/// </summary>
	private void OnReachedCheckpoint() {
		if (!passedFirstCheckpoint) {
			passedFirstCheckpoint = true;
		}

		reachCount++;
		
		checkpointCount++;
		
		PlaySound(soundCheckPoint);

		if (GlobalSettings.levelSelectMode) {
			GlobalSettings.SaveLevelSelectScore();
		}
	}
	
	/// <summary>
	/// A checkpoint matches when the current tile's x is in [cx, cx + 2) and its y is in (cy - 5,
	/// cy]. For example, checkpoint (40, 12) matches whole-number tiles x 40–41 and y 8–12. The
	/// match is removed before OnReachedCheckpoint runs, so it cannot fire again, and returning
	/// right after RemoveAt avoids skipping the shifted entry.
	/// </summary>
	private bool CheckReachedCheckpoint() {
		Vector2 currTileIndex = GetCurrentTileIndex();
		
		for (int i=0; i < levelSetupScript.checkPoints.Count; i++) {
			Vector2 checkPointTileIndex = (Vector2)(levelSetupScript.checkPoints[i]);
			
			if (currTileIndex.x >= checkPointTileIndex.x && currTileIndex.x < checkPointTileIndex.x + 2f && currTileIndex.y <= checkPointTileIndex.y && currTileIndex.y > checkPointTileIndex.y - 5f) {
				// we've reached a checkpoint
				Vector2 checkpointPos = GetTilePositionFromXY(checkPointTileIndex.x, checkPointTileIndex.y);
				
				if (GlobalSettings.levelSelectMode) {
					GlobalSettings.levelSelectCurrentCheckpointXPos = checkpointPos.x;
					GlobalSettings.levelSelectCurrentCheckpointYPos = checkpointPos.y;
				}
				
				levelSetupScript.checkPoints.RemoveAt(i);
				
				OnReachedCheckpoint();
				
				return true;
			}
		}
		
		return false;
	}

	/// <summary>
	/// The finish counts as reached when the current tile is in any column right of a finish point
	/// and less than 4 rows from it vertically. Finish points are not removed, so the check stays
	/// true on later calls.
	/// </summary>
	private bool CheckReachedFinish() {
		Vector2 currTileIndex = GetCurrentTileIndex();

		for (int i=0; i < levelSetupScript.finishPoints.Count; i++) {
			Vector2 finishPointTileIndex = (Vector2)(levelSetupScript.finishPoints[i]);

			if (currTileIndex.x > finishPointTileIndex.x && Mathf.Abs(currTileIndex.y - finishPointTileIndex.y) < 4f) {
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// A push pressed during a running push is cached. It fires only while rolling, in a frame
	/// where justFinishedPushing is set, and any other move type drops it. justFinishedPushing is
	/// cleared at the end of every call, so it acts as a one-frame signal.
	/// </summary>
	private void CheckCachedButtonMoves() {
		if (pushButtonCached) {
			if (currentMoveType == MOVE_ROLLING) {
				if (justFinishedPushing) {
					DoTrick(TRICK_PUSH);
					
					pushButtonCached = false;
				}
			} else {
				pushButtonCached = false;
			}
		}
		
		justFinishedPushing = false;
	}
	
	/// <summary>
	/// movedJoy is set even when controls are hidden, so UpdateJoystick's recenter timer still
	/// runs. Only currentJoyPosition and the knob graphic depend on showControls.
	/// </summary>
	private void SetJoystickPosition(int newJoyPos) {
		movedJoy = true;
		
		if (!GlobalSettings.showControls) {
			return;
		}
		
		currentJoyPosition = newJoyPos;
		
		// East and west add joystickMoveDistHorizOffset to the move distance. Diagonals scale the
		// distance by diagonalRatio, while the south diagonals use lowerHalfDiagonalRatio for x
		// only.
		if (currentJoyPosition == JOY_CENTER) {
			GUI_joystickKnobTransform.localPosition = joystickKnobCenter;
		} else if (currentJoyPosition == JOY_NORTH) {
			GUI_joystickKnobTransform.localPosition = new Vector3(joystickKnobCenter.x, joystickKnobCenter.y + joystickMoveDist, joystickKnobCenter.z);
		} else if (currentJoyPosition == JOY_EAST) {
			GUI_joystickKnobTransform.localPosition = new Vector3(joystickKnobCenter.x + joystickMoveDist + joystickMoveDistHorizOffset, joystickKnobCenter.y, joystickKnobCenter.z);
		} else if (currentJoyPosition == JOY_SOUTH) {
			GUI_joystickKnobTransform.localPosition = new Vector3(joystickKnobCenter.x, joystickKnobCenter.y - joystickMoveDist, joystickKnobCenter.z);			
		} else if (currentJoyPosition == JOY_WEST) {
			GUI_joystickKnobTransform.localPosition = new Vector3(joystickKnobCenter.x - joystickMoveDist - joystickMoveDistHorizOffset, joystickKnobCenter.y, joystickKnobCenter.z);			
		} else if (currentJoyPosition == JOY_NORTH_EAST) {
			GUI_joystickKnobTransform.localPosition = new Vector3(joystickKnobCenter.x + joystickMoveDist * diagonalRatio, joystickKnobCenter.y + joystickMoveDist * diagonalRatio, joystickKnobCenter.z);	
		} else if (currentJoyPosition == JOY_SOUTH_EAST) {
			GUI_joystickKnobTransform.localPosition = new Vector3(joystickKnobCenter.x + joystickMoveDist * lowerHalfDiagonalRatio, joystickKnobCenter.y - joystickMoveDist * diagonalRatio, joystickKnobCenter.z);			
		} else if (currentJoyPosition == JOY_SOUTH_WEST) {
			GUI_joystickKnobTransform.localPosition = new Vector3(joystickKnobCenter.x - joystickMoveDist * lowerHalfDiagonalRatio, joystickKnobCenter.y - joystickMoveDist * diagonalRatio, joystickKnobCenter.z);			
		} else if (currentJoyPosition == JOY_NORTH_WEST) {
			GUI_joystickKnobTransform.localPosition = new Vector3(joystickKnobCenter.x - joystickMoveDist * diagonalRatio, joystickKnobCenter.y + joystickMoveDist * diagonalRatio, joystickKnobCenter.z);			
		}
	}
	
	/// <summary>
	/// Three timers run before touches are read. The pressed push graphic reverts after
	/// buttonDownDelay, a moved knob recenters after joystickDelay, and an unfinished swipe is
	/// dropped after swipeTimeout. Each touch is then handled by phase; a pause tap opens the pause
	/// menu and returns, skipping the remaining touches.
	/// </summary>
	private void UpdateJoystick() {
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
		
		if (movedJoy) {
			joystickTimer += Time.deltaTime;
			if (joystickTimer >= joystickDelay) {
				ResetJoystick();
				
				movedJoy = false;
				joystickTimer = 0f;
			}
		}
		
		if (startedSwipe) {
			timeSinceSwipeStart += Time.deltaTime;
			
			if (timeSinceSwipeStart > swipeTimeout) {
				timeSinceSwipeStart = 0d;
				startedSwipe = false;
				swipeButtonTouchID = -1;
			}
		}

		int touchCount;
		touchCount = Input.touchCount;

		for (int i = 0; i < touchCount; i++) {
			Touch thisTouch = Input.GetTouch(i);

			switch (thisTouch.phase) {
				case TouchPhase.Began:					
					if (CheckButtonHit(GUI_pauseTransform, thisTouch.position)) {
						ShowEndgameMenu(MENU_PAUSE);
						return;
					} else {
						// Only one swipe is tracked at a time. A new one starts only on the right
						// half; it records its finger ID and start position and recenters the knob
						// at once instead of waiting for the timer.
						if (IsSwipeArea(thisTouch.position) && !startedSwipe){
							startedSwipe = true;
							startSwipePos = thisTouch.position;
							swipeButtonTouchID = thisTouch.fingerId;
							timeSinceSwipeStart = 0d;
								
							ResetJoystick();
							movedJoy = false;
							joystickTimer = 0f;
						}
						// A left-half tap pushes when first-level tricks are allowed and the
						// skater isn't grinding. With no push running, it pushes right away if
						// rolling; during a push it is cached for CheckCachedButtonMoves. Either
						// way the pressed graphic shows and the button timer restarts.
						if (IsPushArea(thisTouch.position) && CanDoFirstLevelTrick() && currentMoveType != MOVE_GRINDING){
							if (currentTrick != TRICK_PUSH) {
								if (currentMoveType == MOVE_ROLLING) {
									DoTrick(TRICK_PUSH);
								}
								
								pushButtonDownTimer = 0f;
								pushButtonDown = true;
								
								if (GlobalSettings.showControls) {
									HideGUIPart(GUI_buttonPushUpTransform);
									ShowGUIPart(GUI_buttonPushDownTransform);
								}
							} else {		
								pushButtonCached = true;
								pushButtonDownTimer = 0f;
								pushButtonDown = true;
								
								if (GlobalSettings.showControls) {
									HideGUIPart(GUI_buttonPushUpTransform);
									ShowGUIPart(GUI_buttonPushDownTransform);
								}
							}
						}
					
					}
				break;
				case TouchPhase.Moved:
					// Moves count only for the finger that began the swipe, and leaving the right
					// half cancels it. Nothing fires until the finger is more than
					// minSwipeDistance from its start.
					if (startedSwipe && thisTouch.fingerId == swipeButtonTouchID) {
						if (IsSwipeArea(thisTouch.position)) {
								Vector2 startPos2D = startSwipePos;
								Vector2 endPos2D = thisTouch.position;
							
								if (Mathf.Abs(Vector2.Distance(startPos2D, endPos2D)) > minSwipeDistance) {
									bool jumpTrick = false;
									
									if (CanDoFirstLevelTrick()) {
										jumpTrick = true;
									}
							
									// Vector3.Angle against +x gives an unsigned 0–180 degrees, so
									// upwardSwipe supplies the vertical half. The sectors are: up
									// to 25 east, 25–65 the east diagonals, 65–115 north or south,
									// 115–155 the west diagonals, above 155 west. Example: a swipe
									// of (30, 40) is about 53 degrees and upward, so it gives
									// north-east.
									Vector3 horizVector = new Vector3(1f, 0f, 0f);
									Vector3 swipeVector = new Vector3(endPos2D.x - startPos2D.x, endPos2D.y - startPos2D.y, 0f);
									float swipeAngle = Vector3.Angle(horizVector, swipeVector);
									bool upwardSwipe = false;
									if (endPos2D.y > startPos2D.y) {
										upwardSwipe = true;
									}
									
									if (jumpTrick) {
										if (swipeAngle <= 25f) {
											DoTrick(directionalJumpAndFlatTricks[JOY_EAST]);
											SetJoystickPosition(JOY_EAST);
										} else if (swipeAngle > 25f && swipeAngle <= 65f) {
											if (upwardSwipe) {
												DoTrick(directionalJumpAndFlatTricks[JOY_NORTH_EAST]);
												SetJoystickPosition(JOY_NORTH_EAST);
											} else {
												DoTrick(directionalJumpAndFlatTricks[JOY_SOUTH_EAST]);
												SetJoystickPosition(JOY_SOUTH_EAST);
											}
										} else if (swipeAngle > 65f && swipeAngle <= 115f) {
											if (upwardSwipe) {
												DoTrick(directionalJumpAndFlatTricks[JOY_NORTH]);
												SetJoystickPosition(JOY_NORTH);
											} else {
												DoTrick(directionalJumpAndFlatTricks[JOY_SOUTH]);
												SetJoystickPosition(JOY_SOUTH);
											}
										} else if (swipeAngle > 115f && swipeAngle <= 155f) {
											if (upwardSwipe) {
												DoTrick(directionalJumpAndFlatTricks[JOY_NORTH_WEST]);
												SetJoystickPosition(JOY_NORTH_WEST);
											} else {
												DoTrick(directionalJumpAndFlatTricks[JOY_SOUTH_WEST]);
												SetJoystickPosition(JOY_SOUTH_WEST);
											}
										} else if (swipeAngle > 155f && swipeAngle <= 180f) {
											DoTrick(directionalJumpAndFlatTricks[JOY_WEST]);
											SetJoystickPosition(JOY_WEST);
										} else {
											// invalid swipe
											DoTrick(defaultJumpTrick);
										}
									} else {
										// Without first-level tricks, only the four diagonals from
										// directionalGrindTricks are used, chosen by the signs of
										// dx and dy. A zero dx counts as west and a zero dy as
										// south.
										if (endPos2D.x > startPos2D.x) {
											if (endPos2D.y > startPos2D.y) {
												DoTrick(directionalGrindTricks[JOY_NORTH_EAST]);
												SetJoystickPosition(JOY_NORTH_EAST);
											} else {
												DoTrick(directionalGrindTricks[JOY_SOUTH_EAST]);
												SetJoystickPosition(JOY_SOUTH_EAST);
											}
										} else {
											if (endPos2D.y > startPos2D.y) {
												DoTrick(directionalGrindTricks[JOY_NORTH_WEST]);
												SetJoystickPosition(JOY_NORTH_WEST);
											} else {
												DoTrick(directionalGrindTricks[JOY_SOUTH_WEST]);
												SetJoystickPosition(JOY_SOUTH_WEST);
											}
										}
									}
									// A completed swipe is cleared so the same finger can't fire a
									// second trick before lifting.
									startedSwipe = false;
									timeSinceSwipeStart = 0d;
									swipeButtonTouchID = -1;
								}
						} else {
							startedSwipe = false;
							swipeButtonTouchID = -1;
							timeSinceSwipeStart = 0d;
						}
					}
					

					break;
				case TouchPhase.Stationary:
					
					break;
				case TouchPhase.Canceled:
				case TouchPhase.Ended:
					// Any touch ending recenters the knob at once and frees the swipe finger if it
					// was that one. A trick-button or push-button finger ID match sets that
					// button's down flag.
					ResetJoystick();
					
					if (thisTouch.fingerId == swipeButtonTouchID) {
						swipeButtonTouchID = -1;
					}
					
					cancelCount++;
					
					if (thisTouch.fingerId == trickButtonTouchID) {
						trickButtonDown = true;
					} else if (thisTouch.fingerId == pushButtonTouchID) {
						pushButtonDown = true;
					}
					
					// A swipe still open when a touch ends on the right half does the default jump
					// if first-level tricks are allowed. This makes a short tap on the right half
					// a jump.
					if (startedSwipe && IsSwipeArea(thisTouch.position) && CanDoFirstLevelTrick()) {
							DoTrick(defaultJumpTrick);
							startedSwipe = false;
							timeSinceSwipeStart = 0d;
					}

					break;
			}			
		}

	}

	/// <summary>
	/// With keys enabled it tests the mouse position, otherwise the first touch. With neither
	/// available it reports no hit.
	/// </summary>
	public bool CheckHit(GUIText guiTex) {

		if (iPhoneInput.touchCount > 0 || keysEnabled) {
			float posX = 0f;
			float posY = 0f;
			
			if (keysEnabled) {
				posX = Input.mousePosition.x;
				posY = Input.mousePosition.y;
			} else {
				posX = iPhoneInput.touches[0].position.x;
				posY = iPhoneInput.touches[0].position.y;
			}				
			
			if (guiTex.HitTest(new Vector3(posX, posY, 0))) {
				return true;
			}
			
			return false;			
		} else {
			return false;
		}
	}

	/// <summary>
	/// Same hit test for a GUITexture, except that touches are read from Input.
	/// </summary>
	public bool CheckHit(GUITexture guiTexture) {

		if (Input.touchCount > 0 || keysEnabled) {
			float posX = 0f;
			float posY = 0f;
			
			if (keysEnabled) {
				posX = Input.mousePosition.x;
				posY = Input.mousePosition.y;
			} else {
				posX = Input.touches[0].position.x;
				posY = Input.touches[0].position.y;
			}				
			
			if (guiTexture.HitTest(new Vector3(posX, posY, 0))) {
				return true;
			}
			
			return false;			
		} else {
			return false;
		}
	}

	/// <summary>
	/// The big jump is allowed only on a tile whose slope at the rear collision point is below -27.
	/// With no current tile it returns false.
	/// </summary>
	private bool CanDoBigJumpTrick() {
		if (currTile != null && currTile.GetSlopeAtCollisionPoint(rearCollisionPoint) < -27f) {
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// The title and its shadow mesh always get the same text so they stay aligned.
	/// </summary>
	private void SetPopupTitleText(string theText) {
		popupTitleMesh.text = theText;
		popupTitleShadowMesh.text = theText;
	}
}
