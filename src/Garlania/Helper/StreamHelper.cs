/*
 * Small file utilities that write a byte array, delete a file and write text, each logging its
 * outcome to the Unity console. Empty data or an empty path makes them log an error and return
 * without touching the disk. Any exception from the file system is logged and rethrown.
 */
using System.IO;
using System;
using UnityEngine;

namespace Garlania.Helper
{
    public class StreamHelper
    {
        public static void SaveToLocal(byte[] bytes, string pathToSave)
        {
            try
            {
                // Null or empty data is refused before the file is opened, so an existing file at
                // the path is not truncated.
                if (bytes == null || bytes.Length == 0)
                {
                    Debug.LogError("[StreamHelper - SaveToLocal] Save Bytes is null or empty");
                    return;
                }
                else if (string.IsNullOrEmpty(pathToSave))
                {
                    Debug.LogError("[StreamHelper - SaveToLocal] Invalid Path");
                    return;
                }

                // FileMode.Create replaces any existing file, so the written bytes become its
                // whole content rather than overwriting only its start.
                using (FileStream stream = new FileStream(pathToSave, FileMode.Create))
                {
                    stream.Seek(0, SeekOrigin.Begin);
                    stream.Write(bytes, 0, bytes.Length);
                    stream.Flush();
                    stream.Dispose();
                    stream.Close();
                }
                Debug.LogFormat("[StreamHelper - SaveToLocal] File is Saved : {0}", pathToSave);
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
                throw ex;
            }
        }

        public static void DeleteFromLocal(string pathToDelete)
        {
            try
            {
                if (string.IsNullOrEmpty(pathToDelete))
                {
                    Debug.LogError("[StreamHelper - DeleteFromLocal] Invalid Path");
                    return;
                }
                else if (!File.Exists(pathToDelete))
                {
                    // A missing file is reported and skipped rather than thrown, so callers need
                    // not check that it exists first.
                    Debug.LogError("[StreamHelper - DeleteFromLocal] File is Not Exist");
                    return;
                }

                File.Delete(pathToDelete);
                Debug.LogFormat("[StreamHelper - DeleteFromLocal] File is Deleted : {0}", pathToDelete);
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
                throw ex;
            }
        }

        public static void WriteText(string text, string filePath)
        {
            try
            {
                if (string.IsNullOrEmpty(filePath))
                {
                    Debug.LogError("[StreamHelper - WriteText] Invalid Path");
                    return;
                }

                // CreateText creates or overwrites the file as UTF-8 text; a null text writes
                // nothing and leaves an empty file.
                FileInfo fileInfo = new FileInfo(filePath);
                using (StreamWriter streamWriter = fileInfo.CreateText())
                {
                    streamWriter.Write(text);
                    streamWriter.Dispose();
                    streamWriter.Close();
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                throw;
            }
        }
    }
}
