/*
 * Saves and reads whole text files by name in the public Downloads directory on external storage.
 */
using System;
using System.IO;
using Android;
using Java.IO;
using Xamarin.Forms;
using Android.OS;

namespace ObdeTec.Android
{
    public class SaveAndLoad : ISaveAndLoad
    {
        public SaveAndLoad() { }

        public void SaveText(string filename, string text)
        {
            Java.IO.File documentsPath = global::Android.OS.Environment.GetExternalStoragePublicDirectory(
                global::Android.OS.Environment.DirectoryDownloads);

            string filePath = System.IO.Path.Combine(documentsPath.AbsolutePath, filename);
            // WriteAllText creates the file or replaces its whole contents.
            System.IO.File.WriteAllText(filePath, text);
        }

        public string LoadText(string filename)
        {
            Java.IO.File documentsPath = global::Android.OS.Environment.GetExternalStoragePublicDirectory(
                global::Android.OS.Environment.DirectoryDownloads);
            string filePath = System.IO.Path.Combine(documentsPath.AbsolutePath, filename);

            // A missing file makes ReadAllText throw FileNotFoundException.
            return System.IO.File.ReadAllText(filePath);
        } 
    }
}
