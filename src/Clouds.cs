/*
 * Every Delay seconds, after a first wait of Delay, spawns a random cloud prefab at height 150 and
 * z 450 with a random x. It gets a gravity-free Rigidbody pushed toward negative z until Cloud
 * removes it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Clouds : MonoBehaviour {
	public GameObject[] CloudArray;
	public float Delay = 10f;
	private Vector3 CloudSpeed = new Vector3 (0, 0, -250);

	private void Start () {
		InvokeRepeating("AddCloud", Delay, Delay);
	}

	private void AddCloud () {
		int ArrayPos = UnityEngine.Random.Range(0, CloudArray.Length);
		float xPos = UnityEngine.Random.Range(-500, 500);
		float yPos = UnityEngine.Random.Range(-20, 20);

		GameObject ThisCloud = Instantiate(CloudArray[ArrayPos], new Vector3 (xPos, 150, 450), Quaternion.identity);
		Rigidbody CloudRigid = ThisCloud.AddComponent<Rigidbody>();
		CloudRigid.AddForce(CloudSpeed);
		CloudRigid.useGravity = false;
	}
}
