using System.Collections;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class ImageDownloader : MonoBehaviour
{
    private static ImageDownloader instance;

    private static readonly object locker = new object();

    private static string path = Application.persistentDataPath + "/ImageCache/";

    public static ImageDownloader INSTANCE
    {
        get
        {
            if (instance == null)
            {
                lock (locker)
                {
                    if (instance == null)
                    {
                        instance = CreateSingleton();
                    }
                }
            }
            return instance;
        }
    }

    private static ImageDownloader CreateSingleton()
    {
        // The cache folder is made before the component exists, so later reads and writes have a
        // directory to use.
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
        GameObject imgObj = new GameObject();
        imgObj.name = "ImageDownload";
        return imgObj.AddComponent<ImageDownloader>();
    }

    //2 byte magic number 文件头标识
    public enum FileExtension
    {
        JPG = 255216,
        GIF = 7173,
        PNG = 13780,
        SWF = 6787,
        RAR = 8297,
        ZIP = 8075,
        _7Z = 55122,
        VALIDFILE = 9999999 //不符合以上文件头
    }


    public void LoadImage(string url, string fileName, UITexture texture)
    {
        // Cache presence is judged by file name alone, so a new URL under a name already cached
        // shows the old file.
        if (!File.Exists(path + fileName))
        {
            StartCoroutine(DownloadImage(url, fileName, texture));
        }
        else
        {
            StartCoroutine(LoadLocalImage(fileName, texture));
        }
    }

    private IEnumerator DownloadImage(string url, string fileName, UITexture texture)
    {
        WWW downloadImage = new WWW(url);

        yield return downloadImage;

        if (downloadImage.error != null)
        {
            Debugger.Log("DownloadImage has exception: " + downloadImage.error);
        }
        else
        {
            Texture2D image = downloadImage.texture;

            //检测图片类型
            if (CheckGifFile(downloadImage.bytes))
            {
                // Given the cache path, so the file it writes there is what LoadLocalImage then
                // reads.
                AndroidUtil.GifConvertPng(downloadImage.bytes, path + fileName);
                StartCoroutine(LoadLocalImage(fileName, texture));
            }
            else
            {
                //图片本地缓存
                byte[] pngData = image.EncodeToPNG();
                File.WriteAllBytes(path + fileName, pngData);
                texture.mainTexture = image;
            }
        }
    }

    private IEnumerator LoadLocalImage(string fileName, UITexture texture)
    {
        string filePath = "file:///" + path + fileName;
        WWW imgWWW = new WWW(filePath);
        yield return imgWWW;
        if (imgWWW.error != null)
        {
            Debugger.Log("LoadLocalImage has exception: " + imgWWW.error);
        }
        else
        {
            texture.mainTexture = imgWWW.texture;
        }
    }

    /// <summary>
    ///  检测图片文件类型
    /// </summary>
    public static bool CheckGifFile(byte[] bt)
    {
        string fileClass = string.Empty;
        // Joins the decimal text of the first two bytes, e.g. 71 and 73 give "7173", which
        // Enum.Parse matches to GIF by value; fewer than two bytes throws IndexOutOfRangeException
        // here.
        fileClass = bt[0].ToString() + bt[1].ToString();

        try
        {
            FileExtension fileType;
            try
            {
                fileType = (FileExtension)System.Enum.Parse(typeof(FileExtension), fileClass);
                Debug.Log(fileType);
            }
            catch
            {
                fileType = FileExtension.VALIDFILE;
            }

            //格式不相同返回
            if (fileType == FileExtension.GIF)
                return true;
            return false;
        }
        catch (System.Exception)
        {
            throw;
        }
    }
}
