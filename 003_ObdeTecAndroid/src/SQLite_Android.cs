/*
 * Opens and deletes SQLite database files in the app's documents folder. GetConnection uses its
 * ref flag to report whether the file existed before the connection was opened, which lets the
 * caller tell a new database from a reopened one.
 */
using System;
using System.IO;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Widget;

using SQLite;

namespace ObdeTec.Android
{
    public class SQLite_Android : ISQLite
    {
        private string DBName;
        public SQLite_Android(string dbname)
        {
            DBName = dbname;
        }
        public SQLiteConnection GetConnection(ref bool existing)
        {
            existing = false;

            string documentsPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments); // Documents folder
            string path = Path.Combine(documentsPath, DBName);

            Console.WriteLine(path);

            // Checked before the connection is made, because opening a connection creates a
            // missing file.
            if (File.Exists(path))
            {
                existing = true;
                Console.WriteLine("Found Existing DB");
            }

            // Return the database connection
            return new SQLiteConnection(path);
        }

        /// <summary>
        /// Uses the name passed in rather than DBName, and returns true whether or not the file
        /// existed.
        /// </summary>
        public bool DeleteDB(string dbname)
        {
            string documentsPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments); // Documents folder
            string path = Path.Combine(documentsPath, dbname);

            if (File.Exists(path))
            {
                File.Delete(path);
            }

            return true;
        }

        /// <summary>
        /// Copies in 256-byte chunks until Read returns 0, so a 600-byte source is written as 256,
        /// 256 and 88 bytes. Both streams are closed afterwards, and callers must not reuse them.
        /// </summary>
        void ReadWriteStream(Stream readStream, Stream writeStream)
        {
            int Length = 256;
            Byte[] buffer = new Byte[Length];
            int bytesRead = readStream.Read(buffer, 0, Length);
            // write the required bytes
            while (bytesRead > 0)
            {
                writeStream.Write(buffer, 0, bytesRead);
                bytesRead = readStream.Read(buffer, 0, Length);
            }
            readStream.Close();
            writeStream.Close();
        }
    }
}
