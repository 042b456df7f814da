// Stands in for Mono.Android's Android.Database and Android.Database.Sqlite, over Microsoft.Data.Sqlite.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Content;
using Microsoft.Data.Sqlite;

namespace Android.Database
{
	public class SQLException : Java.Lang.RuntimeException
	{
		public SQLException(string message) : base(message) { }
	}

	public class CursorIndexOutOfBoundsException : Java.Lang.RuntimeException
	{
		public CursorIndexOutOfBoundsException(string message) : base(message) { }
	}

	public interface ICursor : Android.Runtime.IJavaObject
	{
		int Count { get; }
		bool MoveToFirst();
		bool MoveToNext();
		int GetColumnIndex(string columnName);
		string[] GetColumnNames();
		string GetString(int columnIndex);
		int GetInt(int columnIndex);
		double GetDouble(int columnIndex);
		float GetFloat(int columnIndex);
		void Close();
	}

	/// <summary>A query's rows, read at once (as Android's window), walked by position.</summary>
	internal sealed class RowsCursor : Java.Lang.Object, ICursor
	{
		readonly string[] columns;
		readonly List<object[]> rows = new List<object[]>();
		int position = -1;

		internal RowsCursor(SqliteDataReader reader)
		{
			columns = Enumerable.Range(0, reader.FieldCount).Select(reader.GetName).ToArray();
			while (reader.Read())
			{
				var row = new object[columns.Length];
				reader.GetValues(row);
				rows.Add(row.Select(v => v is DBNull ? null : v).ToArray());
			}
		}

		public int Count => rows.Count;
		bool MoveToPosition(int p) { position = Math.Max(-1, Math.Min(p, rows.Count)); return position >= 0 && position < rows.Count; }
		public bool MoveToFirst() => MoveToPosition(0);
		public bool MoveToNext() => MoveToPosition(position + 1);
		public int GetColumnIndex(string name) => Array.FindIndex(columns, c => string.Equals(c, name, StringComparison.OrdinalIgnoreCase));
		public string[] GetColumnNames() => (string[])columns.Clone();

		object Cell(int column)
		{
			if (position < 0 || position >= rows.Count)
				throw new CursorIndexOutOfBoundsException($"Index {position} requested, with a size of {rows.Count}");
			if (column < 0 || column >= columns.Length) throw new Java.Lang.RuntimeException($"Couldn't read row {position}, col {column} from CursorWindow.");
			return rows[position][column];
		}

		/// <summary>
		/// A BLOB cell is decoded as UTF-8 text in this stub, whereas Android's CursorWindow throws
		/// SQLiteException when a BLOB column is read as a string.
		/// </summary>
		public string GetString(int c) { var v = Cell(c); return v == null ? null : v is byte[] b ? System.Text.Encoding.UTF8.GetString(b) : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture); }
		long GetLong(int c) { var v = Cell(c); return v == null ? 0 : v is string s ? (long.TryParse(s, out var l) ? l : (long)Convert.ToDouble(s, System.Globalization.CultureInfo.InvariantCulture)) : Convert.ToInt64(v); }
		public int GetInt(int c) => unchecked((int)GetLong(c));
		public double GetDouble(int c) { var v = Cell(c); return v == null ? 0 : v is string s ? (double.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var d) ? d : 0) : Convert.ToDouble(v); }
		public float GetFloat(int c) => (float)GetDouble(c);
		public void Close() => rows.Clear();
	}
}

namespace Android.Database.Sqlite
{
	using Android.Database;

	[Flags]
	public enum DatabaseOpenFlags { OpenReadwrite = 0, OpenReadonly = 1, CreateIfNecessary = 0x10000000 }

	public class SQLiteException : SQLException
	{
		public SQLiteException(string message) : base(message) { }
	}

	public sealed class SQLiteDatabase : Java.Lang.Object
	{
		public interface ICursorFactory : Android.Runtime.IJavaObject { }

		internal readonly SqliteConnection connection;
		readonly Stack<(SqliteTransaction tx, bool ok)> transactions = new Stack<(SqliteTransaction, bool)>();

		SQLiteDatabase(string path, bool create, bool readOnly)
		{
			if (!create && !File.Exists(path)) throw new SQLiteException($"unable to open database file: {path}");
			if (create) Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(path)));
			Path = path;
			connection = new SqliteConnection(new SqliteConnectionStringBuilder
			{
				DataSource = path, Pooling = false,
				Mode = readOnly ? SqliteOpenMode.ReadOnly : create ? SqliteOpenMode.ReadWriteCreate : SqliteOpenMode.ReadWrite
			}.ToString());
			Run(() => connection.Open());
			// Android keeps the database's locale in this table, made on first open.
			if (!readOnly) ExecSQL("CREATE TABLE IF NOT EXISTS android_metadata (locale TEXT)");
			if (!readOnly && Scalar("SELECT COUNT(*) FROM android_metadata") == 0)
				Bind(Command("INSERT INTO android_metadata (locale) VALUES ($1)"), new object[] { Java.Util.Locale.Default.ToString() }).ExecuteNonQuery();
		}

		/// <summary>
		/// The cursor factory argument is ignored in this stub; Android uses a non-null factory to
		/// make the cursors its queries return.
		/// </summary>
		public static SQLiteDatabase OpenDatabase(string path, ICursorFactory factory, DatabaseOpenFlags flags) =>
			new SQLiteDatabase(path, flags.HasFlag(DatabaseOpenFlags.CreateIfNecessary), flags.HasFlag(DatabaseOpenFlags.OpenReadonly));

		public static SQLiteDatabase OpenOrCreateDatabase(string path, ICursorFactory factory) => new SQLiteDatabase(path, true, false);

		public string Path { get; }
		internal bool IsOpen => connection.State == System.Data.ConnectionState.Open;
		public int Version { get => (int)Scalar("PRAGMA user_version"); set => ExecSQL("PRAGMA user_version = " + value); }

		internal static T Run<T>(Func<T> f)
		{
			try { return f(); }
			catch (SqliteException e) { throw new SQLiteException(e.Message); }
			catch (InvalidOperationException e) { throw new Java.Lang.IllegalStateException(e.Message); }
		}
		static void Run(Action a) => Run(() => { a(); return 0; });

		internal SqliteCommand Command(string sql)
		{
			var c = connection.CreateCommand();
			c.CommandText = sql;
			if (transactions.Count > 0) c.Transaction = transactions.Peek().tx;
			return c;
		}

		/// <summary>Binds "?" arguments (Android numbers them from 1) and $n names.</summary>
		internal static SqliteCommand Bind(SqliteCommand c, IList<object> args)
		{
			if (args == null) return c;
			var sql = c.CommandText;
			int n = 0;
			var sb = new System.Text.StringBuilder();
			char quote = '\0';
			foreach (var ch in sql)
			{
				if (quote != '\0') { if (ch == quote) quote = '\0'; }
				else if (ch == '\'' || ch == '"') quote = ch;
				else if (ch == '?') { sb.Append("$" + (++n)); continue; }
				sb.Append(ch);
			}
			c.CommandText = sb.ToString();
			for (int i = 0; i < args.Count; i++) c.Parameters.AddWithValue("$" + (i + 1), args[i] ?? DBNull.Value);
			return c;
		}

		long Scalar(string sql) => Run(() => Convert.ToInt64(Command(sql).ExecuteScalar()));

		public void ExecSQL(string sql) => Run(() => Command(sql).ExecuteNonQuery());

		public ICursor RawQuery(string sql, string[] selectionArgs) => Run(() =>
		{
			using var reader = Bind(Command(sql), selectionArgs).ExecuteReader();
			return new RowsCursor(reader);
		});

		public int Delete(string table, string whereClause, string[] whereArgs) =>
			Run(() => Bind(Command($"DELETE FROM {table}" + (string.IsNullOrEmpty(whereClause) ? "" : " WHERE " + whereClause)), whereArgs).ExecuteNonQuery());

		public SQLiteStatement CompileStatement(string sql) => new SQLiteStatement(this, sql);

		/// <summary>Nested transactions as Android: the outermost commits only if every level was marked successful.</summary>
		public void BeginTransaction()
		{
			var outer = transactions.Count > 0 ? transactions.Peek().tx : Run(() => connection.BeginTransaction());
			transactions.Push((outer, false));
		}

		public void SetTransactionSuccessful()
		{
			// With no open transaction, Pop throws InvalidOperationException here, outside Run;
			// Android throws IllegalStateException.
			var t = transactions.Pop();
			transactions.Push((t.tx, true));
		}

		public void EndTransaction()
		{
			var t = transactions.Pop();
			if (!t.ok) failed = true;
			if (transactions.Count > 0) return;
			if (failed) t.tx.Rollback(); else Run(() => t.tx.Commit());
			t.tx.Dispose();
			failed = false;
		}
		bool failed;

		public void Close()
		{
			while (transactions.Count > 0) { failed = true; EndTransaction(); }
			connection.Close();
			connection.Dispose();
		}
	}

	public sealed class SQLiteStatement : Java.Lang.Object
	{
		readonly SQLiteDatabase db;
		readonly string sql;
		readonly List<object> args = new List<object>();

		internal SQLiteStatement(SQLiteDatabase db, string sql) { this.db = db; this.sql = sql; }

		void Set(int index, object value) { while (args.Count < index) args.Add(null); args[index - 1] = value; }
		public void BindLong(int index, long value) => Set(index, value);
		public void BindDouble(int index, double value) => Set(index, value);
		/// <summary>
		/// A null string is stored and bound as SQL NULL in this stub; Android's bindString throws
		/// IllegalArgumentException for null.
		/// </summary>
		public void BindString(int index, string value) => Set(index, value);
		public void ClearBindings() => args.Clear();

		SqliteCommand Command() => SQLiteDatabase.Bind(db.Command(sql), args);
		public void Execute() => SQLiteDatabase.Run(() => Command().ExecuteNonQuery());
		public long ExecuteInsert() => SQLiteDatabase.Run(() =>
			Command().ExecuteNonQuery() > 0 ? Convert.ToInt64(db.Command("SELECT last_insert_rowid()").ExecuteScalar()) : -1);
	}

	/// <summary>Opens DataDir/databases/&lt;name&gt; once and keeps it; user_version holds the schema version.</summary>
	public abstract class SQLiteOpenHelper : Java.Lang.Object
	{
		readonly Context context;
		readonly string name;
		readonly int version;
		SQLiteDatabase db;

		protected SQLiteOpenHelper(Context context, string name, SQLiteDatabase.ICursorFactory factory, int version)
		{
			this.context = context;
			this.name = name;
			this.version = version;
		}

		public abstract void OnCreate(SQLiteDatabase db);
		public abstract void OnUpgrade(SQLiteDatabase db, int oldVersion, int newVersion);

		public virtual SQLiteDatabase WritableDatabase => Open();
		public virtual SQLiteDatabase ReadableDatabase => Open();

		SQLiteDatabase Open()
		{
			if (db != null && db.IsOpen) return db;
			db = SQLiteDatabase.OpenOrCreateDatabase(context.GetDatabasePath(name).Path, null);
			var old = db.Version;
			if (old != version)
			{
				db.BeginTransaction();
				try
				{
					// A stored version above the requested one goes to OnUpgrade here; Android
					// calls onDowngrade instead, which by default throws SQLiteException.
					if (old == 0) OnCreate(db); else OnUpgrade(db, old, version);
					db.Version = version;
					db.SetTransactionSuccessful();
				}
				finally { db.EndTransaction(); }
			}
			return db;
		}

		public virtual void Close()
		{
			db?.Close();
			db = null;
		}
	}
}
