// Stands in for Mono.Android's Android.OS: Bundle and Parcel keep values (Parcelables by reference), Build reports API 33.
using System;
using System.Collections.Generic;

namespace Android.OS
{
	public enum BuildVersionCodes { JellyBeanMr1 = 17, Lollipop = 21, M = 23, N = 24, O = 26, P = 28, Q = 29, R = 30, S = 31, Tiramisu = 33 }

	public class Build : Java.Lang.Object
	{
		public class VERSION : Java.Lang.Object
		{
			public static BuildVersionCodes SdkInt => BuildVersionCodes.Tiramisu;
		}
	}

	public class BaseBundle : Java.Lang.Object
	{
		internal readonly Dictionary<string, object> map = new Dictionary<string, object>();
		public BaseBundle() { }
		internal BaseBundle(BaseBundle b) { if (b != null) foreach (var kv in b.map) map[kv.Key] = kv.Value; }

		internal T Get<T>(string key, T def) => map.TryGetValue(key, out var v) && v is T t ? t : def;
		public ICollection<string> KeySet() => map.Keys;
		internal bool ContainsKey(string key) => map.ContainsKey(key);

		public void PutBoolean(string key, bool value) => map[key] = value;
		public void PutInt(string key, int value) => map[key] = value;
		public void PutString(string key, string value) => map[key] = value;
		public bool GetBoolean(string key) => Get(key, false);
		public int GetInt(string key) => Get(key, 0);
		public double GetDouble(string key) => Get(key, 0.0);
		public string GetString(string key) => Get<string>(key, null);
		internal object this[string key] { get => map.TryGetValue(key, out var v) ? v : null; set => map[key] = value; }
	}

	public sealed class Bundle : BaseBundle
	{
		public Bundle() { }
		public Bundle(Bundle b) : base(b) { }
		public void PutParcelable(string key, IParcelable value) => map[key] = value;
		public Java.Lang.Object GetParcelable(string key) => Get<Java.Lang.Object>(key, null);
	}

	public sealed class PersistableBundle : BaseBundle { }

	public interface IBinder : Android.Runtime.IJavaObject { }

	[Flags]
	public enum ParcelableWriteFlags { None = 0, ReturnValue = 1 }

	public interface IParcelable : Android.Runtime.IJavaObject
	{
		int DescribeContents();
		void WriteToParcel(Parcel dest, [Android.Runtime.GeneratedEnum] ParcelableWriteFlags flags);
	}

	public interface IParcelableCreator : Android.Runtime.IJavaObject
	{
		Java.Lang.Object CreateFromParcel(Parcel source);
		Java.Lang.Object[] NewArray(int size);
	}

	/// <summary>Values written in order and read back in the same order.</summary>
	public sealed class Parcel : Java.Lang.Object
	{
		readonly List<object> values = new List<object>();
		int read;
		/// <summary>
		/// Reading past the last written value throws ArgumentOutOfRangeException, and reading a
		/// value as another type throws InvalidCastException; Android's Parcel gives 0 or null past
		/// the end and reinterprets the bytes.
		/// </summary>
		object Next() => values[read++];
		public void WriteByte(sbyte val) => values.Add(val);
		public void WriteInt(int val) => values.Add(val);
		public void WriteDouble(double val) => values.Add(val);
		public void WriteString(string val) => values.Add(val);
		public sbyte ReadByte() => (sbyte)Next();
		public int ReadInt() => (int)Next();
		public double ReadDouble() => (double)Next();
		public string ReadString() => (string)Next();
	}

	public sealed class LocaleList : Java.Lang.Object
	{
		readonly Java.Util.Locale[] locales;
		public LocaleList(params Java.Util.Locale[] list) { locales = list; }
		public Java.Util.Locale Get(int index) => index >= 0 && index < locales.Length ? locales[index] : null;
	}

	/// <summary>The main thread's queue (AndroidHost.MainThread).</summary>
	public class Looper : Java.Lang.Object
	{
	}

}
