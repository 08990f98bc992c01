/*
 * Gives a mushroom a one-shot particle burst and sound, rearmed by ResetPosition, which also
 * restores its starting position and scale.
 */
using UnityEngine;

public class ShroomScript : MonoBehaviour {
	public GameObject shroomSound;
	public ParticleEmitter shroomEmitter;
	float slidingUpSpeed = 25.0f;
	float slidingDownSpeed = 20.0f;
	float slidingRange = 3.5f;
	Vector3 startPos;
	bool slidingUp = false;
	public bool isMoving = false;
	Vector3 startScale;
	bool triggeredExplosion = false;
	
	void Start () {
		this.startPos = transform.position;
		this.startScale = transform.localScale;
	}
	
	public void ResetPosition() {
		transform.position = this.startPos;
		transform.localScale = this.startScale;
		slidingUp = false;
		triggeredExplosion = false;
	}

	public void SetMoving(bool isMove) {
		// slidingUp is set only on a change from stopped to moving, so repeated true calls leave
		// it as is.
		if (!this.isMoving && isMove)
			slidingUp = true;
		isMoving = isMove;
	}

	public void TriggerExplosion() {
		// Repeat calls emit nothing until ResetPosition clears the flag.
		if (!triggeredExplosion) {
			this.triggeredExplosion = true;
			// The burst appears 10 units above the mushroom.
			this.shroomEmitter.transform.position = new Vector3(transform.position.x, transform.position.y+10, transform.position.z);
			this.shroomEmitter.Emit();
			if (GlobalSettings.soundEnabled) {
				shroomSound.audio.Play();
			}
		}
	}
	

	void Update () {
	}


}
