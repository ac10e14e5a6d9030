/*
 * Stores the game and NPC patterns as JSON text files under the persistent data path. Files are
 * written with Json.NET and read back with Unity's JsonUtility, and packaged defaults are loaded
 * from Resources.
 */
using System;
using UnityEngine.Events;
using UnityEngine;
using System.IO;
using Newtonsoft.Json;

public static class SaveLoad
{

    public static Game SavedGame;
    public static NPCPattern SavedPattern;

    /// <summary>
    /// Keeps the game in SavedGame as well as writing it to savedGame.txt.
    /// </summary>
    public static void Save(Game Game)
    {
        SavedGame = Game;
        Debug.Log("saved");
        File.WriteAllText(Application.persistentDataPath + "/savedGame.txt", JsonConvert.SerializeObject(SavedGame));
    }

    /// <summary>
    /// Returns null when FileName.txt is absent from the persistent path. That file must exist even
    /// when IsDefault reads the packaged copy from Resources/SavesDefault instead.
    /// </summary>
    public static Game Load(string FileName = "savedGame", bool IsDefault = false)
    {
        if (File.Exists(Application.persistentDataPath + "/" + FileName + ".txt"))
        {
            Game LoadedGame;
            if (IsDefault) {
                UnityEngine.Object DefaultData = Resources.Load("SavesDefault/" + FileName);
                LoadedGame = JsonUtility.FromJson<Game>(DefaultData.ToString());
            }
            else {
                LoadedGame = JsonUtility.FromJson<Game>(File.ReadAllText(Application.persistentDataPath + "/" + FileName + ".txt"));
            }
            return LoadedGame;
        }
        else
        {
            Debug.Log("Not loaded");
            return null;
        }
    }

    /// <summary>
    /// Marks the pattern as non-default before writing it to pattern_ followed by the id.
    /// </summary>
    public static void SavePattern(NPCPattern Pattern, int id) {
        Pattern.IsDefault = false;
        File.WriteAllText(Application.persistentDataPath + "/pattern_" + id + ".txt", JsonConvert.SerializeObject(Pattern));
    }

    /// <summary>
    /// A saved pattern file wins. Otherwise the packaged Patterns copy is used when TryDefault is
    /// set, and null comes back if neither yields a pattern.
    /// </summary>
    public static NPCPattern LoadPattern(int id, bool TryDefault = true) {
        if (File.Exists(Application.persistentDataPath + "/pattern_" + id + ".txt")) {
            return JsonUtility.FromJson<NPCPattern>(File.ReadAllText(Application.persistentDataPath + "/pattern_" + id + ".txt"));
        }
        else {
            if (TryDefault) {
                UnityEngine.Object DefaultData = Resources.Load("Patterns/pattern_" + id);
                if (DefaultData) {
                    Debug.Log("Got Object " + id);
                    NPCPattern LoadedPattern = JsonUtility.FromJson<NPCPattern>(DefaultData.ToString());
                    if (LoadedPattern != null) {
                        Debug.Log("Loaded Defaultdata " + id);
                        return LoadedPattern;
                    }
                }
                Debug.Log("Not loaded " + id);
            }
            return null;
        }
    }
}
