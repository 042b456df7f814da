// Stands in for Mono.Android's Java.Lang: the managed peer base class and the few boxed Java values the code uses.
using System;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
	public class Object : IJavaObject, IJavaPeerable, IDisposable
	{
		IntPtr handle;

		public Object() { SetHandle(AndroidHost.JavaLibraries.NewHandle(), JniHandleOwnership.DoNotTransfer); }

		protected Object(IntPtr handle, JniHandleOwnership transfer) { SetHandle(handle, transfer); }

		public IntPtr Handle => handle;

		public virtual JniPeerMembers JniPeerMembers => null;
		protected virtual IntPtr ThresholdClass => IntPtr.Zero;
		protected virtual Type ThresholdType => GetType();

		protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
		{
			handle = value;
			if (value != IntPtr.Zero) AndroidHost.JavaLibraries.Bind(value, this);
		}

		/// <summary>
		/// GetObject ignores the ownership argument here, so it never deletes the handle it was
		/// given. In Mono.Android, TransferLocalRef makes it free that local reference.
		/// </summary>
		public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
			=> AndroidHost.JavaLibraries.Peer<T>(handle);

		public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
			=> AndroidHost.JavaLibraries.Peer<T>(handle);

		public void Dispose() { Dispose(true); }
		/// <summary>
		/// Disposing releases nothing in this stub. Mono.Android's Dispose drops the Java reference
		/// and unbinds the peer.
		/// </summary>
		protected virtual void Dispose(bool disposing) { }


		public static implicit operator Object(bool value) => new Boolean(value);
		public static implicit operator Object(int value) => new Integer(value);
		public static implicit operator Object(string value) => value == null ? null : new String(value);
		public static explicit operator bool(Object value) => ((Boolean)value).BooleanValue();
		public static explicit operator int(Object value) => ((Integer)value).IntValue();
		public static explicit operator string(Object value) => value?.ToString();
	}

	public sealed class Boolean : Object
	{
		readonly bool value;
		public Boolean(bool value) { this.value = value; }
		public bool BooleanValue() => value;
		public override string ToString() => value ? "true" : "false";
		public override bool Equals(object o) => o is Boolean b && b.value == value;
		public override int GetHashCode() => value.GetHashCode();
	}

	public sealed class Integer : Object
	{
		readonly int value;
		public Integer(int value) { this.value = value; }
		public int IntValue() => value;
		public override string ToString() => value.ToString(System.Globalization.CultureInfo.InvariantCulture);
		public override bool Equals(object o) => o is Integer i && i.value == value;
		public override int GetHashCode() => value;
	}

	public interface ICharSequence : IJavaObject { }

	public sealed class String : Object, ICharSequence
	{
		readonly string value;
		public String(string value) { this.value = value; }
		public override string ToString() => value;
		public override bool Equals(object o) => o is String s && s.value == value;
		public override int GetHashCode() => value.GetHashCode();
	}

	public sealed class Class : Object
	{
		readonly Type type;
		Class(Type type) { this.type = type; }
		public static Class FromType(Type type) => new Class(type);
		public Type Type => type;
		// Java's name of a managed class: the Android build lower-cases the namespace ("crc64..." aside).
		public string Name => type.Namespace == null ? type.Name : type.Namespace.ToLowerInvariant() + "." + type.Name;
	}

	public abstract class Enum : Object
	{
		protected Enum(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
	}

	public class Throwable : System.Exception
	{
		public Throwable() { }
		public Throwable(string message) : base(message) { }
		public Throwable(string message, System.Exception cause) : base(message, cause) { }
		/// <summary>
		/// Here the stack trace goes to the .NET standard error stream. Java's printStackTrace
		/// writes to System.err, which Android sends to logcat.
		/// </summary>
		public virtual void PrintStackTrace() => Console.Error.WriteLine(ToString());
	}

	public class Exception : Throwable
	{
		public Exception() { }
		public Exception(string message) : base(message) { }
	}

	public class RuntimeException : Exception
	{
		public RuntimeException() { }
		public RuntimeException(string message) : base(message) { }
	}

	public class IllegalArgumentException : RuntimeException
	{
		public IllegalArgumentException(string message) : base(message) { }
	}

	public class IllegalStateException : RuntimeException
	{
		public IllegalStateException(string message) : base(message) { }
	}

	public static class JavaSystem
	{
		public static long CurrentTimeMillis() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
	}

	public class Error : Throwable
	{
		public Error(string message, Throwable cause) : base(message, cause) { }
	}
}
