/*
 * Manages a version string stored in version.txt under persistentDataPath and a stage-configs
 * directory beside it. It compares dotted versions, reads the stored version with a fallback,
 * writes it, and deletes both.
 */
using System.IO;
using System.Runtime;
using UnityEngine;

public class VersionController
{

    public static readonly string versionFilePath = Application.persistentDataPath + "/version.txt";
    public static readonly string stageConfigDirPath = Application.persistentDataPath + "/stage-configs";


    /// <summary>
    /// Compares "major.minor.patch" strings. It returns 1 if version1 is lower in major or minor, 2
    /// if lower only in patch, 3 if higher in any part, and 0 if equal.
    /// </summary>
    public static int CheckVersion(string version1, string version2)
    {
        Debugger.Log(version1 + " " + version2);

        // Each string needs at least three numeric dot-separated parts, or indexing or int.Parse
        // throws. Parts after the third are ignored.
        string[] array1 = version1.Split('.');
        string[] array2 = version2.Split('.');
        int x1 = int.Parse(array1[0]);
        int x2 = int.Parse(array2[0]);
        int y1 = int.Parse(array1[1]);
        int y2 = int.Parse(array2[1]);
         int z1 = int.Parse(array1[2]);
        int z2 = int.Parse(array2[2]);

        // Examples: "1.2.3" against "1.3.0" gives 1, "1.2.3" against "1.2.5" gives 2, and "2.0.0"
        // against "1.9.9" gives 3.
        if (x1 < x2)
            return 1;
        if (x1 > x2)
            return 3;
        if (x1 == x2)
        {
            if (y1 < y2)
                return 1;
            if (y1 > y2)
                return 3;
            if (y1 == y2)
            {
                if (z1 < z2)
                    return 2;
                if (z1 > z2)
                    return 3;
                return 0;
            }  
        }
        return 0;
    }
    public static string GetVersion()
    {
        // Falls back to the version reported by ResourcesMgr when nothing has been written yet.
        if (!File.Exists(versionFilePath))
            return ResourcesMgr.Instance.Version;
        // Returns the file text unchanged, so any trailing newline would reach CheckVersion and
        // break int.Parse on the patch part.
        return File.ReadAllText(versionFilePath);
    }

    public static string GetVersion(string defaultVersion)
    {
        if (!File.Exists(versionFilePath))
            return defaultVersion;
        return File.ReadAllText(versionFilePath);
    }

    public static string GetApplicationVersion()
    {
        return ResourcesMgr.Instance.Version;
    }

    public static void WriteVersion(string version)
    {
        if (!File.Exists(versionFilePath))
            File.Create(versionFilePath).Close();
        // Overwrites any previous contents completely.
        File.WriteAllText(versionFilePath, version);
    }
    /// <summary>
    /// 删除version.txt文件以及stage-configs目录
    /// </summary>
    public static void DeleteVersionResources()
    {
        if (File.Exists(versionFilePath))
            File.Delete(versionFilePath);
        if (Directory.Exists(stageConfigDirPath))
            Directory.Delete(stageConfigDirPath,true);
    }
}
