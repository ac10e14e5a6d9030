/*
 * Cup item that shows its liquid as stacked filling layers and steams while hot. Filling and
 * draining run as a coroutine that walks the catalog recipe for the liquid one layer at a time.
 * Each layer change rechecks whether the steam particles should run. Temperature lives in
 * Stats.Spec and drops only while the cup is steaming.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CupNormal : Item {
	public LiquidEnum CurrentLiquid;
	private bool IsSteaming = false;
	[Range (0, 100)]
	public float HotTemp;
	private bool IsHot = false;
	public float Cooling = 0.1f;

	[Header ("Connections")]
	public GameObject[] Filling;

	public override void Start () {
		base.Start();
		CheckParticleSystem();
		// An empty cup drains its layers with zero-second waits; any other starting liquid fills
		// at one second per visible layer.
		if (CurrentLiquid == LiquidEnum.Empty) {			
			StartCoroutine(SetLiquid(CurrentLiquid, 0, true));
		}
		else {
			StartCoroutine(SetLiquid(CurrentLiquid, 1));
		}
	}

	protected override void Update () {
		base.Update();
		// Once Spec falls below HotTemp the cup stops being hot and the steam switches off; at or
		// above it, Spec drops by Cooling per second. With Spec 100, HotTemp 60 and Cooling 0.1,
		// steam lasts 400 seconds.
		if (IsSteaming == true && Stats.Spec < HotTemp) {
			if (IsHot == true) {
				IsHot = false;
				CheckParticleSystem();
			}
		}
		else if (IsSteaming == true) {
			IsHot = true;
			Stats.Spec -= Cooling * Time.deltaTime;
		}
	}

	/// <summary>
	/// Fills from layer 0 upward, or drains from the top down, waiting Step seconds before each
	/// layer whose recipe material isn't flEmpty. Recipe must have at least as many entries as
	/// Filling.
	/// </summary>
	private IEnumerator SetLiquid (LiquidEnum NewLiquid, float Step, bool Empty = false) {
		foreach (CatLiquid Liquid in GM.Catalog.Liquids) {
			if (Liquid.LiquidName == NewLiquid) {
				if (Empty == false) {
					for (int i = 0; i < Filling.Length; ++i) {
						if (Liquid.Recipe[i].name != "flEmpty") {
							yield return new WaitForSeconds (Step);
						}
						ChangeLiquid(CurrentLiquid, Liquid.Recipe[i], i);
						CheckParticleSystem();
					}
				}
				else {
					for (int i = (Filling.Length - 1); i >= 0; i--) {
						if (Liquid.Recipe[i].name != "flEmpty") {
							yield return new WaitForSeconds (Step);
						}
						ChangeLiquid(CurrentLiquid, Liquid.Recipe[i], i);
						CheckParticleSystem();
					}
				}
			}
		}
	}

	private void ChangeLiquid (LiquidEnum Name, Material Liquid, int Position) {
		// The material is assigned even to hidden layers, since HasFilling reads material names,
		// not visibility.
		if (Name == LiquidEnum.Empty || Liquid.name == "flEmpty") {
			Filling[Position].GetComponent<Renderer>().enabled = false;
		}
		else {
			Filling[Position].GetComponent<Renderer>().enabled = true;
		}
		Filling[Position].GetComponent<MeshRenderer>().sharedMaterial = Liquid;
	}

	public override void DoLiquid (LiquidEnum NewLiquid, bool Empty = false) {
		CurrentLiquid = NewLiquid;
		StartCoroutine(SetLiquid(NewLiquid, 2, Empty));
	}

	private bool HasFilling () {
		for (int i = 0; i < Filling.Length; ++i) {
			if (Filling[i].GetComponent<Renderer>().sharedMaterial.name != "flEmpty") {
				return true;
			}
		}
		return false;
	}

	public void Heat (float Temp = 100) {
		Stats.Spec = Temp;
		IsHot = true;
	}

	private void CheckParticleSystem () {
		if (IsPopup == false && CurrentLiquid != LiquidEnum.Empty && HasFilling() == true && IsHot == true) {
			var em = ParticleObject.GetComponent<ParticleSystem>().emission;
			em.enabled = true;
			IsSteaming = true;
		}
		else if (IsPopup == true || CurrentLiquid == LiquidEnum.Empty || IsHot == false) {
			var em = ParticleObject.GetComponent<ParticleSystem>().emission;
			em.enabled = false;
			IsSteaming = false;
		}
		else {
			print("No Filling, but not empty?!");
		}
	}
}
