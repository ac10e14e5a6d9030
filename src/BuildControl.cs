using UnityEngine;

/// <summary>
/// Build settings on the object tagged BUILDCONTROL: whether the game runs as a stable build and
/// whether the DRM check unlocked it.
/// </summary>
public class BuildControl : MonoBehaviour {
	public bool RunAsStable;
	public bool DRMUnLocked;

	// The settings travel from the menu into the game scene.
	void Awake () {
		DontDestroyOnLoad (gameObject);
	}
}
