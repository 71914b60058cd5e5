/*
 * Handles small file tasks. Text reading and writing go straight through System.IO, and GIF
 * conversion passes the path unchanged to AndroidUtil. The read and write methods share no state
 * and can be called in any order.
 */
using System;
using System.IO;
using UnityEngine;

public class FileTool
{
    public static void GifConvertPNG(string filePath)
    {
        AndroidUtil.GifConvertPng(filePath);
    }

    /// <summary>
    /// Returns null when no file exists at filePath and an empty string for an empty file.
    /// Otherwise it returns the text rebuilt line by line. Peek returns -1 once nothing follows,
    /// which is how the last line is told apart from the others. The finally block closes the
    /// reader before its stream on every exit, exceptions included.
    /// </summary>
    public static string ReadTXTFile(string filePath)
    {
        FileStream fileStream = null;
        StreamReader streamReader = null;

        try
        {
            if (File.Exists(filePath))
            {
                fileStream = new FileStream(filePath, FileMode.Open);
                streamReader = new StreamReader(fileStream);
                string readString = string.Empty;
                string readTemp = string.Empty;

                while (true)
                {
                    readTemp = streamReader.ReadLine();
                    // Reading stops at end of file; lines are joined with "\n", so "a\n\nb" comes back
                    // as it is (a last line break is dropped).
                    if (readTemp != null)
                    {
                        readString += streamReader.Peek() >= 0 ? readTemp + "\n" : readTemp;
                    }
                    else
                    {
                        break;
                    }
                }
                return readString;
            }

            return null;
        }
        finally
        {
            if (streamReader != null)
            {
                streamReader.Close();
            }
            
            if (fileStream != null)
            {
                fileStream.Close();
            }
        }
    }

    public static void WriteTXTFile(string filePath, string content)
    {
        StreamWriter SW = new StreamWriter(filePath);
        SW.Write(content);
        SW.Close();
    }

}
