/*
 * Runs an in-game editor for NPC patterns. A pattern is picked by the number typed in a field,
 * loaded or created through SaveLoad, and saved back on request. Start builds one row per hour and
 * wires every control to a handler. SetScreen copies the current Pattern into the controls and
 * slides either the hours panel or the location settings panel into view. The Change handlers copy
 * edited control values back into Pattern. SetScreen raises SettingScreen while it writes, so the
 * handlers ignore the change events its own writes cause.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PatternEditor : MonoBehaviour
{
    /// <summary>
    /// Only read in the editor, where it seeds PatternID before the first Load.
    /// </summary>
    public int tempPatternID;
    [Header("File Panel")]
    public Text TextLoadedVersion;
    public Text TextCurrentDay;
    public Text TextIsDefault;
    public InputField LoadedPatternField;
    public GameObject FilesContent;
    public Button SaveButton;
    [Header("Hours Panel")]
    public GameObject HoursPanel;
    public GameObject HoursContent;
    [Header("Settings Panel")]
    public GameObject SettingsPanel;
    public GameObject SettingsContent;
    private PatternMap PatternMap;
    private LocationPanel[] LocationPanels;
    [Header("Days Panel")]
    public Button[] DayButtons;
    public Button SettingsButton;

    [Header("Prefabs")]
    public GameObject HourDetailUI;

    private int PatternID;
    private int cPatternID;
    private Weekdays DaySelected;
    private Weekdays cDaySelected;
    [SerializeField]
    private NPCPattern Pattern;
    private bool IsEditor;
    private bool IsDefaultFile;
    private bool ShowPatternSettings;
    /// <summary>
    /// True only while SetScreen is pushing values into the controls; the Change handlers check it
    /// before writing anything back.
    /// </summary>
    private bool SettingScreen;
    // Start is called before the first frame update
    void Start()
    {
        IsEditor = Application.isEditor;
        cDaySelected = Weekdays.Monday;
        if (IsEditor)
        {
            PatternID = tempPatternID;
        }
        Load();
        LoadedPatternField.onValueChanged.AddListener(delegate { ChangeLoad(); });
        SaveButton.onClick.AddListener(SavePattern);
        // Each day button is named after its index so SwitchDay can read the day back from the
        // clicked object, which assumes the buttons are in Weekdays order.
        for (int i = 0; i < DayButtons.Length; i++)
        {
            DayButtons[i].name = i.ToString();
            DayButtons[i].onClick.AddListener(SwitchDay);
        }
        SettingsButton.onClick.AddListener(ToPatternSettings);
        // Hour rows are built once, sized by the selected day's activity count; later days reuse
        // the same rows, so every day needs at least that many activities.
        for (int i = 0; i < Pattern.Schedule[(int)DaySelected].Activities.Length; i++)
        {
            GameObject temp_HourDetail = Instantiate(HourDetailUI, HoursContent.transform);
            // Rows stack downward 110 units apart: hour 0 at y 0, hour 3 at y -330.
            Vector3 HourPos = new Vector3(500, i * -110, 0);
            temp_HourDetail.GetComponent<RectTransform>().position = HourPos;
            HourDetail temp_HourInfo = temp_HourDetail.GetComponent<HourDetail>();
            temp_HourInfo.Hour = i;
            temp_HourInfo.Day = (int)DaySelected;
            temp_HourInfo.DropDownState.ClearOptions();
            // Dropdown option index equals the PatternState enum order, which is what lets
            // SetScreen and ChangeDayState cast between the two.
            foreach (PatternState n in System.Enum.GetValues(typeof(PatternState)))
            {
                temp_HourInfo.DropDownState.options.Add(new Dropdown.OptionData(n.ToString()));
            }
            temp_HourInfo.DropDownState.onValueChanged.AddListener(delegate { ChangeDayState(); });
            temp_HourInfo.SliderCustomerChance.onValueChanged.AddListener(delegate { ChangeCustomerChance(); });
        }
        PatternMap = SettingsContent.GetComponentInChildren<PatternMap>();
        LocationPanels = GetComponentsInChildren<LocationPanel>();
        foreach (LocationPanel _panel in LocationPanels)
        {
            _panel.SLX.onValueChanged.AddListener(delegate { ChangeMap(); });
            _panel.SLY.onValueChanged.AddListener(delegate { ChangeMap(); });
        }
        SetScreen();
    }
    void Load()
    {
        // A null result is treated as no stored pattern for this number.
        NPCPattern tempPattern = SaveLoad.LoadPattern(PatternID,true);
        if (tempPattern == null)
        {
            print("Created new in Player " + PatternID);
            // Writes the pattern already held, not a blank one, so the new number starts as a copy
            // of the current pattern.
            SaveLoad.SavePattern(Pattern, PatternID);
        }
        else
        {
            print("Loaded " + PatternID);
            Pattern = tempPattern;
        }
        if(Pattern.Locations == null)
        {
            print("Build locations in pattern");
            // One entry per PatternLocations name, with entry i tagged as enum value i, so array
            // index and location type always match.
            Pattern.Locations = new PatternLocation[System.Enum.GetNames(typeof(PatternLocations)).Count()];
            for (int i = 0; i < Pattern.Locations.Length; i++)
            {
                Pattern.Locations[i] = new PatternLocation((PatternLocations)i);
            }
        }
        // Assigning the text fires onValueChanged and so ChangeLoad; the parsed number then equals
        // PatternID, so no second load happens.
        if (LoadedPatternField.text != PatternID.ToString())
        {
            LoadedPatternField.text = PatternID.ToString();
        }
    }
    void ChangeLoad()
    {
        // An empty field is ignored so the user can clear it while typing a new number; so is
        // text that is not a whole number yet, such as a lone minus sign.
        if (LoadedPatternField.text.Length > 0)
        {
            int i;
            if(int.TryParse(LoadedPatternField.text, out i) && i != PatternID)
            {
                PatternID = i;
                Load();
                SetScreen();
            }
        }
    }
    void SavePattern()
    {
        print("Saved to playerdata");
        // Reloading after the save shows the pattern as SaveLoad returns it, including its
        // IsDefault flag.
        SaveLoad.SavePattern(Pattern, PatternID);
        Load();
        SetScreen();
    }
    void SetScreen()
    {
        SettingScreen = true;
        TextLoadedVersion.text = "Currently Loaded: " + PatternID.ToString();
        TextCurrentDay.text = "Selected day: " + DaySelected.ToString();
        TextIsDefault.text = "Is Default file: " + Pattern.IsDefault.ToString();
        for (int i = 0; i < DayButtons.Length; i++)
        {
            // The selected day's button is dimmed to alpha 0.6 only while the hours panel is
            // shown; in settings mode the settings button is dimmed instead.
            if (DayButtons[i].name == ((int)DaySelected).ToString() && ShowPatternSettings == false)
            {
                DayButtons[i].GetComponent<Image>().CrossFadeAlpha(0.6f, 0.2f, true);

            }
            else
            {
                DayButtons[i].GetComponent<Image>().CrossFadeAlpha(1, 0.2f, true);
            }
            if (ShowPatternSettings == true)
            {
                SettingsButton.GetComponent<Image>().CrossFadeAlpha(0.6f, 0.2f, true);
            }
            else
            {
                SettingsButton.GetComponent<Image>().CrossFadeAlpha(1, 0.2f, true);
            }
        }
        // Pattern Settings
        if (ShowPatternSettings == true)
        {
            // Panels are swapped by sliding: the shown one sits at x 250 and the hidden one is
            // pushed out to x 1980, keeping its own y.
            HoursPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(1980,HoursPanel.GetComponent<RectTransform>().anchoredPosition.y);
            SettingsPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(250, SettingsPanel.GetComponent<RectTransform>().anchoredPosition.y);
            // Needs at least as many location panels and map markers as locations, since all three
            // are indexed by the same i.
            for (int i = 0; i < Pattern.Locations.Length; i++)
            {
                Vector2 tempPos = Dranetra.vTools.IntV2(Pattern.Locations[i].Location);
                LocationPanels[i].SLX.value = tempPos.x;
                LocationPanels[i].SLY.value = tempPos.y;
                // Sets which location this panel writes to when ChangeMap reads it back.
                LocationPanels[i].LocationType = (PatternLocations)i;
                PatternMap.Markers[i].transform.localPosition = tempPos;
            }
        }
        // Day Settings
        else
        {
            HoursPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(250, HoursPanel.GetComponent<RectTransform>().anchoredPosition.y);
            SettingsPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(1980, SettingsPanel.GetComponent<RectTransform>().anchoredPosition.y);
            cDaySelected = DaySelected;
            HourDetail[] HourBuilders = HoursContent.GetComponentsInChildren<HourDetail>();
            foreach (HourDetail _hour in HourBuilders)
            {
                _hour.Day = (int)DaySelected;
                _hour.TextTime.text = "Hour: " + _hour.Hour;
                // Setting a Unity Dropdown or Slider value fires its change event; SettingScreen
                // keeps those events from writing the same values back.
                _hour.DropDownState.value = (int)Pattern.Schedule[(int)DaySelected].Activities[_hour.Hour].State;
                _hour.DropDownState.RefreshShownValue();
                _hour.SliderCustomerChance.value = Pattern.Schedule[(int)DaySelected].Activities[_hour.Hour].ChanceToCustomer;
            }
        }
        SettingScreen = false;
    }
    void LoadFiles()
    {
        UnityEngine.Object[] files =  Resources.LoadAll("Patterns");
        for (int i = 0; i < files.Length; i++)
        {
            
            Pattern = JsonUtility.FromJson<NPCPattern>(files[i].ToString());
            Debug.Log("D: "+ files[i].name);
            Pattern = SaveLoad.LoadPattern(i, false);
            if ( Pattern != null)
            {
                Debug.Log("P: " + files[i].name);
            }

        }
    }
    void SwitchDay()
    {
        ShowPatternSettings = false;
        // Reads the clicked button's name, set to its index in Start; for example button 2 selects
        // Weekdays value 2.
        DaySelected = (Weekdays)int.Parse(EventSystem.current.currentSelectedGameObject.name);
        SetScreen();
    }
    void ChangeDayState()
    {
        if (SettingScreen == false)
        {
            HourDetail[] HourBuilders = HoursContent.GetComponentsInChildren<HourDetail>();
            foreach (HourDetail _hour in HourBuilders)
            {
                // Each row writes to Pattern.Schedule at its own Day and Hour, which SetScreen
                // refreshes whenever the day changes.
                if (_hour.DropDownState.value != (int)Pattern.Schedule[_hour.Day].Activities[_hour.Hour].State)
                {
                    Pattern.Schedule[_hour.Day].Activities[_hour.Hour].State = (PatternState)_hour.DropDownState.value;
                }
            }
        }

    }
    void ChangeCustomerChance()
    {
        if (SettingScreen == false)
        {
            HourDetail[] HourBuilders = HoursContent.GetComponentsInChildren<HourDetail>();
            foreach (HourDetail _hour in HourBuilders)
            {
                // Every row is compared on each event because the listener does not say which
                // slider moved; only rows that differ are written.
                if (_hour.SliderCustomerChance.value != Pattern.Schedule[_hour.Day].Activities[_hour.Hour].ChanceToCustomer)
                {
                    Pattern.Schedule[_hour.Day].Activities[_hour.Hour].ChanceToCustomer = _hour.SliderCustomerChance.value;
                }
            }
        }
        
    }
    void ChangeMap()
    {
        if (SettingScreen == false)
        {
            foreach (LocationPanel _panel in LocationPanels)
            {

                if (_panel.SLX.value != Pattern.Locations[(int)_panel.LocationType].Location[0] || _panel.SLY.value != Pattern.Locations[(int)_panel.LocationType].Location[1])
                {
                    // Stored coordinates are whole numbers: a slider at 12.6 stores 13, and the
                    // SetScreen call below moves the slider and its map marker to 13.
                    Pattern.Locations[(int)_panel.LocationType].Location[0] = Mathf.RoundToInt(_panel.SLX.value);
                    Pattern.Locations[(int)_panel.LocationType].Location[1] = Mathf.RoundToInt(_panel.SLY.value);
                    // Runs under SettingScreen, so the slider writes it causes do not call this
                    // method again.
                    SetScreen();

                }
            }
        }
    }
    void ToPatternSettings()
    {
        // Stays true until a day button is clicked, and it decides which panel SetScreen shows.
        ShowPatternSettings = true;
        SetScreen();
    }
}
