/*
 * Base behaviour for characters. On Awake it fetches the animator from CharacterModel and the
 * GameController by tag, and on Start it hides any child arrow indicator. Each physics step it
 * pulls a held object toward a point in front of the character. For the player, that same step
 * turns holding and releasing Fire2 into a drop or a throw.
 */
using UnityEngine;
using System.Collections;
using System;
public enum CharacterState { Idle, Walking, Running, Jumping }
public enum CharacterDirection { Left, Right, Up, Down }

[Serializable]
public class Character : MonoBehaviour {
	[Header ("Character Settings")]
	public string characterName;
	public float speed = 10f;
	public float maxVelocityChange = 10f;
	public float interactionDistance = 3f;
	public float ThrowForce = 0f;
	public float HoldDistance = 1f;
	public Animator Animator;

	[Header ("State")]
	public GameObject HoldObj;
	public bool Idling = false;
	private Vector3 HoldVelocity = Vector3.zero;

	[Header ("Connections")]
	public GameController GM;
	public GameObject CharacterModel;
	public ArrowIndicator Indicator;

	public virtual void Awake () {
		if (CharacterModel) {
			GetAnimator();
		}
		GM = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
	}

	public virtual void Start () {
		Indicator = this.GetComponentInChildren<ArrowIndicator>();
		if (Indicator) {
			Indicator.Activate(false);
		}
	}

	protected virtual void FixedUpdate () {
		if(HoldObj != null){
			HoldItem();
		}
	}

	/// <summary>
	/// HoldVelocity carries SmoothDamp's state between steps, so the object eases toward the hold
	/// point over about 0.1 seconds instead of snapping.
	/// </summary>
	public void HoldItem () {
		float HoldSpeed = 0.1f;
		Vector3 HoldPos;
		if (this.GetComponent<Player>()) {
			Vector3 CamForward = Camera.main.transform.forward;
			// The player's hold point follows the camera: its flat direction sets the forward
			// offset, and its vertical part raises or lowers the point by up to one unit around
			// 1.5 up.
			HoldPos = transform.position + new Vector3(
				(CamForward.x * HoldDistance),
				0,
				(CamForward.z * HoldDistance)
			) + new Vector3 (
				0,
				(CamForward.y) + 1.5f,
				0
			);
		}
		else {
			// The object is held HoldDistance ahead of the character and 1.5 up.
			HoldPos = transform.position + new Vector3(
				transform.forward.x * (HoldDistance),
				0,
				transform.forward.z * (HoldDistance)
			) + new Vector3 (0, 1.5f, 0);
		}


		HoldObj.transform.position = Vector3.SmoothDamp(HoldObj.transform.position, HoldPos, ref HoldVelocity, HoldSpeed);
		// Charging only applies when the concrete type is named Player. ThrowForce counts seconds
		// of Fire2 held, in fixed steps since this runs from FixedUpdate. Released before 0.5 the
		// object drops; otherwise it is thrown with that count, so a 1.2 second hold gives
		// Throw(1.2).
		if (this.GetType().Name == "Player") {
			if (Input.GetButton("Fire2")) {
                ThrowForce += Time.deltaTime;
            }

            // Read from the button's state, which a physics step sees even when the release frame
            // had none.
            if (ThrowForce > 0f && !Input.GetButton("Fire2")) {
                if (ThrowForce < 0.5f) {
                    HoldObj.GetComponent<Item>().Drop();
                }
                else {
					HoldObj.GetComponent<Item>().Throw(ThrowForce);
				}
                ThrowForce = 0.0f;
            }
		}
	}

	protected void GetAnimator () {
		Animator = CharacterModel.GetComponent<Animator>();
	}

	/// <summary>
	/// Clears Idling after the given seconds; it only runs when started with StartCoroutine.
	/// </summary>
	public IEnumerator CooldownIdle (float Time) {
		yield return new WaitForSeconds(Time);
		Idling = false;
	}
}
