/*
 * Runs the app's SQLite data layer over two databases: a reference database copied from the app's
 * assets, which the code only reads, and a user database whose tables are created on first run.
 * Init builds one DataBaseHelper for each database, then calls CreateDbIfNotExist. That method
 * recopies the asset file when the version saved in shared preferences is behind, and makes sure
 * every user table exists. The reading, updating and deleting methods open their helper, run one
 * query or statement, and close the helper again in a finally block; writes run inside a
 * transaction. Reads map cursor columns by position into model objects and writes bind parameters
 * by position, so the column order in each SQL string and in the table definitions must stay in
 * step.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Threading;

using Android.Content;
using Android.Content.Res;
using Android.Database.Sqlite;
using Android.Database;
using Android.Runtime;

using AstroModuleLibrary.Astrology.Enums;
using AstroModuleLibrary.Astrology.ChineseCalendar.Models;

using TheChronicle.DataAccessNative.Models;
using TheChronicle.Models;

namespace TheChronicle.DataAccessNative
{
	/// <summary>
	/// Singleton that implements IDataAccess. The instance holds no state of its own, because both
	/// helpers are static fields shared by every caller, so Init must run before any data method is
	/// used.
	/// </summary>
	internal class DataAccess : IDataAccess, IDisposable
	{
		/// <summary>
		/// Tag under which LogCursor writes its debug lines.
		/// </summary>
		private const string LOG_TAG = "myLogs";

		/// <summary>
		/// Version of the bundled asset database this code expects. CreateDbIfNotExist compares it
		/// with the value saved in preferences and recopies the asset file when the saved value is
		/// lower, so raising this number forces one fresh copy on each device's next start.
		/// </summary>
		private static readonly int CHRONICLE_DATABASE_VERSION = 4;
		/// <summary>
		/// Schema version handed to the user database helper when Init creates it.
		/// </summary>
		private static readonly int USER_DATABASE_VERSION = 1;
		/// <summary>
		/// Preference key under which UserDatabaseVersion looks for a stored user database version.
		/// </summary>
		private const string KEY_USER_DATABASE_VERSION = "USER_DATABASE_VERSION";

		/// <summary>
		/// Helper for the asset-backed reference database. It is null until Init runs and again
		/// after Dispose, which is why every reader of this database checks for null first and
		/// returns null.
		/// </summary>
		private static DataBaseHelper _systemDbConnection;
		/// <summary>
		/// Helper for the user database that holds the person and description tables. Init creates
		/// it once, and Dispose leaves it in place.
		/// </summary>
		private static DataBaseHelper _userdDbConnection;

		/// <summary>
		/// Lazy holder for the single instance. The default Lazy mode is thread-safe and runs the
		/// factory at most once, even when the first accesses happen at the same time.
		/// </summary>
		private static readonly Lazy<DataAccess> Lazy =
		new Lazy<DataAccess>(() => new DataAccess());

		/// <summary>
		/// Handle to the private preferences file that stores database versions. It is fetched
		/// through the application context on each access, so it needs no Context passed in.
		/// </summary>
		private ISharedPreferences AppPreferences =>
			global::Android.App.Application.Context.GetSharedPreferences("AppPreferences_DataAccess", FileCreationMode.Private);

		/// <summary>
		/// Preference key for the reference database version: the database-name resource string
		/// plus a suffix. Renaming that resource starts a new key whose missing value reads as 0,
		/// which triggers a recopy.
		/// </summary>
		private string KEY_CHRONICLE_DATABASE_VERSION =>
			global::Android.App.Application.Context.Resources.GetString(Resource.String.ChronicleDataBaseNameKey) + "_VERSION";

		/// <summary>
		/// Last reference database version recorded after a copy. It is 0 when nothing was ever
		/// saved, which is lower than any real version and forces the first copy.
		/// </summary>
		private int ChronicleDatabaseVersion
		{
			get
			{
				ISharedPreferences prefs = AppPreferences;
				if (prefs.Contains(KEY_CHRONICLE_DATABASE_VERSION))
				{
					return prefs.GetInt(KEY_CHRONICLE_DATABASE_VERSION, 0);
				}

				return 0;
			}
		}

		/// <summary>
		/// Stored user database version, read the same way, with 0 for a missing key.
		/// </summary>
		private int UserDatabaseVersion
		{
			get
			{
				ISharedPreferences prefs = AppPreferences;
				if (prefs.Contains(KEY_USER_DATABASE_VERSION))
				{
					return prefs.GetInt(KEY_USER_DATABASE_VERSION, 0);
				}

				return 0;
			}
		}

		/// <summary>
		/// Shared entry point for callers; the first read creates the instance.
		/// </summary>
		internal static IDataAccess Instance => Lazy.Value;
		
		/// <summary>
		/// Must be called with a Context before any data method. Each helper is created only if its
		/// field is still null, so repeated calls reuse the existing helpers and the context of the
		/// first call. The schema and asset checks still run on every call.
		/// </summary>
		public static void Init(Context context)
		{
			LazyInitializer.EnsureInitialized(ref _systemDbConnection,
				() => new DataBaseHelper(context, context.Resources.GetString(Resource.String.ChronicleDataBaseName), CHRONICLE_DATABASE_VERSION));
			LazyInitializer.EnsureInitialized(ref _userdDbConnection,
				() => new DataBaseHelper(context, "UserDataBase.db", USER_DATABASE_VERSION));

			// Must follow both assignments above, since CreateDbIfNotExist uses both helpers
			// directly.
			Instance.CreateDbIfNotExist();
		}

		/// <summary>
		/// Private, so the Lazy field is the only way to get an instance.
		/// </summary>
		private DataAccess() { /* Singleton */ }

		#region Methods private

		/// <summary>
		/// Stores a version number under the given key. Apply writes the change to disk in the
		/// background, while reads from the same preferences see the new value at once.
		/// </summary>
		private void SaveDatabaseVersionVersion(string key, int version)
		{
			ISharedPreferences preferences = AppPreferences;
			ISharedPreferencesEditor editor = preferences.Edit();
			editor.PutInt(key, version);
			editor.Apply();
		}

		private string EncryptEntry(string inputContext)
		{
			return string.Empty;
		}

		/// <summary>
		/// Writes the full contents of the people and position tables, then their join on posid, to
		/// the debug log through LogCursor. Each cursor is closed before the next query reuses the
		/// variable.
		/// </summary>
		private void WriteEntryStaff(SQLiteDatabase db)
		{
			ICursor c = db.RawQuery("select * from people", null);
			LogCursor(c, "Table people");
			c.Close();

			c = db.RawQuery("select * from position", null);
			LogCursor(c, "Table position");
			c.Close();


			// The inner join keeps only people whose posid matches a position id; a person without
			// a matching position is left out of the logged rows.
			var query = "select PL.name as Name, PS.name as Position, " +
				"salary as Salary from people as PL inner join position as PS on PL.posid = PS.id ";
			c = db.RawQuery(query, null);
			LogCursor(c, "inner join");
			c.Close();
		}

		/// <summary>
		/// Logs a heading with the row count, then one line per row made of column = value pairs.
		/// An empty cursor logs nothing because MoveToFirst returns false, and a null cursor logs
		/// only a note with the title.
		/// </summary>
		private void LogCursor(ICursor c, string title)
		{
			if (c != null)
			{
				if (c.MoveToFirst())
				{
					Android.Util.Log.Debug(LOG_TAG, $"{title}. {c.Count} rows");
					StringBuilder sb = new StringBuilder();
					do
					{
						// Resets the reused builder so each logged line holds only the current
						// row's columns.
						sb.Length = 0;
						foreach (string cn in c.GetColumnNames())
						{
							// Looks up each column's index by its name and reads the value as
							// text, whatever the column's type.
							sb.Append(cn + " = " +
									c.GetString(c.GetColumnIndex(cn)) + "; ");
						}

						Android.Util.Log.Debug(LOG_TAG, sb.ToString());

					} while (c.MoveToNext());
				}
			}
			else
			{
				Android.Util.Log.Debug(LOG_TAG, $"{title}. Cursor is null");
			}
		}

		/// <summary>
		/// Closes and forgets only the reference database helper; after this its read methods
		/// return null until Init creates it again. The user database helper is left untouched.
		/// </summary>
		public void Dispose()
		{
			_systemDbConnection?.CloseDataBase();
			_systemDbConnection = null;
		}
		#endregion

		#region Methods implementation of interface IDataAccess

		/// <summary>
		/// Called by Init. It first refreshes the reference database from the assets, then opens or
		/// creates the user database and adds any missing table, closing that database at the end
		/// whether or not a statement threw.
		/// </summary>
		public void CreateDbIfNotExist()
		{
			EncryptEntry("sssssss");
			// Copies when the helper reports that the file must come from the assets, or when the
			// saved version is behind. For example, a saved 3 against the constant 4 copies once
			// and stores 4, and the next start skips the copy.
			if (_systemDbConnection.IsRequireToCopyFromAssetsDataBase || ChronicleDatabaseVersion < CHRONICLE_DATABASE_VERSION)
			{
				_systemDbConnection.CopyDatabaseFromAssets();

				// Saved only after the copy returns, so a copy that throws leaves the old number
				// and the copy is tried again on the next start.
				SaveDatabaseVersionVersion(KEY_CHRONICLE_DATABASE_VERSION, CHRONICLE_DATABASE_VERSION);
			}

			try
			{
				_userdDbConnection.OpenOrCreateDatabase();

				SQLiteDatabase userDb = _userdDbConnection.WritableDatabase;
				// IF NOT EXISTS makes each statement do nothing on later starts, so an existing
				// table keeps its rows and also keeps its old columns if a definition here
				// changes. Id comes first here, followed by the ten person fields, and that is the
				// order the positional insert in InsertPersonInfoIntoUserdatabase fills.
				userDb.ExecSQL("CREATE TABLE IF NOT EXISTS PersonBirthday (Id INTEGER PRIMARY KEY AUTOINCREMENT, " +
																		"FirstName TEXT NOT NULL, " +
																		"LastName TEXT NOT NULL, " +
																		"Birthday TEXT NOT NULL, " +
																		"IsBirthTimeUnknown INTEGER NOT NULL, " +
																		"TimeZone REAL NOT NULL, " +
																		"Latitude REAL NOT NULL, " +
																		"Longitude REAL NOT NULL, " +
																		"Locality TEXT, " +
																		"Gender INTEGER NOT NULL, " +
																		"Photo TEXT);");

				// One row per person, linked to PersonBirthday.Id by PersonId with no declared
				// foreign key. Deleting a person therefore does not remove these rows by itself,
				// so DeletePerson removes them explicitly.
				userDb.ExecSQL("CREATE TABLE IF NOT EXISTS PersonChineseZodiac (Id INTEGER PRIMARY KEY AUTOINCREMENT, " +
																		"PersonId INTEGER NOT NULL, " +
																		" CelestialStemOfHour INTEGER NOT NULL, " +
																		"CelestialStemOfDay INTEGER NOT NULL, " +
																		"CelestialStemOfMonth INTEGER NOT NULL, " +
																		"CelestialStemOfYear INTEGER NOT NULL, " +
																		"EarthlyBranchOfHour INTEGER NOT NULL, " +
																		"EarthlyBranchOfDay INTEGER NOT NULL, " +
																		"EarthlyBranchOfMonth INTEGER NOT NULL, " +
																		"EarthlyBranchOfYear INTEGER NOT NULL);");

				// Holds a person's western sign id and the offset within that sign.
				// GetPersonCharacteristics reads it back through an inner join on PersonId.
				userDb.ExecSQL("CREATE TABLE IF NOT EXISTS PersonWesternZodiacSign (Id INTEGER PRIMARY KEY AUTOINCREMENT, " +
																		"PersonId INTEGER NOT NULL, " +
																		"ZodiacSignId INTEGER NOT NULL, " +
																		"ZodiacSignOffset REAL NOT NULL);");

				// One notes row per person is kept by the insert-or-replace lookup in
				// InsertOrReplacePersonNotesIntoUserDatabase, not by a unique constraint on
				// PersonId.
				userDb.ExecSQL("CREATE TABLE IF NOT EXISTS PersonNotes (Id INTEGER PRIMARY KEY AUTOINCREMENT, " +
																		"PersonId INTEGER NOT NULL, " +
																		"Notes TEXT);");

				// Custom descriptions per lunar day, kept to one row per LunarDayId by the
				// matching insert-or-replace method.
				userDb.ExecSQL("CREATE TABLE IF NOT EXISTS LunarDaysDescription (Id INTEGER PRIMARY KEY AUTOINCREMENT, " +
																		"LunarDayId INTEGER NOT NULL, " +
																		"Description TEXT);");

				// Custom descriptions per zodiac sign, kept to one row per ZodiacSignId the same
				// way.
				userDb.ExecSQL("CREATE TABLE IF NOT EXISTS LunarZodiacSignsDescription (Id INTEGER PRIMARY KEY AUTOINCREMENT, " +
																		"ZodiacSignId INTEGER NOT NULL, " +
																		"Description TEXT);");

				// INTEGER (1) columns hold display flags as 0 or 1. The reader treats only 1 as
				// true.
				userDb.ExecSQL("CREATE TABLE IF NOT EXISTS LunarDaysDescriptionSettings (Id INTEGER PRIMARY KEY AUTOINCREMENT, " +
																		"LunarDayId INTEGER NOT NULL, " +
																		"IsShowDescription INTEGER (1) NOT NULL, " +
																		"IsShowCustomDescription INTEGER (1) NOT NULL, " +
																		"IsShowZodiacSignDescription INTEGER (1) NOT NULL);");

				// Four display flags per person, stored as 0 or 1 like the lunar day settings and
				// kept to one row per PersonId by the insert-or-replace method.
				userDb.ExecSQL("CREATE TABLE IF NOT EXISTS PersonDescriptionSettings (Id INTEGER PRIMARY KEY AUTOINCREMENT, " +
																		"PersonId INTEGER NOT NULL, " +
																		"IsShowWesternAstrologyDescription INTEGER (1) NOT NULL, " +
																		"IsShowChineseAstrologyDescription INTEGER (1) NOT NULL, " +
																		"IsShowEasternAstrologyDescription INTEGER (1) NOT NULL, " +
																		"IsShowCustomNotes INTEGER (1) NOT NULL);");
			}
			catch (Exception)
			{
			}
			finally
			{
				// Closes the user database after the table checks, whether or not one of them
				// threw.
				_userdDbConnection.CloseDataBase();
			}
		}

		/// <summary>
		/// Adds a PersonBirthday row and returns the Id SQLite assigns, which callers need as the
		/// PersonId of the related rows. Because Id gets NULL, the AUTOINCREMENT key takes the next
		/// value: for example 8 when the largest Id ever used is 7.
		/// </summary>
		public int InsertPersonInfoIntoUserdatabase(PersonInfo person)
		{
			_userdDbConnection.OpenDatabase();

			SQLiteDatabase db = _userdDbConnection.WritableDatabase;

			int id = 0;
			// Eleven placeholders, one per column in table order. A positional insert like this
			// stops matching if a column is added to the table.
			string insertCommand = "INSERT INTO PersonBirthday VALUES(?,?,?,?,?,?,?,?,?,?,?);";

			SQLiteStatement insertStatement = db.CompileStatement(insertCommand);

			// If any bind or the insert throws, SetTransactionSuccessful is skipped and
			// EndTransaction rolls the insert back; the exception then goes on to the caller.
			db.BeginTransaction();
			try
			{
				// Parameter 1 stays unbound after this, so the Id column receives NULL.
				insertStatement.ClearBindings();
				insertStatement.BindString(2, person.FirstName);
				insertStatement.BindString(3, person.LastName);
				// Stored as text in this exact invariant format, with a 24-hour clock, so
				// GetPersonCharacteristics can parse it back with ParseExact. For example, 5 March
				// 1990 at 14:07 becomes 05.03.1990 14:07:00.
				insertStatement.BindString(4, person.Birthday.ToString("dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture));
				insertStatement.BindLong(5, person.IsBirthTimeUnknown ? 1 : 0);
				insertStatement.BindDouble(6, person.TimeZone);
				insertStatement.BindDouble(7, person.Latitude);
				insertStatement.BindDouble(8, person.Longitude);
				insertStatement.BindString(9, person.Locality);
				// Gender is 0 for male and 1 otherwise; GetPersonCharacteristics reverses this by
				// treating 0 as male.
				insertStatement.BindLong(10, person.IsMale ? 0 : 1);
				insertStatement.BindString(11, person.Photo);
				// ExecuteInsert returns the new row's id as a long, which is narrowed to int here.
				id = (int)insertStatement.ExecuteInsert();
				db.SetTransactionSuccessful();
			}
			finally
			{
				db.EndTransaction();
			}

			return id;
		}

		/// <summary>
		/// Adds the eight pillar values for a person in its own transaction, leaving Id unbound so
		/// SQLite assigns it. A second call for the same person adds another row.
		/// </summary>
		public void InsertFourPillarsOfDestinyIntoUserDatabase(int personId, FourPillars fourPillars)
		{
			_userdDbConnection.OpenDatabase();

			SQLiteDatabase db = _userdDbConnection.WritableDatabase;
			string insertCommand = "INSERT INTO PersonChineseZodiac VALUES(?,?,?,?,?,?,?,?,?,?);";

			SQLiteStatement insertStatement = db.CompileStatement(insertCommand);

			db.BeginTransaction();
			try
			{
				insertStatement.ClearBindings();
				// Binding follows the table's column order: the hour, day, month and year stems,
				// then the branches in the same order.
				insertStatement.BindLong(2, personId);
				insertStatement.BindLong(3, fourPillars.Hours.Stem);
				insertStatement.BindLong(4, fourPillars.Day.Stem);
				insertStatement.BindLong(5, fourPillars.Month.Stem);
				insertStatement.BindLong(6, fourPillars.Year.Stem);
				insertStatement.BindLong(7, fourPillars.Hours.Branch);
				insertStatement.BindLong(8, fourPillars.Day.Branch);
				insertStatement.BindLong(9, fourPillars.Month.Branch);
				insertStatement.BindLong(10, fourPillars.Year.Branch);
				insertStatement.Execute();
				db.SetTransactionSuccessful();
			}
			finally
			{
				db.EndTransaction();
			}
		}

		/// <summary>
		/// Adds the western sign row for a person. Nothing here looks for an existing row, so a
		/// second call for the same person adds another one.
		/// </summary>
		public void InsertWesternZodiacSignIntoUserDatabase(int personId, int zodiacSignId, double zodiacSignOffset)
		{
			_userdDbConnection.OpenDatabase();

			SQLiteDatabase db = _userdDbConnection.WritableDatabase;
			string insertCommand = "INSERT INTO PersonWesternZodiacSign VALUES(?,?,?,?);";

			SQLiteStatement insertStatement = db.CompileStatement(insertCommand);

			db.BeginTransaction();
			try
			{
				insertStatement.ClearBindings();
				insertStatement.BindLong(2, personId);
				insertStatement.BindLong(3, zodiacSignId);
				insertStatement.BindDouble(4, zodiacSignOffset);
				insertStatement.Execute();
				db.SetTransactionSuccessful();
			}
			finally
			{
				db.EndTransaction();
			}
		}

		/// <summary>
		/// Keeps at most one notes row per person. The subquery returns the existing row's Id or
		/// NULL, so the statement either replaces that row or inserts a new one with a fresh Id.
		/// </summary>
		public void InsertOrReplacePersonNotesIntoUserDatabase(int personId, string notes)
		{
			//Insert or Replace was constructed from 
			//three operations:
			//1. You compute the ID first. (This will be maxId + 1 if there are any rows, or 0 otherwise).
			//2. Then you perform the INSERT OR REPLACE INTO myTable VALUES(id, value, ...), with your computed id.
			//3. Then you need to somehow remember that ID.

			/* Example (http://android-developers.blogspot.com.uy/2010/09/one-weird-trick-to-avoid-messing-with.html)
				INSERT OR REPLACE INTO MyTable(_ID, Value) VALUES(
				(SELECT _ID FROM MyTable WHERE Value=?),
				?)
			 */

			_userdDbConnection.OpenDatabase();

			SQLiteDatabase db = _userdDbConnection.WritableDatabase;
			// Placeholder 1 feeds the subquery and placeholder 2 the PersonId column, so the same
			// person id is bound twice. For example, with row Id 5 holding person 12, binding 12
			// replaces row 5's notes; with no such row the Id is NULL and a new row is added.
			string insertCommand = "INSERT OR REPLACE INTO PersonNotes (Id, PersonId, Notes) VALUES((SELECT Id from PersonNotes WHERE PersonId = ?),?,?);";

			SQLiteStatement insertStatment = db.CompileStatement(insertCommand);

			db.BeginTransaction();
			try
			{
				insertStatment.ClearBindings();
				insertStatment.BindLong(1, personId);
				insertStatment.BindLong(2, personId);
				insertStatment.BindString(3, notes);
				insertStatment.Execute();
				db.SetTransactionSuccessful();
			}
			finally
			{
				db.EndTransaction();
			}
		}

		/// <summary>
		/// Same one-row-per-key pattern as the person notes, keyed by lunar day id.
		/// GetLunarDayDescriptionFromUserDatabase reads the row back and returns an empty string
		/// when none exists.
		/// </summary>
		public void InsertOrReplaceLunarDayDescriptionIntoUserDatabase(int lunarDayId, string description)
		{
			_userdDbConnection.OpenDatabase();

			SQLiteDatabase db = _userdDbConnection.WritableDatabase;
			string insertCommand = "INSERT OR REPLACE INTO LunarDaysDescription (Id, LunarDayId, Description) VALUES((SELECT Id from LunarDaysDescription WHERE LunarDayId = ?),?,?);";

			SQLiteStatement insertStatment = db.CompileStatement(insertCommand);

			db.BeginTransaction();
			try
			{
				insertStatment.ClearBindings();
				insertStatment.BindLong(1, lunarDayId);
				insertStatment.BindLong(2, lunarDayId);
				insertStatment.BindString(3, description);
				insertStatment.Execute();
				db.SetTransactionSuccessful();
			}
			finally
			{
				db.EndTransaction();
			}
		}

		/// <summary>
		/// Same pattern keyed by zodiac sign id, for the custom lunar zodiac sign text.
		/// </summary>
		public void InsertOrReplaceLunarZodiacSignDescriptionIntoUserDatabase(int zodiacSignId, string description)
		{
			_userdDbConnection.OpenDatabase();

			SQLiteDatabase db = _userdDbConnection.WritableDatabase;
			string insertCommand = "INSERT OR REPLACE INTO LunarZodiacSignsDescription (Id, ZodiacSignId, Description) VALUES((SELECT Id from LunarZodiacSignsDescription WHERE ZodiacSignId = ?),?,?);";

			SQLiteStatement insertStatment = db.CompileStatement(insertCommand);

			db.BeginTransaction();
			try
			{
				insertStatment.ClearBindings();
				insertStatment.BindLong(1, zodiacSignId);
				insertStatment.BindLong(2, zodiacSignId);
				insertStatment.BindString(3, description);
				insertStatment.Execute();
				db.SetTransactionSuccessful();
			}
			finally
			{
				db.EndTransaction();
			}
		}

		/// <summary>
		/// Stores the three display flags for a lunar day as 0 or 1, replacing any earlier row for
		/// that day. The defaults of true match what GetLunarDayDescriptionSettingFromUserDatabase
		/// returns when no row exists.
		/// </summary>
		public void InsertOrReplaceLunarDayDescriptionSettingsIntoUserDatabase(int lunarDayId, bool isShowDescription = true, bool isShowCustomDescription = true, bool isShowZodiacSignDescription = true)
		{
			_userdDbConnection.OpenDatabase();

			SQLiteDatabase db = _userdDbConnection.WritableDatabase;
			string insertCommand = "INSERT OR REPLACE INTO LunarDaysDescriptionSettings (Id, LunarDayId, IsShowDescription, IsShowCustomDescription, IsShowZodiacSignDescription) VALUES((SELECT Id from LunarDaysDescriptionSettings WHERE LunarDayId = ?),?,?,?,?);";

			SQLiteStatement insertStatment = db.CompileStatement(insertCommand);

			db.BeginTransaction();
			try
			{
				insertStatment.ClearBindings();
				insertStatment.BindLong(1, lunarDayId);
				insertStatment.BindLong(2, lunarDayId);
				insertStatment.BindLong(3, isShowDescription ? 1 : 0);
				insertStatment.BindLong(4, isShowCustomDescription ? 1 : 0);
				insertStatment.BindLong(5, isShowZodiacSignDescription ? 1 : 0);
				insertStatment.Execute();
				db.SetTransactionSuccessful();
			}
			finally
			{
				db.EndTransaction();
			}
		}

		/// <summary>
		/// Stores the four display flags for a person as 0 or 1, replacing any earlier row for that
		/// person. The all-true defaults match what the matching reader returns when no row exists.
		/// </summary>
		public void InsertOrReplacePersonDescriptionSettingsIntoUserDatabase(int personId, bool isShowWesternAstrologyDescription = true, bool isShowChineseAstrologyDescription = true, bool isShowEasternAstrologyDescription = true, bool isShowCustomNotes = true)
		{
			_userdDbConnection.OpenDatabase();

			SQLiteDatabase db = _userdDbConnection.WritableDatabase;
			string insertCommand = "INSERT OR REPLACE INTO PersonDescriptionSettings (Id, PersonId, IsShowWesternAstrologyDescription, IsShowChineseAstrologyDescription, IsShowEasternAstrologyDescription, IsShowCustomNotes) VALUES((SELECT Id from PersonDescriptionSettings WHERE PersonId = ?),?,?,?,?,?);";

			SQLiteStatement insertStatment = db.CompileStatement(insertCommand);

			db.BeginTransaction();
			try
			{
				insertStatment.ClearBindings();
				insertStatment.BindLong(1, personId);
				insertStatment.BindLong(2, personId);
				insertStatment.BindLong(3, isShowWesternAstrologyDescription ? 1 : 0);
				insertStatment.BindLong(4, isShowChineseAstrologyDescription ? 1 : 0);
				insertStatment.BindLong(5, isShowEasternAstrologyDescription ? 1 : 0);
				insertStatment.BindLong(6, isShowCustomNotes ? 1 : 0);
				insertStatment.Execute();
				db.SetTransactionSuccessful();
			}
			finally
			{
				db.EndTransaction();
			}
		}

		/// <summary>
		/// Rewrites every person column of the row whose Id equals person.Id. If no row has that
		/// Id, the statement changes nothing and raises no error.
		/// </summary>
		public void UpdatePersonInfoIntoUserDatabase(PersonInfo person)
		{
			_userdDbConnection.OpenDatabase();

			SQLiteDatabase db = _userdDbConnection.WritableDatabase;
			// Placeholders are numbered in SET order with Id last, at 11, whereas the insert puts
			// Id first.
			string updateCommand = "UPDATE PersonBirthday SET FirstName=?, LastName=?, Birthday=?, IsBirthTimeUnknown=?, TimeZone=?, Latitude=?, Longitude=?, Locality=?, Gender=?, Photo=? Where Id=?;";

			SQLiteStatement updateStatement = db.CompileStatement(updateCommand);

			db.BeginTransaction();
			try
			{
				updateStatement.ClearBindings();
				updateStatement.BindString(1, person.FirstName);
				updateStatement.BindString(2, person.LastName);
				updateStatement.BindString(3, person.Birthday.ToString("dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture));
				updateStatement.BindLong(4, person.IsBirthTimeUnknown ? 1 : 0);
				updateStatement.BindDouble(5, person.TimeZone);
				updateStatement.BindDouble(6, person.Latitude);
				updateStatement.BindDouble(7, person.Longitude);
				updateStatement.BindString(8, person.Locality);
				updateStatement.BindLong(9, person.IsMale ? 0 : 1);
				updateStatement.BindString(10, person.Photo);
				updateStatement.BindLong(11, person.Id);
				updateStatement.Execute();
				db.SetTransactionSuccessful();
			}
			finally
			{
				db.EndTransaction();
				_userdDbConnection.Close();
			}
		}

		/// <summary>
		/// Updates every PersonChineseZodiac row with this PersonId, so duplicate rows for one
		/// person all receive the same values. If there is no row, nothing is written.
		/// </summary>
		public void UpdateFourPillarsOfDestinyIntoUserDatabase(int personId, FourPillars fourPillars)
		{
			_userdDbConnection.OpenDatabase();

			SQLiteDatabase db = _userdDbConnection.WritableDatabase;
			string updateCommand = "UPDATE PersonChineseZodiac SET CelestialStemOfHour=?, CelestialStemOfDay=?, CelestialStemOfMonth=?, CelestialStemOfYear=?, EarthlyBranchOfHour=?, EarthlyBranchOfDay=?, EarthlyBranchOfMonth=?, EarthlyBranchOfYear=? Where PersonId=?;";

			SQLiteStatement updateStatement = db.CompileStatement(updateCommand);

			db.BeginTransaction();
			try
			{
				updateStatement.ClearBindings();
				updateStatement.BindLong(1, fourPillars.Hours.Stem);
				updateStatement.BindLong(2, fourPillars.Day.Stem);
				updateStatement.BindLong(3, fourPillars.Month.Stem);
				updateStatement.BindLong(4, fourPillars.Year.Stem);
				updateStatement.BindLong(5, fourPillars.Hours.Branch);
				updateStatement.BindLong(6, fourPillars.Day.Branch);
				updateStatement.BindLong(7, fourPillars.Month.Branch);
				updateStatement.BindLong(8, fourPillars.Year.Branch);
				updateStatement.BindLong(9, personId);
				updateStatement.Execute();
				db.SetTransactionSuccessful();
			}
			finally
			{
				db.EndTransaction();
				_userdDbConnection.Close();
			}
		}

		/// <summary>
		/// Updates the sign and offset of every PersonWesternZodiacSign row for the person. If
		/// there is none, nothing changes.
		/// </summary>
		public void UpdateWesternZodiacSignIntoUserDatabase(int personId, int zodiacSignId, double zodiacSignOffset)
		{
			_userdDbConnection.OpenDatabase();

			SQLiteDatabase db = _userdDbConnection.WritableDatabase;
			string updateCommand = "UPDATE PersonWesternZodiacSign SET ZodiacSignId=?, ZodiacSignOffset=? Where PersonId=?;";

			SQLiteStatement updateStatement = db.CompileStatement(updateCommand);

			db.BeginTransaction();
			try
			{
				updateStatement.ClearBindings();
				updateStatement.BindLong(1, zodiacSignId);
				updateStatement.BindDouble(2, zodiacSignOffset);
				updateStatement.BindLong(3, personId);
				updateStatement.Execute();
				db.SetTransactionSuccessful();
			}
			finally
			{
				db.EndTransaction();
				_userdDbConnection.Close();
			}
		}

		/// <summary>
		/// Builds the list of people by joining each birthday row with its Chinese zodiac row and
		/// its western sign row. It returns null when Init has not run and an empty list when no
		/// rows match, and it wraps any failure in an Exception while still closing the database.
		/// </summary>
		public List<PersonCharacteristics> GetPersonCharacteristics()
		{
			if (_userdDbConnection is null)
			{
				return null;
			}

			_userdDbConnection.OpenDatabase();

			try
			{
				// The inner joins drop any person missing either related row, and a person with
				// two rows in a related table appears twice. ORDER by pb.Id gives ascending Id
				// order.
				string cmdText = "Select pb.Id, " +
									 "pb.FirstName, " +
									 "pb.LastName, " +
									 "pb.Birthday, " +
									 "pb.IsBirthTimeUnknown, " +
									 "pb.TimeZone, " +
									 "pb.Latitude, " +
									 "pb.Longitude, " +
									 "pb.Locality, " +
									 "pb.Gender, " +
									 "pb.Photo, " +
									 "p_cz.CelestialStemOfYear, " +
									 "p_cz.EarthlyBranchOfYear, " +
									 "p_cz.CelestialStemOfMonth, " +
									 "p_cz.EarthlyBranchOfMonth, " +
									 "p_cz.CelestialStemOfDay, " +
									 "p_cz.EarthlyBranchOfDay, " +
									 "p_cz.CelestialStemOfHour, " +
									 "p_cz.EarthlyBranchOfHour, " +
									 "p_wzs.ZodiacSignId, " +
									 "p_wzs.ZodiacSignOffset " +
										 "from PersonBirthday as pb inner join PersonChineseZodiac as p_cz on pb.Id = p_cz.PersonId inner join PersonWesternZodiacSign as p_wzs on pb.Id = p_wzs.PersonId " +
											 "ORDER by pb.Id";

				ICursor mCursor = _userdDbConnection?.ReadableDatabase?.RawQuery(cmdText, null);
				var persons = new List<PersonCharacteristics>();
				while (mCursor != null && mCursor.MoveToNext())
				{
					// Column indexes follow the SELECT list. Indexes 4 and 9 turn the stored 0/1
					// flags back into booleans, with Gender 0 meaning male. Index 3 must be in the
					// format written by the insert and update methods, or ParseExact throws and
					// the caller gets the wrapped exception.
					var person = new PersonInfo(mCursor.GetInt(0),
												mCursor?.GetString(1),
												mCursor?.GetString(2),
												DateTime.ParseExact(mCursor?.GetString(3), "dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture),
												mCursor.GetInt(4) == 1,
												mCursor.GetDouble(5),
												mCursor.GetDouble(6),
												mCursor.GetDouble(7),
												mCursor?.GetString(8),
												mCursor.GetInt(9) == 0,
												mCursor?.GetString(10),
												null);
					// Indexes 11 to 18 come in year, month, day and hour order, each as a stem and
					// branch pair.
					var fp = new FourPillars(new CSName(mCursor.GetInt(11),
														mCursor.GetInt(12)),
											 new CSName(mCursor.GetInt(13),
														mCursor.GetInt(14)),
											 new CSName(mCursor.GetInt(15),
														mCursor.GetInt(16)),
											 new CSName(mCursor.GetInt(17),
														mCursor.GetInt(18)));

					// The stored sign id is cast straight to the ZodiacSignFlag enum, so the
					// numbers written by InsertWesternZodiacSignIntoUserDatabase must be that
					// enum's values.
					var zodSign = new PersonZodiacSign((ZodiacSignFlag)mCursor.GetInt(19), mCursor.GetDouble(20));

					persons.Add(new PersonCharacteristics(person, fp, zodSign));
				}

				mCursor?.Close();

				return persons;
			}
			catch (Exception e)
			{
				throw new Exception("Error reading db at GetPersonCharacteristics", e);
			}
			finally
			{
				// Whether some error has happened or not
				// need to close database in any case;
				_userdDbConnection.CloseDataBase();
			}
		}

		/// <summary>
		/// Reads the four pillars of one person; LIMIT 1 takes the first matching row if several
		/// exist. Returns null when Init has not run.
		/// </summary>
		public FourPillars GetFourPillarsOfDestinyByPersonId(int personId)
		{
			if (_userdDbConnection is null)
			{
				return null;
			}

			_userdDbConnection.OpenDatabase();

			try
			{
				string cmdText = "SELECT CelestialStemOfYear, " +
									"EarthlyBranchOfYear, " +
									"CelestialStemOfMonth, " +
									"EarthlyBranchOfMonth, " +
									"CelestialStemOfDay, " +
									"EarthlyBranchOfDay, " +
									"CelestialStemOfHour, " +
									"EarthlyBranchOfHour " +
									"from PersonChineseZodiac WHERE " +
									$"PersonId={personId} LIMIT 1";

				ICursor mCursor = _userdDbConnection.WritableDatabase?.RawQuery(cmdText, null);
				if (mCursor != null)
				{
					mCursor.MoveToFirst();
				}

				// Uses the same year, month, day and hour order as GetPersonCharacteristics. With
				// no row for the person, the cursor has no current row, reading column 0 throws,
				// and the caller receives the wrapped exception.
				var fp = new FourPillars(new CSName(mCursor.GetInt(0),
													mCursor.GetInt(1)),
										 new CSName(mCursor.GetInt(2),
													mCursor.GetInt(3)),
										 new CSName(mCursor.GetInt(4),
													mCursor.GetInt(5)),
										 new CSName(mCursor.GetInt(6),
													mCursor.GetInt(7)));

				mCursor?.Close();

				return fp;
			}
			catch (Exception e)
			{
				throw new Exception("Error reading db at GetFourPillarsOfDestinyByPersonId", e);
			}
			finally
			{
				// Whether some error has happened or not
				// need to close database in any case;
				_userdDbConnection.CloseDataBase();
			}
		}

		/// <summary>
		/// Returns the person's notes, an empty string when the person has none, or null when Init
		/// has not run.
		/// </summary>
		public string GetPersonNotesByPersonId(int personId)
		{
			if (_userdDbConnection is null)
			{
				return null;
			}

			_userdDbConnection.OpenDatabase();

			try
			{
				string cmdText = "SELECT Notes " +
									"FROM PersonNotes WHERE " +
									$"PersonId={personId} LIMIT 1";

				ICursor mCursor = _userdDbConnection.WritableDatabase?.RawQuery(cmdText, null);
				if (mCursor != null)
				{
					mCursor.MoveToFirst();
				}

				// Count is 0 when no notes row exists. The early return closes the cursor itself,
				// and the finally block still closes the database.
				if (mCursor.Count <= 0)
				{
					mCursor.Close();
					return string.Empty;
				}

				string notes = mCursor.GetString(0);
				mCursor?.Close();

				return notes;
			}
			catch (Exception e)
			{
				throw new Exception("Error reading db at GetPersonNotesByPersonId", e);
			}
			finally
			{
				// Whether some error has happened or not
				// need to close database in any case;
				_userdDbConnection.CloseDataBase();
			}
		}

		/// <summary>
		/// Returns the user's own description for a lunar day, an empty string when none was saved,
		/// or null before Init.
		/// </summary>
		public string GetLunarDayDescriptionFromUserDatabase(int lunarDayId)
		{
			if (_userdDbConnection is null)
			{
				return null;
			}

			_userdDbConnection.OpenDatabase();

			try
			{
				string cmdText = "SELECT Description " +
									"FROM LunarDaysDescription WHERE " +
									$"LunarDayId={lunarDayId} LIMIT 1";

				ICursor mCursor = _userdDbConnection.WritableDatabase?.RawQuery(cmdText, null);
				if (mCursor != null)
				{
					mCursor.MoveToFirst();
				}

				if (mCursor.Count <= 0)
				{
					mCursor.Close();
					return string.Empty;
				}

				string description = mCursor.GetString(0);
				mCursor?.Close();

				return description;
			}
			catch (Exception e)
			{
				throw new Exception("Error reading db at GetLunarDayDescriptionFromUserDatabase", e);
			}
			finally
			{
				// Whether some error has happened or not
				// need to close database in any case;
				_userdDbConnection.CloseDataBase();
			}
		}

		/// <summary>
		/// Returns the user's own description for a zodiac sign, with the same empty-string and
		/// null cases as the lunar day lookup.
		/// </summary>
		public string GetLunarZodiacSignDescriptionFromUserDatabase(int zodiacSignId)
		{
			if (_userdDbConnection is null)
			{
				return null;
			}

			_userdDbConnection.OpenDatabase();

			try
			{
				string cmdText = "SELECT Description " +
									"FROM LunarZodiacSignsDescription WHERE " +
									$"ZodiacSignId={zodiacSignId} LIMIT 1";

				ICursor mCursor = _userdDbConnection.WritableDatabase?.RawQuery(cmdText, null);
				if (mCursor != null)
				{
					mCursor.MoveToFirst();
				}

				if (mCursor.Count <= 0)
				{
					mCursor.Close();
					return string.Empty;
				}

				string description = mCursor.GetString(0);
				mCursor?.Close();

				return description;
			}
			catch (Exception e)
			{
				throw new Exception("Error reading db at GetLunarZodiacSignDescriptionFromUserDatabase", e);
			}
			finally
			{
				// Whether some error has happened or not
				// need to close database in any case;
				_userdDbConnection.CloseDataBase();
			}
		}

		/// <summary>
		/// Returns the saved display flags for a lunar day, or all three set to true when no row
		/// exists, which matches the defaults of the insert-or-replace method.
		/// </summary>
		public LunarDayDescriptionSettings GetLunarDayDescriptionSettingFromUserDatabase(int lunarDayId)
		{
			if (_userdDbConnection is null)
			{
				return null;
			}

			_userdDbConnection.OpenDatabase();

			try
			{
				string cmdText = "SELECT IsShowDescription, " +
									"IsShowCustomDescription, " +
									"IsShowZodiacSignDescription " +
									"FROM LunarDaysDescriptionSettings WHERE " +
									$"LunarDayId={lunarDayId} LIMIT 1";

				ICursor mCursor = _userdDbConnection.WritableDatabase?.RawQuery(cmdText, null);
				if (mCursor != null)
				{
					mCursor.MoveToFirst();
				}

				if (mCursor.Count <= 0)
				{
					mCursor.Close();
					return new LunarDayDescriptionSettings(true, true, true);
				}

				// Only a stored 1 counts as true; any other value reads as false.
				bool isShowLunarDayDescription = mCursor.GetInt(0) == 1;
				bool isShowLunarDayCustomDescription = mCursor.GetInt(1) == 1;
				bool isShowLunarDayZodiacSigndescription = mCursor.GetInt(2) == 1;

				mCursor?.Close();

				return new LunarDayDescriptionSettings(isShowLunarDayDescription, isShowLunarDayCustomDescription, isShowLunarDayZodiacSigndescription);
			}
			catch (Exception e)
			{
				throw new Exception("Error reading db at GetLunarDayDescriptionSettingFromUserDatabase", e);
			}
			finally
			{
				// Whether some error has happened or not
				// need to close database in any case;
				_userdDbConnection.CloseDataBase();
			}
		}

		/// <summary>
		/// Returns the saved display flags for a person, or all four set to true when no row
		/// exists. Returns null before Init.
		/// </summary>
		public PersonDescriptionSettings GetPersonDescriptionSettingFromUserDatabase(int personId)
		{
			if (_userdDbConnection is null)
			{
				return null;
			}

			_userdDbConnection.OpenDatabase();

			try
			{
				string cmdText = "SELECT IsShowWesternAstrologyDescription, " +
									"IsShowChineseAstrologyDescription, " +
									"IsShowEasternAstrologyDescription, " +
									"IsShowCustomNotes " +
									"FROM PersonDescriptionSettings WHERE " +
									$"PersonId={personId} LIMIT 1";

				ICursor mCursor = _userdDbConnection.WritableDatabase?.RawQuery(cmdText, null);
				if (mCursor != null)
				{
					mCursor.MoveToFirst();
				}

				if (mCursor.Count <= 0)
				{
					mCursor.Close();
					return new PersonDescriptionSettings(true, true, true, true);
				}

				bool isShowWesternAstrologyDescription = mCursor.GetInt(0) == 1;
				bool isShowChineseAstrologyDescription = mCursor.GetInt(1) == 1;
				bool isShowEasternAstrologyDescription = mCursor.GetInt(2) == 1;
				bool isShowCustomNotes = mCursor.GetInt(3) == 1;

				mCursor?.Close();

				return new PersonDescriptionSettings(isShowWesternAstrologyDescription, isShowChineseAstrologyDescription, isShowEasternAstrologyDescription, isShowCustomNotes);
			}
			catch (Exception e)
			{
				throw new Exception("Error reading db at GetPersonDescriptionSettingFromUserDatabase", e);
			}
			finally
			{
				// Whether some error has happened or not
				// need to close database in any case;
				_userdDbConnection.CloseDataBase();
			}
		}

		/// <summary>
		/// Deletes the birthday row only when both Id and FirstName match, then the person's
		/// Chinese zodiac and western sign rows by PersonId alone. Returns true only if a birthday
		/// row was removed, and false on zero matches or any exception.
		/// </summary>
		public bool DeletePerson(PersonInfo person)
		{
			try
			{
				_userdDbConnection.OpenDatabase();

				SQLiteDatabase db = _userdDbConnection.WritableDatabase;
				int success = db.Delete("PersonBirthday", "Id=? and FirstName=?", new[] { person.Id.ToString(CultureInfo.InvariantCulture), person.FirstName });
				// These two deletes run even when the first removed nothing. They share no
				// transaction, so each delete takes effect on its own.
				db.Delete("PersonChineseZodiac", string.Format("PersonId='{0}'", person.Id), null);
				db.Delete("PersonWesternZodiacSign", string.Format("PersonId='{0}'", person.Id), null);

				return success > 0;
			}
			catch (Exception)
			{ }
			finally
			{
				_userdDbConnection.CloseDataBase();
			}
			return false;
		}

		/// <summary>
		/// Reads all astrological signs in Id order from the reference database. Returns null
		/// before Init or after Dispose, and an empty list when the table has no rows.
		/// </summary>
		public List<ZodiacSign> GetZodiacSigns()
		{
			if (_systemDbConnection is null)
			{
				return null;
			}

			_systemDbConnection.OpenDatabase();

			try
			{
				string cmdText = "Select Id, Sign, SignHEXColor from astrological_signs order by Id";

				ICursor mCursor = _systemDbConnection.ReadableDatabase?.RawQuery(cmdText, null);
				var events = new List<ZodiacSign>();
				while (mCursor != null && mCursor.MoveToNext())
				{
					events.Add(new ZodiacSign(mCursor.GetInt(0), mCursor?.GetString(1), mCursor?.GetString(2)));
				}

				mCursor?.Close();

				return events;
			}
			catch (Exception e)
			{
				throw new Exception("Error reading db at GetZodiacSigns", e);
			}
			finally
			{
				// Whether some error has happened or not
				// need to close database in any case;
				_systemDbConnection.CloseDataBase();
			}
		}

		/// <summary>
		/// Constellations reuse the ZodiacSign model with a null color, since only Id and Name are
		/// selected.
		/// </summary>
		public List<ZodiacSign> GetZodiacConstellations()
		{
			if (_systemDbConnection is null)
			{
				return null;
			}

			_systemDbConnection.OpenDatabase();

			try
			{
				string cmdText = "Select Id, Name from zodiac_constellations order by Id";

				ICursor mCursor = _systemDbConnection.WritableDatabase?.RawQuery(cmdText, null);
				var events = new List<ZodiacSign>();
				while (mCursor != null && mCursor.MoveToNext())
				{
					events.Add(new ZodiacSign(mCursor.GetInt(0), mCursor?.GetString(1), null));
				}

				mCursor?.Close();

				return events;
			}
			catch (Exception e)
			{
				throw new Exception("Error reading db at GetZodiacConstellations", e);
			}
			finally
			{
				// Whether some error has happened or not
				// need to close database in any case;
				_systemDbConnection.CloseDataBase();
			}
		}

		/// <summary>
		/// Reads one reference description by lunar day id. The empty-string fallback covers only a
		/// null cursor; an id with no row makes GetString fail inside the try, and the caller gets
		/// the wrapped exception.
		/// </summary>
		public string GetLunarDayDescription(int lunarDayId)
		{
			if (_systemDbConnection is null)
			{
				return null;
			}

			_systemDbConnection.OpenDatabase();

			try
			{
				string cmdText = $"SELECT Description from lunar_days_descriptions WHERE Id={lunarDayId} LIMIT 1";

				ICursor db_cursor = _systemDbConnection.ReadableDatabase?.RawQuery(cmdText, null);
				if (db_cursor != null)
				{
					db_cursor.MoveToFirst();
				}

				string descroption = db_cursor?.GetString(0) ?? "";

				if (db_cursor != null)
				{
					db_cursor.Close();
				}

				return descroption;
			}
			catch (Exception e)
			{
				throw new Exception("Error reading db at GetLunarDayDescription", e);
			}
			finally
			{
				// Whether some error has happened or not
				// need to close database in any case;
				_systemDbConnection.CloseDataBase();
			}
		}

		/// <summary>
		/// Same lookup pattern for a Chinese zodiac animal's meaning by id, with the same behaviour
		/// for a missing row.
		/// </summary>
		public string GetChineseZodiacAnimalMeaning(int zodiacAnimalId)
		{
			if (_systemDbConnection is null)
			{
				return null;
			}

			_systemDbConnection.OpenDatabase();

			try
			{
				string cmdText = $"SELECT Description from chinese_zodiac_animals_meanings WHERE " +
					$" Id={zodiacAnimalId} LIMIT 1";

				ICursor mCursor = _systemDbConnection.ReadableDatabase?.RawQuery(cmdText, null);
				if (mCursor != null)
				{
					mCursor.MoveToFirst();
				}

				string description = mCursor?.GetString(0) ?? "";

				if (mCursor != null)
				{
					mCursor.Close();
				}

				return description;
			}
			catch (Exception e)
			{
				throw new Exception("Error reading db at GetChineseZodiacAnimalMeaning", e);
			}
			finally
			{
				// Whether some error has happened or not
				// need to close database in any case;
				_systemDbConnection.CloseDataBase();
			}
		}

		/// <summary>
		/// Loads the celestial stems in Id order; every column after Id is read as text, including
		/// the polarity and element.
		/// </summary>
		public List<CelestialStem> GetChineseCelestialStems()
		{
			if (_systemDbConnection is null)
			{
				return null;
			}

			_systemDbConnection.OpenDatabase();

			try
			{
				string cmdText = "Select Id, CelestialStem, ChineseMarker, Polarity, Element, ElementName, CelestialStemHEXColor from celestial_stems as cs order by Id";

				ICursor mCursor = _systemDbConnection.WritableDatabase?.RawQuery(cmdText, null);
				var celestialStems = new List<CelestialStem>();
				while (mCursor != null && mCursor.MoveToNext())
				{
					celestialStems.Add(new CelestialStem(
											mCursor.GetInt(0),
											mCursor?.GetString(1),
											mCursor?.GetString(2),
											mCursor?.GetString(3),
											mCursor?.GetString(4),
											mCursor?.GetString(5),
											mCursor?.GetString(6)));
				}

				mCursor?.Close();

				return celestialStems;
			}
			catch (Exception e)
			{
				throw new Exception("Error reading db at GetChineseCelestialStems", e);
			}
			finally
			{
				// Whether some error has happened or not
				// need to close database in any case;
				_systemDbConnection.CloseDataBase();
			}
		}

		/// <summary>
		/// There is no ORDER BY here, so the list follows whatever order SQLite returns rather than
		/// a guaranteed Id order.
		/// </summary>
		public List<TerrestrialBranch> GetTerrestrialBranches()
		{
			if (_systemDbConnection is null)
			{
				return null;
			}

			_systemDbConnection.OpenDatabase();

			try
			{
				string cmdText = "SELECT Id, TerrestrialBranch, ChiniseMarker, Animal, Polarity, Element From terrestrial_branches";

				ICursor mCursor = _systemDbConnection.WritableDatabase?.RawQuery(cmdText, null);
				var reminders = new List<TerrestrialBranch>();
				while (mCursor != null && mCursor.MoveToNext())
				{
					reminders.Add(new TerrestrialBranch(
											mCursor.GetInt(0),
											mCursor?.GetString(1),
											mCursor?.GetString(2),
											mCursor?.GetString(3),
											mCursor?.GetString(4),
											mCursor?.GetString(5)));
				}

				mCursor?.Close();

				return reminders;
			}
			catch (Exception e)
			{
				throw new Exception("Error reading db at GetTerrestrialBranches", e);
			}
			finally
			{
				// Whether some error has happened or not
				// need to close database in any case;
				_systemDbConnection.CloseDataBase();
			}
		}

		/// <summary>
		/// Returns one entry per solar term, joined with its astrological sign and its mountain
		/// row; terms whose sign or mountain id has no match are dropped by the inner joins.
		/// </summary>
		public List<SolarTerm> GetSolarTermsSpecifics()
		{
			if (_systemDbConnection is null)
			{
				return null;
			}

			_systemDbConnection.OpenDatabase();

			try
			{
				string cmdText = "Select st.Id as Id, st.SunLongitude as SunLongitude, st.SolarTerm as SolarTerm, st.ChineseName as ChineseName, st.ChineseMarker as ChineseMarker, st.Meaning as Meaning,st.Interpretation as Interpretation, a_s.Id as AstrologicalSignId, a_s.Sign as AstrologicalSign, a_s.SignHEXColor as SignHEXColor, lp_m.EightDirections as EightDirections, lp_m.CompassReading as CompassReading, lp_m.IsCardinalDirection as IsCardinalDirection, lp_m.MountainHEXColor as MountainHEXColor from solar_terms as st inner join astrological_signs as a_s on st.AstrologicalSignId = a_s.Id inner join luo_pan_mountains as lp_m on st.LuoPanMountainId = lp_m.Id ORDER by st.Id";

				ICursor mCursor = _systemDbConnection.ReadableDatabase?.RawQuery(cmdText, null);
				var reminders = new List<SolarTerm>();
				while (mCursor != null && mCursor.MoveToNext())
				{
					// Index 1 is read through GetInt, so the sun longitude arrives as a whole
					// number, while index 11 is read as a float. Index 12 becomes true only for a
					// stored 1.
					reminders.Add(new SolarTerm(
											mCursor.GetInt(0),
											mCursor.GetInt(1),
											mCursor?.GetString(2),
											mCursor?.GetString(3),
											mCursor?.GetString(4),
											mCursor?.GetString(5),
											mCursor?.GetString(6),
											(byte)mCursor?.GetInt(7),
											mCursor?.GetString(8),
											mCursor?.GetString(9),
											mCursor?.GetString(10),
											mCursor.GetFloat(11),
											mCursor.GetInt(12) == 1,
											mCursor?.GetString(13)));
				}

				mCursor?.Close();

				return reminders;
			}
			catch (Exception e)
			{
				throw new Exception("Error reading db at GetSolarTermsSpecifics", e);
			}
			finally
			{
				// Whether some error has happened or not
				// need to close database in any case;
				_systemDbConnection.CloseDataBase();
			}
		}

		/// <summary>
		/// Loads the lunisolar month names, including each leap-month form, in Id order.
		/// </summary>
		public List<LunarMonth> GetChineseLunisolarMonthsSpecifics()
		{
			if (_systemDbConnection is null)
			{
				return null;
			}

			_systemDbConnection.OpenDatabase();

			try
			{
				string cmdText = "SELECT Id, Name, LeapMonthName, EarlyBranchName, PhenologicalName from chinese_lunisolar_months order by Id";

				ICursor mCursor = _systemDbConnection.ReadableDatabase?.RawQuery(cmdText, null);
				var events = new List<LunarMonth>();
				while (mCursor != null && mCursor.MoveToNext())
				{
					events.Add(new LunarMonth(mCursor.GetInt(0),
											mCursor?.GetString(1),
											mCursor?.GetString(2),
											mCursor?.GetString(3),
											mCursor?.GetString(4)));
				}

				mCursor?.Close();

				return events;
			}
			catch (Exception e)
			{
				throw new Exception("Error reading db at GetChineseLunarMonthsSpecifics", e);
			}
			finally
			{
				// Whether some error has happened or not
				// need to close database in any case;
				_systemDbConnection.CloseDataBase();
			}
		}

		/// <summary>
		/// Returns the year names in Id order. The MonthName alias has no effect because the value
		/// is read by position.
		/// </summary>
		public List<string> GetChineseYearsNames()
		{
			if (_systemDbConnection is null)
			{
				return null;
			}

			_systemDbConnection.OpenDatabase();

			try
			{
				string cmdText = "select Name as MonthName from chinese_years_names order by Id";

				ICursor mCursor = _systemDbConnection.WritableDatabase?.RawQuery(cmdText, null);
				var monthes = new List<string>();
				while (mCursor != null && mCursor.MoveToNext())
				{
					monthes.Add(mCursor?.GetString(0));
				}

				mCursor?.Close();

				return monthes;
			}
			catch (Exception e)
			{
				throw new Exception("Error reading db at GetChineseYearsNames", e);
			}
			finally
			{
				// Whether some error has happened or not
				// need to close database in any case;
				_systemDbConnection.CloseDataBase();
			}
		}

		/// <summary>
		/// Returns the month names in Id order, one string per row, or an empty list when the table
		/// is empty.
		/// </summary>
		public List<string> GetChineseMonthesNames()
		{
			if (_systemDbConnection is null)
			{
				return null;
			}

			_systemDbConnection.OpenDatabase();

			try
			{
				string cmdText = "select Name as MonthName from chinese_months_names order by Id";

				ICursor mCursor = _systemDbConnection.ReadableDatabase?.RawQuery(cmdText, null);
				var monthes = new List<string>();
				while (mCursor != null && mCursor.MoveToNext())
				{
					monthes.Add(mCursor?.GetString(0));
				}

				mCursor?.Close();

				return monthes;
			}
			catch (Exception e)
			{
				throw new Exception("Error reading db at GetChineseMonthesNames", e);
			}
			finally
			{
				// Whether some error has happened or not
				// need to close database in any case;
				_systemDbConnection.CloseDataBase();
			}
		}

		#endregion
	}
}
