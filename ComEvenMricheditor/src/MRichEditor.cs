/*
 * Exposes a Java enum of rich-text editor actions to C# through JNI. Every member resolves its
 * Java method or field by a name-plus-signature string and goes through the shared `_members`
 * table. The result comes back as a JNI local reference that is wrapped into a managed
 * `ActionType` instance. The constant properties read the matching static fields on each access.
 * `FromInteger`, `ValueOf` and `Values` forward to the Java class's own static methods, and
 * `Value` forwards to the Java instance's `getValue`. Instances are never created from C#
 * directly: the internal constructor is reached only when the runtime wraps a Java object handed
 * back by one of these calls.
 */
using Android.Runtime;

namespace Com.Even.Mricheditor
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.even.mricheditor']/class[@name='ActionType']"
	[global::Android.Runtime.Register ("com/even/mricheditor/ActionType", DoNotGenerateAcw=true)]
	public sealed class ActionType : global::Java.Lang.Enum {

		/// <summary>
		/// Lookup table shared by every member of the class, keyed by the JNI class name and the
		/// managed type. Method and field IDs are resolved through it lazily by their
		/// `"name.signature"` strings, so a misspelled name or signature fails only when that
		/// member is first used, not at load time.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/even/mricheditor/ActionType", typeof (ActionType));


		/// <summary>
		/// Raw JNI class handle for the Java enum. The `new` modifier hides the inherited member of
		/// the same name, so code inside this assembly gets this class's handle rather than the
		/// base enum's.
		/// </summary>
		internal static new nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the runtime this class's member table instead of the base class's, so the
		/// inherited invocation machinery resolves IDs against the `ActionType` Java class.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1510:Use ArgumentNullException throw helper", Justification = "This is generated code and cannot be modified.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports this class's JNI handle as the threshold that the runtime compares a peer's
		/// actual Java class against when it decides how to dispatch calls. It must agree with
		/// `ThresholdType`, and both come from `_members`.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override nint ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed counterpart of `ThresholdClass`, taken from the same member table so that the
		/// two thresholds cannot diverge.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime when it wraps an existing Java object, for example inside
		/// `GetObject` below. `transfer` tells the base class whether it takes over the passed
		/// local reference or must duplicate it. Because it is internal and the class is sealed,
		/// callers obtain instances only through the static getters and factory methods.
		/// </summary>
		internal ActionType (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Asks the Java instance for its integer value on every read; nothing is cached on the
		/// managed side. Which number each constant carries is decided by the Java class.
		/// </summary>
		public unsafe int Value {
			[global::Android.Runtime.Register ("getValue", "()I", "")]
			get {
				// The ID joins the Java method name and its JNI signature; `()I` means no
				// parameters and an `int` result. It must stay in step with the `Register`
				// attribute above.
				const string __id = "getValue.()I";

				try {
					// Invokes the method on `this` with no argument buffer, since the signature
					// takes none. The call is dispatched through the Java object, so the result
					// comes from the Java side and not from managed state.
					var __rm = _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Maps an integer back to a constant by calling the Java class's static `fromInteger`. The
		/// return type is nullable, so callers must handle a null result for an integer that the
		/// Java method does not map to a constant.
		/// </summary>
		[global::Android.Runtime.Register ("fromInteger", "(I)Lcom/even/mricheditor/ActionType;", "")]
		public static new unsafe global::Com.Even.Mricheditor.ActionType? FromInteger (int key)
		{
			const string __id = "fromInteger.(I)Lcom/even/mricheditor/ActionType;";

			try {
				// A single stack slot is enough for the one `int` argument. `stackalloc` avoids a
				// heap allocation, which is why the method is marked `unsafe`.
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (key);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// `TransferLocalRef` hands the returned local reference to the wrapper, which
				// releases it; the caller must not delete it again. A null Java result yields a
				// zero handle and therefore a null wrapper, which matches the nullable return
				// type.
				return global::Java.Lang.Object.GetObject<global::Com.Even.Mricheditor.ActionType> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Looks a constant up by its Java name by calling the enum's static `valueOf`. Java enums
		/// throw for a name that matches no constant, and that error reaches the caller as an
		/// exception from this call.
		/// </summary>
		[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/even/mricheditor/ActionType;", "")]
		public static new unsafe global::Com.Even.Mricheditor.ActionType? ValueOf (string name)
		{
			const string __id = "valueOf.(Ljava/lang/String;)Lcom/even/mricheditor/ActionType;";

			// The managed string is copied into a new Java string before the call. This creates a
			// local reference that this method owns and has to release itself.
			var native_name = global::Android.Runtime.JNIEnv.NewString (name);
			try {
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_name);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Even.Mricheditor.ActionType> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				// Releasing the string in `finally` frees the local reference even when the Java
				// call throws. Without it, repeated calls on one thread could exhaust the JNI
				// local reference table.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.even.mricheditor']/class[@name='ActionType']/field[@name='BACK_COLOR']"
		[Register ("BACK_COLOR")]
		public static global::Com.Even.Mricheditor.ActionType BackColor {
			// Each read performs a static field lookup and creates a new local reference, so code
			// that uses a constant inside a tight loop can store the result once instead of
			// reading the property repeatedly.
			get {
				// Field IDs use the form `NAME.signature`, where the signature is the field's JNI
				// type descriptor: here `L...;` for an object of the enum's own class.
				const string __id = "BACK_COLOR.Lcom/even/mricheditor/ActionType;";
				var __o = _members.StaticFields.GetObjectValue (__id);
				// The field value arrives as a local reference, and `TransferLocalRef` gives
				// ownership of it to the returned wrapper, as in `FromInteger`.
				return global::Java.Lang.Object.GetObject<Com.Even.Mricheditor.ActionType>(__o.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.even.mricheditor']/class[@name='ActionType']/field[@name='BLOCK_CODE']"
		[Register ("BLOCK_CODE")]
		public static global::Com.Even.Mricheditor.ActionType BlockCode {
			get {
				const string __id = "BLOCK_CODE.Lcom/even/mricheditor/ActionType;";
				var __o = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<Com.Even.Mricheditor.ActionType>(__o.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.even.mricheditor']/class[@name='ActionType']/field[@name='BLOCK_QUOTE']"
		[Register ("BLOCK_QUOTE")]
		public static global::Com.Even.Mricheditor.ActionType BlockQuote {
			get {
				const string __id = "BLOCK_QUOTE.Lcom/even/mricheditor/ActionType;";
				var __o = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<Com.Even.Mricheditor.ActionType>(__o.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.even.mricheditor']/class[@name='ActionType']/field[@name='BOLD']"
		[Register ("BOLD")]
		public static global::Com.Even.Mricheditor.ActionType Bold {
			get {
				const string __id = "BOLD.Lcom/even/mricheditor/ActionType;";
				var __o = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<Com.Even.Mricheditor.ActionType>(__o.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.even.mricheditor']/class[@name='ActionType']/field[@name='CODE_VIEW']"
		[Register ("CODE_VIEW")]
		public static global::Com.Even.Mricheditor.ActionType CodeView {
			get {
				const string __id = "CODE_VIEW.Lcom/even/mricheditor/ActionType;";
				var __o = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<Com.Even.Mricheditor.ActionType>(__o.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.even.mricheditor']/class[@name='ActionType']/field[@name='FAMILY']"
		[Register ("FAMILY")]
		public static global::Com.Even.Mricheditor.ActionType Family {
			get {
				const string __id = "FAMILY.Lcom/even/mricheditor/ActionType;";
				var __o = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<Com.Even.Mricheditor.ActionType>(__o.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.even.mricheditor']/class[@name='ActionType']/field[@name='FORE_COLOR']"
		[Register ("FORE_COLOR")]
		public static global::Com.Even.Mricheditor.ActionType ForeColor {
			get {
				const string __id = "FORE_COLOR.Lcom/even/mricheditor/ActionType;";
				var __o = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<Com.Even.Mricheditor.ActionType>(__o.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.even.mricheditor']/class[@name='ActionType']/field[@name='H1']"
		[Register ("H1")]
		public static global::Com.Even.Mricheditor.ActionType H1 {
			get {
				const string __id = "H1.Lcom/even/mricheditor/ActionType;";
				var __o = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<Com.Even.Mricheditor.ActionType>(__o.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.even.mricheditor']/class[@name='ActionType']/field[@name='H2']"
		[Register ("H2")]
		public static global::Com.Even.Mricheditor.ActionType H2 {
			get {
				const string __id = "H2.Lcom/even/mricheditor/ActionType;";
				var __o = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<Com.Even.Mricheditor.ActionType>(__o.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.even.mricheditor']/class[@name='ActionType']/field[@name='H3']"
		[Register ("H3")]
		public static global::Com.Even.Mricheditor.ActionType H3 {
			get {
				const string __id = "H3.Lcom/even/mricheditor/ActionType;";
				var __o = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<Com.Even.Mricheditor.ActionType>(__o.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.even.mricheditor']/class[@name='ActionType']/field[@name='H4']"
		[Register ("H4")]
		public static global::Com.Even.Mricheditor.ActionType H4 {
			get {
				const string __id = "H4.Lcom/even/mricheditor/ActionType;";
				var __o = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<Com.Even.Mricheditor.ActionType>(__o.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.even.mricheditor']/class[@name='ActionType']/field[@name='H5']"
		[Register ("H5")]
		public static global::Com.Even.Mricheditor.ActionType H5 {
			get {
				const string __id = "H5.Lcom/even/mricheditor/ActionType;";
				var __o = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<Com.Even.Mricheditor.ActionType>(__o.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.even.mricheditor']/class[@name='ActionType']/field[@name='H6']"
		[Register ("H6")]
		public static global::Com.Even.Mricheditor.ActionType H6 {
			get {
				const string __id = "H6.Lcom/even/mricheditor/ActionType;";
				var __o = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<Com.Even.Mricheditor.ActionType>(__o.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.even.mricheditor']/class[@name='ActionType']/field[@name='IMAGE']"
		[Register ("IMAGE")]
		public static global::Com.Even.Mricheditor.ActionType Image {
			get {
				const string __id = "IMAGE.Lcom/even/mricheditor/ActionType;";
				var __o = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<Com.Even.Mricheditor.ActionType>(__o.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.even.mricheditor']/class[@name='ActionType']/field[@name='INDENT']"
		[Register ("INDENT")]
		public static global::Com.Even.Mricheditor.ActionType Indent {
			get {
				const string __id = "INDENT.Lcom/even/mricheditor/ActionType;";
				var __o = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<Com.Even.Mricheditor.ActionType>(__o.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.even.mricheditor']/class[@name='ActionType']/field[@name='ITALIC']"
		[Register ("ITALIC")]
		public static global::Com.Even.Mricheditor.ActionType Italic {
			get {
				const string __id = "ITALIC.Lcom/even/mricheditor/ActionType;";
				var __o = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<Com.Even.Mricheditor.ActionType>(__o.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.even.mricheditor']/class[@name='ActionType']/field[@name='JUSTIFY_CENTER']"
		[Register ("JUSTIFY_CENTER")]
		public static global::Com.Even.Mricheditor.ActionType JustifyCenter {
			get {
				// The descriptor after the dot must match the Java field's declared type exactly.
				// A field with the right name but a different recorded type cannot be resolved,
				// and that failure appears on the first read of this property.
				const string __id = "JUSTIFY_CENTER.Lcom/even/mricheditor/ActionType;";
				var __o = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<Com.Even.Mricheditor.ActionType>(__o.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.even.mricheditor']/class[@name='ActionType']/field[@name='JUSTIFY_FULL']"
		[Register ("JUSTIFY_FULL")]
		public static global::Com.Even.Mricheditor.ActionType JustifyFull {
			get {
				const string __id = "JUSTIFY_FULL.Lcom/even/mricheditor/ActionType;";
				var __o = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<Com.Even.Mricheditor.ActionType>(__o.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.even.mricheditor']/class[@name='ActionType']/field[@name='JUSTIFY_LEFT']"
		[Register ("JUSTIFY_LEFT")]
		public static global::Com.Even.Mricheditor.ActionType JustifyLeft {
			get {
				const string __id = "JUSTIFY_LEFT.Lcom/even/mricheditor/ActionType;";
				var __o = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<Com.Even.Mricheditor.ActionType>(__o.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.even.mricheditor']/class[@name='ActionType']/field[@name='JUSTIFY_RIGHT']"
		[Register ("JUSTIFY_RIGHT")]
		public static global::Com.Even.Mricheditor.ActionType JustifyRight {
			get {
				const string __id = "JUSTIFY_RIGHT.Lcom/even/mricheditor/ActionType;";
				var __o = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<Com.Even.Mricheditor.ActionType>(__o.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.even.mricheditor']/class[@name='ActionType']/field[@name='LINE']"
		[Register ("LINE")]
		public static global::Com.Even.Mricheditor.ActionType Line {
			get {
				const string __id = "LINE.Lcom/even/mricheditor/ActionType;";
				var __o = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<Com.Even.Mricheditor.ActionType>(__o.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.even.mricheditor']/class[@name='ActionType']/field[@name='LINE_HEIGHT']"
		[Register ("LINE_HEIGHT")]
		public static global::Com.Even.Mricheditor.ActionType LineHeight {
			get {
				const string __id = "LINE_HEIGHT.Lcom/even/mricheditor/ActionType;";
				var __o = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<Com.Even.Mricheditor.ActionType>(__o.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.even.mricheditor']/class[@name='ActionType']/field[@name='LINK']"
		[Register ("LINK")]
		public static global::Com.Even.Mricheditor.ActionType Link {
			get {
				const string __id = "LINK.Lcom/even/mricheditor/ActionType;";
				var __o = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<Com.Even.Mricheditor.ActionType>(__o.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.even.mricheditor']/class[@name='ActionType']/field[@name='NONE']"
		[Register ("NONE")]
		public static global::Com.Even.Mricheditor.ActionType None {
			get {
				const string __id = "NONE.Lcom/even/mricheditor/ActionType;";
				var __o = _members.StaticFields.GetObjectValue (__id);
				// `None` is an ordinary Java constant reached through a static field like the
				// others, not a null reference. Code that means "no action" should therefore use
				// this value, not null.
				return global::Java.Lang.Object.GetObject<Com.Even.Mricheditor.ActionType>(__o.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.even.mricheditor']/class[@name='ActionType']/field[@name='NORMAL']"
		[Register ("NORMAL")]
		public static global::Com.Even.Mricheditor.ActionType Normal {
			get {
				const string __id = "NORMAL.Lcom/even/mricheditor/ActionType;";
				var __o = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<Com.Even.Mricheditor.ActionType>(__o.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.even.mricheditor']/class[@name='ActionType']/field[@name='ORDERED']"
		[Register ("ORDERED")]
		public static global::Com.Even.Mricheditor.ActionType Ordered {
			get {
				const string __id = "ORDERED.Lcom/even/mricheditor/ActionType;";
				var __o = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<Com.Even.Mricheditor.ActionType>(__o.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.even.mricheditor']/class[@name='ActionType']/field[@name='OUTDENT']"
		[Register ("OUTDENT")]
		public static global::Com.Even.Mricheditor.ActionType Outdent {
			get {
				const string __id = "OUTDENT.Lcom/even/mricheditor/ActionType;";
				var __o = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<Com.Even.Mricheditor.ActionType>(__o.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.even.mricheditor']/class[@name='ActionType']/field[@name='SIZE']"
		[Register ("SIZE")]
		public static global::Com.Even.Mricheditor.ActionType Size {
			get {
				const string __id = "SIZE.Lcom/even/mricheditor/ActionType;";
				var __o = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<Com.Even.Mricheditor.ActionType>(__o.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.even.mricheditor']/class[@name='ActionType']/field[@name='STRIKETHROUGH']"
		[Register ("STRIKETHROUGH")]
		public static global::Com.Even.Mricheditor.ActionType Strikethrough {
			get {
				const string __id = "STRIKETHROUGH.Lcom/even/mricheditor/ActionType;";
				var __o = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<Com.Even.Mricheditor.ActionType>(__o.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.even.mricheditor']/class[@name='ActionType']/field[@name='SUBSCRIPT']"
		[Register ("SUBSCRIPT")]
		public static global::Com.Even.Mricheditor.ActionType Subscript {
			get {
				const string __id = "SUBSCRIPT.Lcom/even/mricheditor/ActionType;";
				var __o = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<Com.Even.Mricheditor.ActionType>(__o.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.even.mricheditor']/class[@name='ActionType']/field[@name='SUPERSCRIPT']"
		[Register ("SUPERSCRIPT")]
		public static global::Com.Even.Mricheditor.ActionType Superscript {
			get {
				const string __id = "SUPERSCRIPT.Lcom/even/mricheditor/ActionType;";
				var __o = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<Com.Even.Mricheditor.ActionType>(__o.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.even.mricheditor']/class[@name='ActionType']/field[@name='TABLE']"
		[Register ("TABLE")]
		public static global::Com.Even.Mricheditor.ActionType Table {
			get {
				const string __id = "TABLE.Lcom/even/mricheditor/ActionType;";
				var __o = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<Com.Even.Mricheditor.ActionType>(__o.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.even.mricheditor']/class[@name='ActionType']/field[@name='UNDERLINE']"
		[Register ("UNDERLINE")]
		public static global::Com.Even.Mricheditor.ActionType Underline {
			get {
				const string __id = "UNDERLINE.Lcom/even/mricheditor/ActionType;";
				var __o = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<Com.Even.Mricheditor.ActionType>(__o.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.even.mricheditor']/class[@name='ActionType']/field[@name='UNORDERED']"
		[Register ("UNORDERED")]
		public static global::Com.Even.Mricheditor.ActionType Unordered {
			get {
				const string __id = "UNORDERED.Lcom/even/mricheditor/ActionType;";
				// A constant added to the Java enum has no property here until a getter with the
				// matching field name and descriptor is written. `Values` and `ValueOf` still
				// reach it because they go through the Java class.
				var __o = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<Com.Even.Mricheditor.ActionType>(__o.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.even.mricheditor']/class[@name='ActionType']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/even/mricheditor/ActionType;", "")]
		public static unsafe new global::Com.Even.Mricheditor.ActionType[] Values ()
		{
			// The signature `()[L...;` declares no parameters and an array of this enum as the
			// result. Java's `values()` builds a new array on each call, in the order the
			// constants are declared in Java.
			const string __id = "values.()[Lcom/even/mricheditor/ActionType;";

			try {
				// A null argument pointer is passed because the method takes no parameters.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// `GetArray` converts the Java array into a managed array whose element type is
				// `ActionType`, wrapping each element. `TransferLocalRef` releases the array's
				// local reference once it has been read. The cast is needed because `GetArray` is
				// typed to return a general `Array`.
				return (global::Com.Even.Mricheditor.ActionType[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef, typeof (global::Com.Even.Mricheditor.ActionType));
			} finally {
			}
		}
	}
}
