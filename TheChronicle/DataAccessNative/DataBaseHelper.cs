using System;
using Android.Content;
using Android.Database;
using Android.Database.Sqlite;
using File = Java.IO.File;
using IOException = Java.IO.IOException;
using Exception = Java.Lang.Exception;
using Error = Java.Lang.Error;
namespace TheChronicle.DataAccessNative
{
    internal class DataBaseHelper : SQLiteOpenHelper
    {
        private SQLiteDatabase myDataBase;
        private readonly Context myContext;
        private readonly string dbFilename;

        public readonly string DatabasePath;

        internal DataBaseHelper(Context context, string databaseFilename, int database_version)
            : base(context, databaseFilename, null, database_version)
        {
            myContext = context;
            dbFilename = databaseFilename;
            // Reading WritableDatabase here opens or creates the file, so the file always exists
            // once the constructor returns.
            DatabasePath = this.WritableDatabase.Path;
        }

        /// <summary>
        /// True only when the file exists and holds nothing beyond the android_metadata table, i.e.
        /// it was just created by the helper.
        /// </summary>
        internal bool IsRequireToCopyFromAssetsDataBase
        {
            get {
                return IsExistDataBase && IsEmptyDataBase;
            }
        }

        /// <summary>
        /// Copies your database from your local assets-folder to the just created empty database in the
        /// system folder, from where it can be accessed and handled.
        /// </summary>
        internal void CopyDatabaseFromAssets()
        {
            try {
                // Opens the asset named after the database file and overwrites the opened database
                // file with its bytes.
                var input = myContext.Assets.Open(dbFilename);
                using (var output = System.IO.File.OpenWrite(DatabasePath)) {
                    // Transfer bytes from the input file to the output file
                    input.CopyTo(output);
                }
                // The input stream is only closed on success. An exception during the copy leaves
                // it open.
                input.Flush();
                input.Close();
            }
            catch (IOException e)
            {
                throw new Error("Error copying database", e);
            }
        }        

        /// <summary>
        /// Check if the database already exist to avoid re-copying the file each 
        /// time you open the application.
        /// </summary>
        private bool IsExistDataBase
        {
            get {
                var isExists = false;
                try {
                    isExists = new File(DatabasePath).Exists();
                }
                catch (SQLiteException) { }

                return isExists;
            }
        }

        /// <summary>
        /// Проверяет, пустая ли база данных (т.е. существуют ли в ней таблицы и данные)
        /// </summary>
        private bool IsEmptyDataBase
        {
            get {
                try {
                    // Opens a separate read-write handle. The query itself goes through
                    // ReadableDatabase, and the finally block closes both.
                    OpenDatabase();

                    var rowsCursor = ReadableDatabase?.RawQuery("SELECT name FROM sqlite_master WHERE type = 'table'", null);
                    rowsCursor.MoveToFirst();

                    // A freshly created Android database contains only android_metadata, so one
                    // table of that name means empty. Zero tables makes the cursor read fail,
                    // which turns into an Error.
                    return rowsCursor.Count == 1 && rowsCursor.GetString(rowsCursor.GetColumnIndex("name")).Contains("android_metadata");
                }
                catch (Exception e) {
                    throw new Error("Error at check database rows", e);
                }
                finally
                {
                    CloseDataBase();
                }
            }
        }

        internal void Db_Delete()
        {
            var file = new File(DatabasePath);
            if (file.Exists()) {
                file.Delete();
            }
        }

        internal void OpenDatabase()
        {
            //Open the database
            myDataBase = SQLiteDatabase.OpenDatabase(DatabasePath, null, DatabaseOpenFlags.OpenReadwrite);
        }

        internal void OpenOrCreateDatabase()
        {
            //Open the database
            myDataBase = SQLiteDatabase.OpenOrCreateDatabase(DatabasePath, null);
        }

        internal void CloseDataBase()
        {
            if (myDataBase != null)
                myDataBase.Close();

            // Also closes the helper's own cached database, so the next WritableDatabase or
            // ReadableDatabase call reopens it.
            this.Close();
        }

        /// <summary>
        /// Empty on purpose: the schema comes from the copied asset file, not from SQL here.
        /// </summary>
        public override void OnCreate(SQLiteDatabase db)
        {
           
        }

        public override void OnUpgrade(SQLiteDatabase db, int oldVersion, int newVersion)
        {
            
        }      
    }
}
