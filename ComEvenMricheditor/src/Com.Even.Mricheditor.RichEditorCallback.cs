/*
 * Binds the Java class com/even/mricheditor/RichEditorCallback so C# code can call it, subclass it
 * and receive its callbacks. Calls from C# go through a shared JniPeerMembers table, which finds
 * each Java method by a "name.signature" string and invokes it on the peer's handle. Calls from
 * Java into managed overrides arrive at static n_ functions. Each Register attribute names a
 * Get…Handler method that builds and caches the delegate for one of these functions. The html
 * listener is exposed both as a property that holds a Java listener object and as a C# event
 * backed by one shared implementor object. The nested invoker wraps Java listener objects, and
 * RichEditorCallbackInvoker wraps Java instances of the abstract class that have no managed
 * subclass.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Even.Mricheditor {
	/// <summary>
	/// Maps this type onto the existing Java class. DoNotGenerateAcw keeps the build from emitting
	/// a second Android callable wrapper for a class that Java already defines.
	/// </summary>
	[global::Android.Runtime.Register ("com/even/mricheditor/RichEditorCallback", DoNotGenerateAcw=true)]
	public abstract class RichEditorCallback : global::Java.Lang.Object {

		/// <summary>
		/// Cached marshalling delegate for Java calls to getOnGetHtmlListener. It stays null until
		/// GetGetOnGetHtmlListenerHandler first runs and is reused after that; the other cb_ fields
		/// below follow the same pattern.
		/// </summary>
		static Delegate? cb_getOnGetHtmlListener;

		static Delegate? cb_setOnGetHtmlListener_Lcom_even_mricheditor_RichEditorCallback_OnGetHtmlListener_;

		static Delegate? cb_notifyFontStyleChange_Lcom_even_mricheditor_ActionType_Ljava_lang_String_;

		static Delegate? cb_returnHtml_Ljava_lang_String_;

		static Delegate? cb_updateCurrentStyle_Ljava_lang_String_;

		/// <summary>
		/// Holds the implementor created for the GetHtml event so that add and remove work on the
		/// same object. The reference is weak, so this field alone does not keep the implementor
		/// alive.
		/// </summary>
		WeakReference? weak_implementor___SetOnGetHtmlListener;

		/// <summary>
		/// Method and constructor lookup table for the Java class. Every InstanceMethods call in
		/// this class resolves its method ID here from the "name.signature" string it passes.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/even/mricheditor/RichEditorCallback", typeof (RichEditorCallback));

		/// <summary>
		/// JNI handle of the Java class, taken from _members; new hides the inherited member of the
		/// same name.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			// Together with ThresholdClass, this lets the runtime tell a bare binding instance
			// from a managed subclass. A subclass that calls a base member then reaches the Java
			// method directly instead of looping back into its own override.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when the runtime wraps an existing Java object; transfer says whether this wrapper
		/// takes over the given reference.
		/// </summary>
		protected RichEditorCallback (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe RichEditorCallback () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// If a handle is already set, a Java object already backs this instance, and creating
			// another would leave it unattached.
			if (Handle != IntPtr.Zero)
				return;

			// Passes the runtime type so that a managed subclass gets an instance of its own Java
			// counterpart class, not the abstract base.
			global::Java.Interop.JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// TransferLocalRef lets this object take over the local reference and keep it as its
			// own handle.
			SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			// Runs the Java ()V constructor only after the handle is registered, so Java callbacks
			// made during construction can find this managed peer.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Named in the getter's Register attribute; the runtime asks for this delegate when it
		/// binds a managed override of the getter to Java.
		/// </summary>
		static Delegate GetGetOnGetHtmlListenerHandler ()
		{
			if (cb_getOnGetHtmlListener is null)
				cb_getOnGetHtmlListener = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetOnGetHtmlListener);
			return cb_getOnGetHtmlListener;
		}

		/// <summary>
		/// Java entry point for getOnGetHtmlListener. It finds the managed peer without taking
		/// ownership of native__this, reads the possibly overridden property and hands the result
		/// back to Java as a local reference.
		/// </summary>
		static IntPtr n_GetOnGetHtmlListener (IntPtr jnienv, IntPtr native__this)
		{
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Com.Even.Mricheditor.RichEditorCallback> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!.OnGetHtmlListener);
		}

		static Delegate GetSetOnGetHtmlListener_Lcom_even_mricheditor_RichEditorCallback_OnGetHtmlListener_Handler ()
		{
			if (cb_setOnGetHtmlListener_Lcom_even_mricheditor_RichEditorCallback_OnGetHtmlListener_ is null)
				cb_setOnGetHtmlListener_Lcom_even_mricheditor_RichEditorCallback_OnGetHtmlListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetOnGetHtmlListener_Lcom_even_mricheditor_RichEditorCallback_OnGetHtmlListener_);
			return cb_setOnGetHtmlListener_Lcom_even_mricheditor_RichEditorCallback_OnGetHtmlListener_;
		}

		/// <summary>
		/// Java entry point for setOnGetHtmlListener. It wraps the incoming Java listener without
		/// owning it and assigns it through the property, so a managed override of the setter sees
		/// the call.
		/// </summary>
		static void n_SetOnGetHtmlListener_Lcom_even_mricheditor_RichEditorCallback_OnGetHtmlListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_onGetHtmlListener)
		{
			global::Com.Even.Mricheditor.RichEditorCallback __this = global::Java.Lang.Object.GetObject<global::Com.Even.Mricheditor.RichEditorCallback> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			global::Com.Even.Mricheditor.RichEditorCallback.IOnGetHtmlListener? onGetHtmlListener = global::Java.Lang.Object.GetObject<global::Com.Even.Mricheditor.RichEditorCallback.IOnGetHtmlListener> (native_onGetHtmlListener, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.OnGetHtmlListener = onGetHtmlListener;
		}

		/// <summary>
		/// Unless it is overridden, both accessors call the Java getter and setter, so the listener
		/// itself lives on the Java object.
		/// </summary>
		public virtual unsafe global::Com.Even.Mricheditor.RichEditorCallback.IOnGetHtmlListener? OnGetHtmlListener {
			[global::Android.Runtime.Register ("getOnGetHtmlListener", "()Lcom/even/mricheditor/RichEditorCallback$OnGetHtmlListener;", "GetGetOnGetHtmlListenerHandler")]
			get {
				const string __id = "getOnGetHtmlListener.()Lcom/even/mricheditor/RichEditorCallback$OnGetHtmlListener;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TransferLocalRef hands the local reference returned by Java to the wrapper,
				// which then releases it.
				return global::Java.Lang.Object.GetObject<global::Com.Even.Mricheditor.RichEditorCallback.IOnGetHtmlListener> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setOnGetHtmlListener", "(Lcom/even/mricheditor/RichEditorCallback$OnGetHtmlListener;)V", "GetSetOnGetHtmlListener_Lcom_even_mricheditor_RichEditorCallback_OnGetHtmlListener_Handler")]
			set {
				const string __id = "setOnGetHtmlListener.(Lcom/even/mricheditor/RichEditorCallback$OnGetHtmlListener;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null value is sent as a zero handle, which Java receives as null. Any
					// other value must be a Java object so that the cast to Java.Lang.Object can
					// read its Handle.
					__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					// Keeps value, and so its Java peer, from being collected while the native
					// call is still using its handle.
					global::System.GC.KeepAlive (value);
				}
			}
		}

		static Delegate GetNotifyFontStyleChange_Lcom_even_mricheditor_ActionType_Ljava_lang_String_Handler ()
		{
			if (cb_notifyFontStyleChange_Lcom_even_mricheditor_ActionType_Ljava_lang_String_ is null)
				cb_notifyFontStyleChange_Lcom_even_mricheditor_ActionType_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_NotifyFontStyleChange_Lcom_even_mricheditor_ActionType_Ljava_lang_String_);
			return cb_notifyFontStyleChange_Lcom_even_mricheditor_ActionType_Ljava_lang_String_;
		}

		/// <summary>
		/// Java entry point for notifyFontStyleChange. It converts the ActionType reference and the
		/// Java string without taking ownership of either one, then calls the abstract method on
		/// the managed peer; a null argument from Java arrives as null.
		/// </summary>
		static void n_NotifyFontStyleChange_Lcom_even_mricheditor_ActionType_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_type, IntPtr native_value)
		{
			global::Com.Even.Mricheditor.RichEditorCallback __this = global::Java.Lang.Object.GetObject<global::Com.Even.Mricheditor.RichEditorCallback> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			global::Com.Even.Mricheditor.ActionType? type = global::Java.Lang.Object.GetObject<global::Com.Even.Mricheditor.ActionType> (native_type, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			string? value = global::Android.Runtime.JNIEnv.GetString (native_value, JniHandleOwnership.DoNotTransfer);
			__this.NotifyFontStyleChange (type!, value!);
		}

		static Delegate GetReturnHtml_Ljava_lang_String_Handler ()
		{
			if (cb_returnHtml_Ljava_lang_String_ is null)
				cb_returnHtml_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_ReturnHtml_Ljava_lang_String_);
			return cb_returnHtml_Ljava_lang_String_;
		}

		/// <summary>
		/// Java entry point for returnHtml: converts the Java string and forwards it to the virtual
		/// ReturnHtml.
		/// </summary>
		static void n_ReturnHtml_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_html)
		{
			global::Com.Even.Mricheditor.RichEditorCallback __this = global::Java.Lang.Object.GetObject<global::Com.Even.Mricheditor.RichEditorCallback> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			string? html = global::Android.Runtime.JNIEnv.GetString (native_html, JniHandleOwnership.DoNotTransfer);
			__this.ReturnHtml (html!);
		}

		[global::Android.Runtime.Register ("returnHtml", "(Ljava/lang/String;)V", "GetReturnHtml_Ljava_lang_String_Handler")]
		public virtual unsafe void ReturnHtml (string html)
		{
			const string __id = "returnHtml.(Ljava/lang/String;)V";
			// Creates a local Java string that exists only for this call.
			IntPtr native_html = JNIEnv.NewString (html);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_html);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// A native frame holds a limited number of local references. Deleting this one in
				// finally, even when the call throws, keeps repeated calls from using them up.
				JNIEnv.DeleteLocalRef (native_html);
			}
		}

		static Delegate GetUpdateCurrentStyle_Ljava_lang_String_Handler ()
		{
			if (cb_updateCurrentStyle_Ljava_lang_String_ is null)
				cb_updateCurrentStyle_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_UpdateCurrentStyle_Ljava_lang_String_);
			return cb_updateCurrentStyle_Ljava_lang_String_;
		}

		/// <summary>
		/// Java entry point for updateCurrentStyle: converts the string and forwards it to the
		/// virtual method.
		/// </summary>
		static void n_UpdateCurrentStyle_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_currentStyle)
		{
			global::Com.Even.Mricheditor.RichEditorCallback __this = global::Java.Lang.Object.GetObject<global::Com.Even.Mricheditor.RichEditorCallback> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			string? currentStyle = global::Android.Runtime.JNIEnv.GetString (native_currentStyle, JniHandleOwnership.DoNotTransfer);
			__this.UpdateCurrentStyle (currentStyle!);
		}

		[global::Android.Runtime.Register ("updateCurrentStyle", "(Ljava/lang/String;)V", "GetUpdateCurrentStyle_Ljava_lang_String_Handler")]
		public virtual unsafe void UpdateCurrentStyle (string? currentStyle)
		{
			const string __id = "updateCurrentStyle.(Ljava/lang/String;)V";
			// As in ReturnHtml, the Java copy of the string is a local reference that finally
			// deletes.
			IntPtr native_currentStyle = JNIEnv.NewString (currentStyle);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_currentStyle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_currentStyle);
			}
		}

		/// <summary>
		/// The first subscriber creates one implementor, stores it in the weak field and installs
		/// it as the Java listener through OnGetHtmlListener. Later subscribers only add their
		/// handler to that implementor.
		/// </summary>
		public event EventHandler<RichEditorCallback.GetHtmlEventArgs> GetHtml {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Even.Mricheditor.RichEditorCallback.IOnGetHtmlListener, global::Com.Even.Mricheditor.RichEditorCallback.IOnGetHtmlListenerImplementor> (
						ref weak_implementor___SetOnGetHtmlListener,
						__CreateIOnGetHtmlListenerImplementor,
						__v => OnGetHtmlListener = __v,
						__h => __h.Handler += value);
			}
			// Removes the handler from the shared implementor. When __IsEmpty reports that no
			// handlers are left, the Java listener is set to null.
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Even.Mricheditor.RichEditorCallback.IOnGetHtmlListener, global::Com.Even.Mricheditor.RichEditorCallback.IOnGetHtmlListenerImplementor>(
						ref weak_implementor___SetOnGetHtmlListener,
						global::Com.Even.Mricheditor.RichEditorCallback.IOnGetHtmlListenerImplementor.__IsEmpty,
						__v => OnGetHtmlListener = null,
						__h => __h.Handler -= value);
			}
		}

		/// <summary>
		/// Passes this callback object as the sender that event handlers receive.
		/// </summary>
		RichEditorCallback.IOnGetHtmlListenerImplementor __CreateIOnGetHtmlListenerImplementor ()
		{
			return new RichEditorCallback.IOnGetHtmlListenerImplementor (this);
		}
		
		/// <summary>
		/// Wraps a Java object that implements the listener interface but has no managed class, so
		/// calls to GetHtml from C# go to the Java object.
		/// </summary>
		[global::Android.Runtime.Register ("com/even/mricheditor/RichEditorCallback$OnGetHtmlListener", DoNotGenerateAcw=true)]
		internal class IOnGetHtmlListenerInvoker : global::Java.Lang.Object, global::Com.Even.Mricheditor.RichEditorCallback.IOnGetHtmlListener {

			/// <summary>
			/// Global reference to the wrapped object's own runtime class. It is set in the
			/// constructor, used for method ID lookup and as ThresholdClass, and released in
			/// Dispose.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// The interface class itself, used only by Validate to check incoming handles.
			/// </summary>
			static IntPtr java_class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Hides Java.Lang.Object.GetObject and returns the wrapper typed as the listener
			/// interface.
			/// </summary>
			public static new global::Com.Even.Mricheditor.RichEditorCallback.IOnGetHtmlListener? GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<global::Com.Even.Mricheditor.RichEditorCallback.IOnGetHtmlListener> (handle, transfer);
			}

			/// <summary>
			/// Runs before the base constructor. A handle whose object does not implement the
			/// interface fails here, with its class name in the message, instead of at the first
			/// call.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.even.mricheditor.RichEditorCallback.OnGetHtmlListener"));
				return handle;
			}

			/// <summary>
			/// Deletes the class reference only once; zeroing it makes a repeated Dispose skip the
			/// delete.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IOnGetHtmlListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// GetObjectClass returns a local reference that is valid only in the current
				// native frame. It is promoted to a global reference for later calls, and then the
				// local one is freed.
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Cached delegate for Java calls to getHtml on a managed implementation of the
			/// listener.
			/// </summary>
			static Delegate? cb_getHtml_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetGetHtml_Ljava_lang_String_Handler ()
			{
				if (cb_getHtml_Ljava_lang_String_ == null)
					cb_getHtml_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_GetHtml_Ljava_lang_String_);
				return cb_getHtml_Ljava_lang_String_;
			}

			/// <summary>
			/// Java entry point for getHtml: finds the managed implementation without owning the
			/// reference and passes it the converted string.
			/// </summary>
			static void n_GetHtml_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_html)
			{
				global::Com.Even.Mricheditor.RichEditorCallback.IOnGetHtmlListener __this = global::Java.Lang.Object.GetObject<global::Com.Even.Mricheditor.RichEditorCallback.IOnGetHtmlListener> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
				string? html = global::Android.Runtime.JNIEnv.GetString (native_html, JniHandleOwnership.DoNotTransfer);
				__this.GetHtml (html!);
			}
#pragma warning restore 0169

			/// <summary>
			/// The method ID is cached for each invoker and looked up on first use against the
			/// wrapped object's own class.
			/// </summary>
			IntPtr id_getHtml_Ljava_lang_String_;
			public unsafe void GetHtml (string? html)
			{
				if (id_getHtml_Ljava_lang_String_ == IntPtr.Zero)
					id_getHtml_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getHtml", "(Ljava/lang/String;)V");
				IntPtr native_html = JNIEnv.NewString (html);
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_html);
				// CallVoidMethod dispatches virtually, so the wrapped object's own getHtml runs.
				JNIEnv.CallVoidMethod  (Handle, id_getHtml_Ljava_lang_String_, __args);
				JNIEnv.DeleteLocalRef (native_html);
			}

			/// <summary>
			/// Lookup table for the interface class; it backs java_class_ref and JniPeerMembers.
			/// </summary>
			private static readonly JniPeerMembers _members = new XAPeerMembers ("com/even/mricheditor/RichEditorCallback$OnGetHtmlListener", typeof (IOnGetHtmlListenerInvoker));
		}
		
		/// <summary>
		/// A managed subclass must implement this method, and Java calls reach it through
		/// n_NotifyFontStyleChange. RichEditorCallbackInvoker implements it by calling the Java
		/// method.
		/// </summary>
		[global::Android.Runtime.Register ("notifyFontStyleChange", "(Lcom/even/mricheditor/ActionType;Ljava/lang/String;)V", "GetNotifyFontStyleChange_Lcom_even_mricheditor_ActionType_Ljava_lang_String_Handler")]
		public abstract void NotifyFontStyleChange (global::Com.Even.Mricheditor.ActionType type, string value);

		/// <summary>
		/// Carries the html string passed to GetHtml event handlers.
		/// </summary>
		public class GetHtmlEventArgs : EventArgs
		{

			public GetHtmlEventArgs (string html)
			{
				this.html = html;
			}
			string html;
		}

		/// <summary>
		/// Registers the Java class, under the mono/ package name, whose getHtml calls reach
		/// GetHtml below.
		/// </summary>
		[global::Android.Runtime.Register ("mono/com/even/mricheditor/RichEditorCallback_OnGetHtmlListenerImplementor")]
		internal sealed class IOnGetHtmlListenerImplementor : global::Java.Lang.Object, IOnGetHtmlListener {
			/// <summary>
			/// Object reported as the sender to handlers: the callback that created this
			/// implementor.
			/// </summary>
			object sender;


			/// <summary>
			/// Multicast delegate that the GetHtml event's add and remove edit; null means there
			/// are no subscribers.
			/// </summary>
			public EventHandler<RichEditorCallback.GetHtmlEventArgs>? Handler;
			/// <summary>
			/// The Java instance is created first and its local reference handed to the base.
			/// FinishCreateInstance then runs the Java constructor once Handle is set.
			/// </summary>
			public IOnGetHtmlListenerImplementor (object sender)
				: base (
					global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/even/mricheditor/RichEditorCallback_OnGetHtmlListenerImplementor", "()V"),
					JniHandleOwnership.TransferLocalRef)
			{
				global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
				this.sender = sender;
			}

			public void GetHtml (string html)
			{
				// Copies Handler to a local so that an unsubscribe between the null check and the
				// call cannot leave a null delegate to invoke.
				var __h = Handler;
				if (__h != null)
					__h (sender, new RichEditorCallback.GetHtmlEventArgs (html));
			}

			/// <summary>
			/// Lets the event's remove accessor decide when to clear the Java listener.
			/// </summary>
			internal static bool __IsEmpty (IOnGetHtmlListenerImplementor value)
			{
				return value.Handler == null;
			}
		}

		[global::Android.Runtime.Register ("com/even/mricheditor/RichEditorCallback$OnGetHtmlListener", "", "Com.Even.Mricheditor.RichEditorCallback/IOnGetHtmlListenerInvoker")]
		public interface IOnGetHtmlListener : IJavaObject, IDisposable {

			// Metadata.xml XPath method reference: path="/api/package[@name='com.even.mricheditor']/interface[@name='RichEditorCallback.OnGetHtmlListener']/method[@name='getHtml' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("getHtml", "(Ljava/lang/String;)V", "GetGetHtml_Ljava_lang_String_Handler:Com.Even.Mricheditor.RichEditorCallback/IOnGetHtmlListenerInvoker, MRichEditor")]
			void GetHtml (string html);
		}
	}

	/// <summary>
	/// Wraps Java instances of the abstract class whose managed type is unknown, so the abstract
	/// member can be called by forwarding it to Java.
	/// </summary>
	[global::Android.Runtime.Register ("com/even/mricheditor/RichEditorCallback", DoNotGenerateAcw=true)]
	internal class RichEditorCallbackInvoker : RichEditorCallback {

		public RichEditorCallbackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		/// <summary>
		/// A separate table keyed to this type, so ThresholdType reports the invoker rather than
		/// the base class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/even/mricheditor/RichEditorCallback", typeof (RichEditorCallbackInvoker));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		[global::Android.Runtime.Register ("notifyFontStyleChange", "(Lcom/even/mricheditor/ActionType;Ljava/lang/String;)V", "GetNotifyFontStyleChange_Lcom_even_mricheditor_ActionType_Ljava_lang_String_Handler")]
		public override unsafe void NotifyFontStyleChange (global::Com.Even.Mricheditor.ActionType type, string value)
		{
			const string __id = "notifyFontStyleChange.(Lcom/even/mricheditor/ActionType;Ljava/lang/String;)V";
			IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (type == null ? IntPtr.Zero : ((global::Java.Lang.Object) type).Handle);
				__args [1] = new JniArgumentValue (native_value);
				// Abstract dispatch is always virtual, because no Java base implementation exists
				// to call directly.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				// Keeps type and its Java peer alive until the native call has returned.
				global::System.GC.KeepAlive (type);
			}
		}

	}
}
