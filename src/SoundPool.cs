using UnityEngine;

/// <summary>
/// One sound source for each SoundType of a BeansObject.
/// </summary>
[System.Serializable]
public class SoundPool {
	public AudioSource Pickup;
	public AudioSource Place;
	public AudioSource Drop;
	public AudioSource Break;
	public AudioSource Running;
	public AudioSource Error;
}
