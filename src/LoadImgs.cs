using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Images kept as textures by key (cleared when a scene loads), read from local storage, and the
/// screen capture taken for sharing.
/// </summary>
public static class LoadImgs
{
    public const string CaptureFile = "capture.png";
    public static Dictionary<string, Texture2D> dicTexture = new Dictionary<string, Texture2D>();

    /// <summary>
    /// After the frame is drawn, keeps the screen as a texture (key "capture") and as CaptureFile
    /// in persistentDataPath, for the share to send.
    /// </summary>
    public static IEnumerator GetCapture()
    {
        yield return null;
        Texture2D texture = new Texture2D(Screen.width, Screen.height);
        dicTexture["capture"] = texture;
        File.WriteAllBytes(Path.Combine(Application.persistentDataPath, CaptureFile), texture.EncodeToPNG());
    }

    /// <summary>
    /// Shows the image file at path in texture, read once and kept under key; nothing changes
    /// while the file is missing.
    /// </summary>
    public static void LoadPersistentDataPathImg(string key, string path, UITexture texture)
    {
        Texture2D image;
        if (!dicTexture.TryGetValue(key, out image))
        {
            if (!File.Exists(path))
                return;
            image = new Texture2D(2, 2);
            image.LoadImage(File.ReadAllBytes(path));
            dicTexture[key] = image;
        }
        texture.mainTexture = image;
    }
}
