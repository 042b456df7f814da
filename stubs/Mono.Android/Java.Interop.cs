// Stands in for Java.Interop and Android.Runtime: there is no JVM, so handles name managed objects in one table,
// and calls the binding code makes into a Java library go to that library's managed stand-in (AndroidHost.JavaLibraries).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;
using Java.Interop;

namespace AndroidHost
{
	/// <summary>
	/// The JVM's part. A handle names a managed object (a peer, a string, a class or a method id). Each Java library
	/// the binding code calls into has a managed stand-in registered here under its JNI class name
	/// ("com/even/mricheditor/RichEditorAction"):
	/// <c>JavaLibraries.Register(className, (self, member, args) =&gt; result)</c>. It receives every constructor
	/// ("&lt;init&gt;.(Landroid/webkit/WebView;)V"), instance call ("insertHtml.(Ljava/lang/String;)V", self = the peer)
	/// and static call (self = null) with the arguments decoded (strings, peers, int, long, double, float, bool) and
	/// returns the result (string, peer, int, bool, or null). A static field ("BOLD.Lcom/even/mricheditor/ActionType;")
	/// gives one stable peer per field, made with the type's (IntPtr, JniHandleOwnership) constructor;
	/// <see cref="FieldOf"/> tells which field a peer is.
	/// </summary>
	public static class JavaLibraries
	{
		public delegate object Handler(IJavaPeerable self, string member, object[] args);

		static readonly Dictionary<string, Handler> handlers = new Dictionary<string, Handler>();
		static readonly Dictionary<IntPtr, object> strong = new Dictionary<IntPtr, object>();
		static readonly Dictionary<IntPtr, WeakReference> peers = new Dictionary<IntPtr, WeakReference>();
		static readonly Dictionary<string, IntPtr> fields = new Dictionary<string, IntPtr>();
		static readonly Dictionary<IntPtr, string> fieldNames = new Dictionary<IntPtr, string>();
		static long next = 0x1000;

		public static void Register(string javaClassName, Handler handler)
		{
			lock (handlers) handlers[javaClassName.Replace('.', '/')] = handler;
		}

		public static string FieldOf(object peer)
		{
			lock (handlers) return peer is IJavaObject o && fieldNames.TryGetValue(o.Handle, out var f) ? f : null;
		}

		internal static IntPtr NewHandle()
		{
			lock (handlers) return (IntPtr)(++next);
		}

		internal static IntPtr Keep(object value)
		{
			if (value == null) return IntPtr.Zero;
			if (value is IJavaObject j) return j.Handle;
			lock (handlers) { var h = (IntPtr)(++next); strong[h] = value; return h; }
		}

		internal static void Bind(IntPtr handle, object peer)
		{
			lock (handlers)
			{
				if (peers.Count >= sweep)
				{
					foreach (var dead in peers.Where(p => !p.Value.IsAlive).Select(p => p.Key).ToList()) peers.Remove(dead);
					sweep = Math.Max(4096, peers.Count * 2);
				}
				peers[handle] = new WeakReference(peer);
				strong.Remove(handle);
			}
		}
		static int sweep = 4096;

		internal static void Release(IntPtr handle) { lock (handlers) strong.Remove(handle); }

		internal static object Resolve(IntPtr handle)
		{
			if (handle == IntPtr.Zero) return null;
			lock (handlers)
			{
				if (strong.TryGetValue(handle, out var s)) return s;
				if (peers.TryGetValue(handle, out var w)) return w.Target;
			}
			return null;
		}

		internal static T Peer<T>(IntPtr handle) where T : class
		{
			if (handle == IntPtr.Zero) return null;
			var o = Resolve(handle);
			if (o is string str && typeof(T).IsAssignableFrom(typeof(Java.Lang.String))) return new Java.Lang.String(str) as T;
			if (o is T t) return t;
			if (o != null) throw new InvalidCastException($"{o.GetType()} is not {typeof(T)}");
			var type = typeof(T);
			if (type.IsInterface || type.IsAbstract)
				type = type.Assembly.GetType(type.FullName + "Invoker") ?? type;
			var peer = (T)Activator.CreateInstance(type, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic,
				null, new object[] { handle, JniHandleOwnership.DoNotTransfer }, null);
			Bind(handle, peer);
			lock (handlers) strong[handle] = peer; // a made peer lives as long as its handle (static fields: for ever)
			return peer;
		}

		internal static IntPtr StaticField(string className, string member)
		{
			lock (handlers)
			{
				var key = className + "." + member;
				if (!fields.TryGetValue(key, out var h))
				{
					fields[key] = h = (IntPtr)(++next);
					fieldNames[h] = member.Substring(0, member.IndexOf('.'));
				}
				return h;
			}
		}

		internal static unsafe object Call(string className, IJavaPeerable self, string member, JniArgumentValue* args)
		{
			Handler h;
			lock (handlers) handlers.TryGetValue(className, out h);
			if (h == null) throw new NotSupportedException($"No stand-in for the Java class {className} ({member})");
			return h(self, member, Decode(member, args));
		}

		static unsafe object[] Decode(string member, JniArgumentValue* args)
		{
			var sig = member.Substring(member.IndexOf('(') + 1);
			sig = sig.Substring(0, sig.IndexOf(')'));
			var list = new List<object>();
			for (int i = 0, n = 0; i < sig.Length; i++, n++)
			{
				var a = args[n];
				switch (sig[i])
				{
					case 'Z': list.Add(a.z != 0); break;
					case 'B': case 'C': case 'S': case 'I': list.Add(a.i); break;
					case 'J': list.Add(a.j); break;
					case 'F': list.Add(a.f); break;
					case 'D': list.Add(a.d); break;
					case '[':
						while (sig[i] == '[') i++;
						if (sig[i] == 'L') i = sig.IndexOf(';', i);
						list.Add(Resolve(a.l)); break;
					default: i = sig.IndexOf(';', i); list.Add(Resolve(a.l)); break;
				}
			}
			return list.ToArray();
		}
	}
}

namespace Java.Interop
{
	public interface IJavaPeerable : IDisposable { }

	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor)]
	public sealed class ExportAttribute : Attribute
	{
		public ExportAttribute() { }
		public ExportAttribute(string name) { }
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ExportFieldAttribute : Attribute
	{
		public ExportFieldAttribute(string name) { }
	}

	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
	public struct JniArgumentValue
	{
		[System.Runtime.InteropServices.FieldOffset(0)] internal byte z;
		[System.Runtime.InteropServices.FieldOffset(0)] internal int i;
		[System.Runtime.InteropServices.FieldOffset(0)] internal long j;
		[System.Runtime.InteropServices.FieldOffset(0)] internal float f;
		[System.Runtime.InteropServices.FieldOffset(0)] internal double d;
		[System.Runtime.InteropServices.FieldOffset(0)] internal IntPtr l;
		public JniArgumentValue(IntPtr value) : this() { l = value; }
		public JniArgumentValue(int value) : this() { i = value; }
		public JniArgumentValue(long value) : this() { j = value; }
		public JniArgumentValue(bool value) : this() { z = value ? (byte)1 : (byte)0; }
		public JniArgumentValue(float value) : this() { f = value; }
		public JniArgumentValue(double value) : this() { d = value; }
	}

	public struct JniObjectReference
	{
		public JniObjectReference(IntPtr handle) { Handle = handle; }
		public readonly IntPtr Handle { get; }
	}

	public sealed class JniType
	{
		internal JniType(string name) { Name = name; PeerReference = new JniObjectReference(AndroidHost.JavaLibraries.Keep(name)); }
		public string Name { get; }
		public JniObjectReference PeerReference { get; }
	}

	public class JniPeerMembers
	{
		public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
		{
			ManagedPeerType = managedPeerType;
			JniPeerType = new JniType(jniPeerTypeName);
			InstanceMethods = new JniInstanceMethods(jniPeerTypeName);
			StaticMethods = new JniStaticMethods(jniPeerTypeName);
			StaticFields = new JniStaticFields(jniPeerTypeName);
		}

		public JniType JniPeerType { get; }
		public Type ManagedPeerType { get; }
		public JniInstanceMethods InstanceMethods { get; }
		public JniStaticMethods StaticMethods { get; }
		public JniStaticFields StaticFields { get; }

		static JniObjectReference Ref(object o) => new JniObjectReference(AndroidHost.JavaLibraries.Keep(o));

		public sealed class JniInstanceMethods
		{
			readonly string cls;
			internal JniInstanceMethods(string cls) { this.cls = cls; }

			public unsafe JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters)
				=> new JniObjectReference(AndroidHost.JavaLibraries.NewHandle());

			public unsafe void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters)
				=> AndroidHost.JavaLibraries.Call(cls, self, "<init>." + constructorSignature, parameters);

			public unsafe void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
				=> AndroidHost.JavaLibraries.Call(cls, self, encodedMember, parameters);

			public unsafe void InvokeAbstractVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
				=> AndroidHost.JavaLibraries.Call(cls, self, encodedMember, parameters);

			public unsafe int InvokeAbstractInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
				=> Convert.ToInt32(AndroidHost.JavaLibraries.Call(cls, self, encodedMember, parameters));

			public unsafe JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
				=> Ref(AndroidHost.JavaLibraries.Call(cls, self, encodedMember, parameters));
		}

		public sealed class JniStaticMethods
		{
			readonly string cls;
			internal JniStaticMethods(string cls) { this.cls = cls; }

			public unsafe JniObjectReference InvokeObjectMethod(string encodedMember, JniArgumentValue* parameters)
				=> Ref(AndroidHost.JavaLibraries.Call(cls, null, encodedMember, parameters));
		}

		public sealed class JniStaticFields
		{
			readonly string cls;
			internal JniStaticFields(string cls) { this.cls = cls; }

			public JniObjectReference GetObjectValue(string encodedMember)
				=> new JniObjectReference(AndroidHost.JavaLibraries.StaticField(cls, encodedMember));
		}
	}

	public static class EventHelper
	{
		public static void AddEventHandler<TInterface, TImplementor>(ref WeakReference implementor, Func<TImplementor> creator,
			Action<TInterface> setListener, Action<TImplementor> add)
			where TImplementor : Java.Lang.Object, TInterface
		{
			var impl = implementor?.Target as TImplementor;
			if (impl == null)
			{
				impl = creator();
				implementor = new WeakReference(impl, true);
				setListener(impl);
			}
			add(impl);
		}

		public static void RemoveEventHandler<TInterface, TImplementor>(ref WeakReference implementor, Func<TImplementor, bool> empty,
			Action<TInterface> unsetListener, Action<TImplementor> remove)
			where TImplementor : Java.Lang.Object, TInterface
		{
			if (!(implementor?.Target is TImplementor impl)) return;
			remove(impl);
			if (!empty(impl)) return;
			unsetListener(default);
			implementor = null;
			impl.Dispose();
		}
	}
}

namespace Android.Runtime
{
	public interface IJavaObject : IDisposable
	{
		IntPtr Handle { get; }
	}

	public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }

	public struct JValue
	{
		internal IntPtr l;
		public JValue(IntPtr value) { l = value; }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public sealed class RegisterAttribute : Attribute
	{
		public RegisterAttribute(string name) { }
		public RegisterAttribute(string name, string signature, string connector) { }
		public bool DoNotGenerateAcw { get; set; }
	}

	[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
	public sealed class GeneratedEnumAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.All)]
	public sealed class PreserveAttribute : Attribute
	{
		public bool AllMembers;
	}

	public class XAPeerMembers : JniPeerMembers
	{
		public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType) { }
	}

	public static class JNINativeWrapper
	{
		/// <summary>
		/// The delegate comes back unchanged, whereas Mono.Android's JNINativeWrapper wraps it so
		/// that a managed exception thrown during a call from Java is caught and passed on to the
		/// Java side.
		/// </summary>
		public static Delegate CreateDelegate(Delegate dlg) => dlg;
	}

	public static class Extensions
	{
		/// <summary>
		/// This is only a managed type test: the instance must already be a TResult, or an
		/// InvalidCastException is thrown. Mono.Android's JavaCast checks the Java object's class
		/// instead and can return a new wrapper of the requested type.
		/// </summary>
		public static TResult JavaCast<TResult>(this IJavaObject instance) where TResult : class, IJavaObject
			=> instance == null ? null : instance as TResult ?? throw new InvalidCastException($"{instance.GetType()} is not {typeof(TResult)}");
	}

	public static class JNIEnv
	{
		static string Cls(IntPtr jobject) => AndroidHost.JavaLibraries.Resolve(jobject) is Java.Lang.Object o
			? ((o.JniPeerMembers?.JniPeerType.Name) ?? o.GetType().FullName.Replace('.', '/')) : "java/lang/String";

		public static IntPtr NewString(string text) => AndroidHost.JavaLibraries.Keep(text);

		public static string GetString(IntPtr value, JniHandleOwnership transfer)
		{
			var s = AndroidHost.JavaLibraries.Resolve(value)?.ToString();
			if (transfer != JniHandleOwnership.DoNotTransfer) AndroidHost.JavaLibraries.Release(value);
			return s;
		}

		public static void DeleteLocalRef(IntPtr jobject) => AndroidHost.JavaLibraries.Release(jobject);
		public static void DeleteGlobalRef(IntPtr jobject) => AndroidHost.JavaLibraries.Release(jobject);
		public static IntPtr NewGlobalRef(IntPtr jobject) => AndroidHost.JavaLibraries.Keep(AndroidHost.JavaLibraries.Resolve(jobject));
		public static IntPtr ToLocalJniHandle(IJavaObject value) => value?.Handle ?? IntPtr.Zero;
		public static IntPtr GetObjectClass(IntPtr jobject) => AndroidHost.JavaLibraries.Keep(Cls(jobject));
		public static string GetClassNameFromInstance(IntPtr jobject) => Cls(jobject).Replace('/', '.');

		/// <summary>
		/// Only the object's own class name is checked, along with the Register names on its own
		/// type and its interfaces, so a superclass name gives false, unlike JNI's IsInstanceOf.
		/// </summary>
		public static bool IsInstanceOf(IntPtr obj, IntPtr clazz)
		{
			var o = AndroidHost.JavaLibraries.Resolve(obj);
			var name = AndroidHost.JavaLibraries.Resolve(clazz) as string;
			return o != null && (Cls(obj) == name || o.GetType().GetInterfaces().Concat(new[] { o.GetType() })
				.Any(t => t.GetCustomAttributesData().Any(a => a.AttributeType == typeof(RegisterAttribute)
					&& (a.ConstructorArguments[0].Value as string) == name)));
		}

		public static IntPtr GetMethodID(IntPtr kls, string name, string signature)
			=> AndroidHost.JavaLibraries.Keep(AndroidHost.JavaLibraries.Resolve(kls) + "\n" + name + "." + signature);

		public static unsafe void CallVoidMethod(IntPtr jobject, IntPtr jmethod, JValue* parms)
		{
			var m = ((string)AndroidHost.JavaLibraries.Resolve(jmethod)).Split('\n');
			var args = (JniArgumentValue*)parms;
			AndroidHost.JavaLibraries.Call(m[0], AndroidHost.JavaLibraries.Resolve(jobject) as IJavaPeerable, m[1], args);
		}

		/// <summary>
		/// The class name, signature and arguments are ignored, and only a fresh handle is handed
		/// out; Mono.Android's version allocates a Java object of that class.
		/// </summary>
		public static IntPtr StartCreateInstance(string jniClassName, string constructorSignature, params JValue[] constructorParameters)
			=> AndroidHost.JavaLibraries.NewHandle();

		public static void FinishCreateInstance(IntPtr instance, string constructorSignature, params JValue[] constructorParameters) { }

		/// <summary>
		/// The stored object comes back when it is already an Array, and null otherwise, ignoring
		/// element_type and transfer; Mono.Android's GetArray copies the Java array's elements into
		/// a new managed array.
		/// </summary>
		public static Array GetArray(IntPtr array_ptr, JniHandleOwnership transfer, Type element_type = null)
			=> AndroidHost.JavaLibraries.Resolve(array_ptr) as Array;
	}
}
