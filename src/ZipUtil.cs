/*
 * Compresses and decompresses byte arrays with GZip in memory, and packs a folder tree into a zip
 * file or unpacks one into a folder using SharpZipLib. The public ZipFile opens the output stream
 * and hands it to a private recursive ZipFile that writes every file and subfolder as an entry.
 * UnZipFile reads entries back in stream order under the target folder. A missing input is logged
 * and ignored, while failures during packing or unpacking are logged and rethrown.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;

public class ZipUtil
{
	public static byte[] Compress(byte[] data)
	{
	    MemoryStream ms = new MemoryStream();
	    GZipOutputStream output = new GZipOutputStream(ms);
	    output.Write(data, 0, data.Length);
	    // Closing the GZip stream writes its trailer and also closes the MemoryStream. ToArray
	    // still returns the bytes of a closed MemoryStream.
	    output.Close();
	    return ms.ToArray();
	}

	public static byte[] Decompress(byte[] data)
	{
	    GZipInputStream input = new GZipInputStream(new MemoryStream(data));
	    MemoryStream outStream = new MemoryStream();

	    int size = 0;
	    byte[] writeData = new byte[1024];
	    // Read returns 0 only at the end of the decompressed data, so the loop copies 1024-byte
	    // chunks until then.
	    while ((size = input.Read(writeData, 0, writeData.Length)) != 0)
	    {
	        outStream.Write(writeData, 0, size);
	    }

	    return outStream.ToArray();
	}


    /// <summary>
    /// 解压zip文件
    /// </summary>
    public static void UnZipFile(string zipFilePath, string dirDirectory)
    {
        if (!File.Exists(zipFilePath))
        {
            Debugger.LogError(zipFilePath + " is not exists");
            return;
        }

        using (ZipInputStream zipInputStream = new ZipInputStream(File.OpenRead(zipFilePath)))
        {
            // Any exception ends extraction of all remaining entries. It is logged and passed on to
            // the caller; files already written remain.
            try
            {
                // The trailing separator makes the prefix test below match whole folder names. A
                // sibling reached through "..", such as dir2, therefore does not count as inside
                // dir.
                string basePath = Path.GetFullPath(dirDirectory + "/");
                ZipEntry entry = null;
                while ((entry = zipInputStream.GetNextEntry()) != null)
                {
                    string directoryPath = dirDirectory + "/" + Path.GetDirectoryName(entry.Name);
                    string filePath = directoryPath + "/" + Path.GetFileName(entry.Name);

                    // For example, an entry named ../x.txt gives dir/../x.txt, which resolves to
                    // the parent of dir and is skipped.
                    if (!Path.GetFullPath(filePath).StartsWith(basePath, StringComparison.Ordinal))
                    {
                        Debugger.LogError(entry.Name + " is outside of " + dirDirectory);
                        continue;
                    }

                    Debugger.Log(entry.Name);
                    Debugger.Log(directoryPath);
                    Debugger.Log(filePath);

                    // Only entries with a folder part create folders, so dirDirectory must already
                    // exist for top-level files to be created.
                    if (Path.GetDirectoryName(entry.Name).Length > 0)
                    {
                        Directory.CreateDirectory(directoryPath);
                    }

                    // Folder entries such as sub/ have an empty file name and produce only the
                    // folder above.
                    if (Path.GetFileName(entry.Name) != string.Empty)
                    {
                        using (FileStream streamWriter = File.Create(filePath))
                        {
                            int size = 2048;
                            byte[] data = new byte[2048];
                            while (true)
                            {
                                // ZipInputStream.Read returns 0 at the end of the current entry,
                                // not of the whole archive, so this loop copies exactly one entry.
                                size = zipInputStream.Read(data, 0, data.Length);
                                if (size > 0)
                                {
                                    streamWriter.Write(data, 0, size);
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debugger.LogError(ex.Message + " " + ex.StackTrace);
                throw;
            }
        }
    }

    /// <summary>  
    /// 压缩文件夹  
    /// </summary>  
    public static void ZipFile(string fileDirectory, string zipFilePath, int zipLevel)
    {
        if (!Directory.Exists(fileDirectory))
        {
            Debugger.LogError(fileDirectory + " is not exists");
            return;
        }

        try
        {
            //文件  
            string[] filenames = Directory.GetFiles(fileDirectory);
            using (ZipOutputStream zipOutputStream = new ZipOutputStream(File.Create(zipFilePath)))
            {
                // SharpZipLib levels run from 0 (store only) to 9 (smallest output).
                zipOutputStream.SetLevel(zipLevel); // 压缩质量和压缩速度的平衡点  

                ZipFile(fileDirectory, zipOutputStream);

                zipOutputStream.Finish();
                zipOutputStream.Close();
            }
        }
        catch (Exception ex)
        {
            // A failure after File.Create leaves a partial file at zipFilePath.
            Debugger.LogError(ex.Message + " " + ex.StackTrace);
            throw;
        }
    }

    /// <summary>
    /// Each entry is named by its path within the zipped folder (parent, then its name); a folder
    /// entry's name ends in "/".
    /// </summary>
    private static void ZipFile(string fileDirectory, ZipOutputStream s, string parent = "")
    {
        // Files are written before subfolders. For a folder holding a.txt and sub/b.txt, the
        // entries come out as a.txt, sub/, sub/b.txt.
        string[] filenames = Directory.GetFiles(fileDirectory);
        byte[] buffer = new byte[1024 * 100]; //100kb  

        //创建各文件对应的ZipEntry对象  
        foreach (string file in filenames)
        {
            Debugger.Log(file);
            ZipEntry entry = new ZipEntry(parent + Path.GetFileName(file));
            entry.DateTime = DateTime.Now;

            s.PutNextEntry(entry);

            using (FileStream fs = File.OpenRead(file))
            {
                int sourceBytes;
                do
                {
                    sourceBytes = fs.Read(buffer, 0, buffer.Length);
                    s.Write(buffer, 0, sourceBytes);
                } while (sourceBytes > 0);
            }
        }

        string[] directorys = Directory.GetDirectories(fileDirectory);
        foreach (string directory in directorys)
        {
            Debugger.Log(directory);
            ZipEntry entry = new ZipEntry(parent + Path.GetFileName(directory) + "/");
            s.PutNextEntry(entry);
            // The folder entry's own name, slash included, becomes the prefix for everything
            // inside it.
            ZipFile(directory, s, entry.Name);
        }

    }
}
