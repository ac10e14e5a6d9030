/*
 * Binds one slider or toggle to a PlayerPrefs float named after the chosen Prefs value. Start
 * loads any saved value, adds listeners that save and apply each change, and applies the current
 * value once. Applying sets the camera field of view, Y inversion, controller sensitivity, or the
 * controls panel's visibility. Update makes the control interactable only while the game is
 * paused.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIPlayerPref : UIBeans {
    [SerializeField]
    Prefs Prefs;
    [Range(0f, 1f)]
    public float Default;

    string prefName;
    Slider Slider;
    Toggle Toggle;
    GameObject UIControls;
    // UI being active controls whether the controls can be changed (only while paused)
    bool UIActive;

    protected override void Awake() {
        base.Awake();
        Slider = GetComponentInChildren<Slider>();
        Toggle = GetComponentInChildren<Toggle>();
    }

    // Start is called before the first frame update
    void Start() {
        prefName = Prefs.ToString();

        if (Prefs == Prefs.ShowControls) {
            // Goes two levels up the hierarchy to find the controls panel; DoPref for ShowControls
            // uses it, so this has to run before the first DoPref below.
            UIControls = transform.parent.transform.parent.GetComponentInChildren<UIControls>().gameObject;
        }

        if (PlayerPrefs.HasKey(prefName)) {
            if (Slider) {
                Slider.value = PlayerPrefs.GetFloat(prefName);
            }
            if (Toggle) {
                // Toggles are stored as 1 or 0 floats; any nonzero stored value reads as on.
                Toggle.isOn = Convert.ToBoolean(PlayerPrefs.GetFloat(prefName));
            }
        }

        if (Slider) {
            Slider.onValueChanged.AddListener((a) => {
                SavePref(prefName, Slider.value);
            });
            // Applies the loaded or inspector value once, since no change event fires at startup.
            DoPref(prefName, Slider.value);
        }
        if (Toggle) {
            Toggle.onValueChanged.AddListener((a) => {
                SavePref(prefName, Toggle.isOn ? 1 : 0);
            });
            DoPref(prefName, Toggle.isOn ? 1 : 0);
        }
    }
    // Update is called once per frame
    void Update() {
        bool UIChanged = false;
        // Reacts only when the pause state flips, so interactable is set once per change rather
        // than every frame.
        if (GM.State.Paused && !UIActive) {
            UIActive = true;
            UIChanged = true;
        }
        else if (!GM.State.Paused && UIActive) {
            UIActive = false;
            UIChanged = true;
        }

        if (UIChanged) {
            if (Slider) {
                Slider.interactable = UIActive;
            }
            if (Toggle) {
                Toggle.interactable = UIActive;
            }
            UIChanged = false;
        }
    }

    void SavePref(string prefName, float Value) {
        PlayerPrefs.SetFloat(prefName, Value);
        DoPref(prefName, Value);
    }

    void DoPref(string prefName, float Value) {
        if (Prefs == Prefs.FOV) {
            // Maps the 0–1 value onto 50–100 degrees; 0.4 gives 70.
            Camera.main.fieldOfView = MapToRange(Value, 50, 100);
        }
        if (Prefs == Prefs.InvertY) {
            Camera.main.GetComponent<MouseController>().InvertY = Convert.ToBoolean(Value);
        }
        if (Prefs == Prefs.SensContr) {
            // The same value drives the player's X sensitivity and the camera's Y sensitivity; 0.5
            // maps to 8.5.
            float SensCont = MapToRange(Value, 2, 15);
            GM.Catalog.Master.Player.GetComponent<MouseController>().sensitivityX = SensCont;
            Camera.main.GetComponent<MouseController>().sensitivityY = SensCont;
        }
        if (Prefs == Prefs.ShowControls) {
            if (Value == 0) {
                UIControls.SetActive(false);
            }
            else {
                UIControls.SetActive(true);
            }
        }
    }

    float MapToRange(float Value, float Min, float Max) {
        // Linear map from 0–1 onto Min–Max; inputs outside 0–1 land outside the range.
        return Min + (Max - Min) * Value;
    }
}
