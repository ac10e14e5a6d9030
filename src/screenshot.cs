using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using UnityEngine;

public class screenshot : MonoBehaviour {

    public FolderOption saveFolder;
    [Header("Takes a screenshot of the 'Game' window with canvas's")]
    private readonly string desktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
    public string CustomFolderName = "EvdaNor";
    public KeyCode screenshotKey = KeyCode.F10;

    public enum FolderOption { Desktop, Assets };

    void Update() {
        if (Input.GetKeyDown(screenshotKey)) {
            StartCoroutine(Takeshot());
        }
    }

    /// <summary>
    /// Waits for the end of the frame so the back buffer holds the finished frame, canvases
    /// included, before it is read.
    /// </summary>
    IEnumerator Takeshot() {
        yield return new WaitForEndOfFrame();

        int width = Screen.width;
        int height = Screen.height;
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);

        //reads screenpixels from current renderbuffer (from any camera that could currently see the display!)
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();

        //Encodes the taken screenshot to the png format
        byte[] bytes = tex.EncodeToPNG();
        // The texture is destroyed right after encoding so it does not stay in memory once the PNG
        // bytes are held.
        Destroy(tex);

        //Default File Path (Desktop/EvdaNor/)
        string dir = desktop + "/" + CustomFolderName + "/";

        //Static File Path (Assets/../EvdaNor/)
        if (saveFolder == FolderOption.Assets) {
            dir = Application.dataPath + "/../" + CustomFolderName + "/"; 
        }

        //Builds the file name from the screen size and creates the folder if needed.
        Vector2 size = new Vector2(width, height);
        string filename = ScreenShotName(dir, size);
        // CreateDirectory makes the custom folder the first time a shot is saved.
        if (!Directory.Exists(dir)) {
            Directory.CreateDirectory(dir);
        }

        File.WriteAllBytes(filename, bytes);
        Debug.Log(string.Format("Saved screenshot to: {0}", filename));
    }

    /// <summary>
    /// Example: the Desktop option gives Desktop/EvdaNor/EvdaNor_ 2024-01-31_12-00-00
    /// _1920x1080.png. The spaces come from the format string itself. Two shots in the same second
    /// overwrite each other.
    /// </summary>
    string ScreenShotName(string dir, Vector2 size) {
        return string.Format("{0}{4}_{3}_{1}x{2}.png",
                             dir,
                             size.x, size.y,
                             DateTime.Now.ToString(" yyyy-MM-dd_HH-mm-ss "),
                             CustomFolderName
        );
    }
}
