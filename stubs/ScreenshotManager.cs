// Stand-in for the plug-in that saves a picture to the phone's gallery. Here the gallery is
// Application.persistentDataPath, an album is a folder in it, and the picture is the engine
// stand-in's screen capture.
using System.Collections;
using System.IO;
using UnityEngine;

public class ScreenshotManager : MonoBehaviour
{
    // Each save writes a new file, <fileName>_<n>.png. Nothing here listens for the callback.
    public static IEnumerator Save(string fileName, string albumName, bool callback)
    {
        string album = Path.Combine(Application.persistentDataPath, albumName);
        Directory.CreateDirectory(album);
        int n = 1;
        while (File.Exists(Path.Combine(album, fileName + "_" + n + ".png")))
            n++;
        Application.CaptureScreenshot(Path.Combine(album, fileName + "_" + n + ".png"));
        yield return null;
    }
}
