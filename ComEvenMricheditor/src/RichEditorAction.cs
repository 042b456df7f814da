/*
 * Exposes the Java class com/even/mricheditor/RichEditorAction to managed code, so C# can call its
 * editor commands and Java can call back into managed overrides of them. Each command has three
 * parts. A public virtual method packs its arguments into JNI values and invokes the Java method
 * by name and signature through the shared _members table. A static n_ callback, which Java
 * reaches, finds the managed peer and calls that virtual method. A Get...Handler method, named in
 * the Register attribute, builds the callback's delegate once and caches it in a static cb_ field.
 * Every call needs _members, which is set up when the type initializes, and a Java handle, which
 * one of the two constructors supplies.
 */
using System;
using Android.Runtime;
using Android.Webkit;
using Java.Interop;
using Java.Lang;

namespace Com.Even.Mricheditor
{
    /// <summary>
    /// Maps this type onto the existing Java class of that name. DoNotGenerateAcw = true means no
    /// separate Java wrapper class is produced for this type itself, because the named Java class
    /// already exists.
    /// </summary>
    [Register("com/even/mricheditor/RichEditorAction", DoNotGenerateAcw = true)]
    public class RichEditorAction : Java.Lang.Object
    {
        /// <summary>
        /// The raw JNI class reference held by _members. The new modifier hides the inherited
        /// member of the same name, so internal code that asks for class_ref gets this Java class
        /// and not java.lang.Object.
        /// </summary>
        internal static new IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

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
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Used when the runtime wraps a Java instance that already exists, for example when a
        /// GetObject call in an n_ callback finds no managed peer yet. The transfer argument says
        /// whether this wrapper takes ownership of javaReference.
        /// </summary>
        protected RichEditorAction (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        /// <summary>
        /// Binds this constructor to the Java constructor that takes a WebView. The empty third
        /// argument means Java has no handler through which to reach a managed override of the
        /// constructor.
        /// </summary>
        [Register (".ctor", "(Landroid/webkit/WebView;)V", "")]
        public unsafe RichEditorAction (global::Android.Webkit.WebView? webView) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // JNI signature of one WebView argument and a void return. StartCreateInstance and
            // FinishCreateInstance both use it, so they resolve the same Java constructor.
            const string __id = "(Landroid/webkit/WebView;)V";

            // A nonzero handle means a Java object is already attached to this instance. Creating
            // another here would give one managed object two Java objects, so the existing one is
            // kept and the method returns.
            if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
                return;

            try {
                // Holds the single constructor argument on the stack. It lives only for this call,
                // so it must not be stored or escape the method.
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // A null webView is sent as a zero reference, which Java receives as null.
                // Otherwise only the wrapper's raw handle is passed, not the managed object.
                __args [0] = new JniArgumentValue (webView == null ? IntPtr.Zero : ((global::Java.Lang.Object) webView).Handle);
                // Passes the runtime type rather than typeof(RichEditorAction). This lets a
                // managed subclass get an instance of its own Java class and not a plain
                // RichEditorAction.
                var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
                // Gives this wrapper the local reference that StartCreateInstance returned, as its
                // own handle. This must run before FinishCreateInstance, which receives this
                // object and works on its handle.
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                // Completes construction by running the Java constructor with the same argument
                // block used to start it.
                _members.InstanceMethods.FinishCreateInstance (__id, this, __args);
            } finally {
                // Only webView's raw handle was read above. Keeping the managed wrapper reachable
                // until this point stops it from being collected, and its Java reference released,
                // while the constructor still uses that handle.
                GC.KeepAlive (webView);
            }
        }

        /// <summary>
        /// Each cb_ field caches the delegate for one Java-to-managed callback. It starts null and
        /// is filled on the first handler request. Because the field is static, one delegate serves
        /// every instance. Each field name spells out its method's JNI parameter types, here a
        /// single java.lang.String.
        /// </summary>
        static Delegate cb_backColor_Ljava_lang_String_;
        static Delegate cb_bold;
        static Delegate cb_codeView;
        static Delegate cb_createLink_Ljava_lang_String_Ljava_lang_String_;
        static Delegate cb_disable;
        static Delegate cb_enable;
        static Delegate cb_focus;
        static Delegate cb_fontName_Ljava_lang_String_;
        /// <summary>
        /// The trailing D mirrors the double parameter in the (D)V signature of fontSize.
        /// </summary>
        static Delegate cb_fontSize_D;
        static Delegate cb_foreColor_Ljava_lang_String_;
        static Delegate cb_formatBlockCode;
        static Delegate cb_formatBlockquote;
        static Delegate cb_formatH1;
        static Delegate cb_formatH2;
        static Delegate cb_formatH3;
        static Delegate cb_formatH4;
        static Delegate cb_formatH5;
        static Delegate cb_formatH6;
        static Delegate cb_formatPara;
        static Delegate cb_indent;
        static Delegate cb_insertHorizontalRule;
        static Delegate cb_insertHtml_Ljava_lang_String_;
        static Delegate cb_insertImageData_Ljava_lang_String_Ljava_lang_String_;
        static Delegate cb_insertImageUrl_Ljava_lang_String_;
        static Delegate cb_insertOrderedList;
        /// <summary>
        /// The trailing II mirrors the two int parameters of insertTable.
        /// </summary>
        static Delegate cb_insertTable_II;
        static Delegate cb_insertText_Ljava_lang_String_;
        static Delegate cb_insertUnorderedList;
        static Delegate cb_italic;
        static Delegate cb_justifyCenter;
        static Delegate cb_justifyFull;
        static Delegate cb_justifyLeft;
        static Delegate cb_justifyRight;
        static Delegate cb_lineHeight_D;
        static Delegate cb_outdent;
        static Delegate cb_redo;
        /// <summary>
        /// The long name encodes both parameter types of refreshHtml: a RichEditorCallback and its
        /// nested OnGetHtmlListener.
        /// </summary>
        static Delegate cb_refreshHtml_Lcom_even_mricheditor_RichEditorCallback_Lcom_even_mricheditor_RichEditorCallback_OnGetHtmlListener_;
        static Delegate cb_strikethrough;
        static Delegate cb_subscript;
        static Delegate cb_superscript;
        static Delegate cb_underline;
        static Delegate cb_undo;
        static Delegate cb_unlink;
        #pragma warning disable 0169

        /// <summary>
        /// The runtime finds this method through the third argument of the Register attribute on
        /// BackColor. It uses the returned delegate as the native code behind Java's backColor when
        /// a managed override has to be reachable from Java.
        /// </summary>
        static Delegate GetBackColor_Ljava_lang_String_Handler ()
        {
            // The delegate is built only once. The static field then keeps it referenced, so it is
            // not collected while Java may still call through it. The cast fixes the shape:
            // environment, receiver and one object reference, with a void return.
            if (cb_backColor_Ljava_lang_String_ == null)
                cb_backColor_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_BackColor_Ljava_lang_String_);
            return cb_backColor_Ljava_lang_String_;
        }

        /// <summary>
        /// Entry point Java calls. jnienv is the JNI environment, native__this is the receiver, and
        /// native_color is a java.lang.String reference.
        /// </summary>
        static void n_BackColor_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_color)
        {
            // Looks up or creates the managed peer for the receiver. DoNotTransfer leaves the
            // reference owned by the JNI caller, so it is not released here.
            RichEditorAction __this = global::Java.Lang.Object.GetObject<RichEditorAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Converts the Java string to a .NET string and leaves the incoming reference alone.
            // The ! operator only silences nullable warnings; it performs no runtime check.
            string? color = Android.Runtime.JNIEnv.GetString (native_color, JniHandleOwnership.DoNotTransfer)!;
            // A virtual call, so if a managed subclass overrides BackColor, its override runs.
            __this.BackColor (color);
        }

        /// <summary>
        /// Binds to Java backColor with signature (Ljava/lang/String;)V: one String parameter and a
        /// void return. The third argument names the handler that supplies the callback delegate.
        /// </summary>
        [Register ("backColor", "(Ljava/lang/String;)V", "GetBackColor_Ljava_lang_String_Handler")]
        public virtual unsafe void BackColor (string? color)
        {
            // Creates a Java string as a local reference that this method owns until the finally
            // block releases it.
            IntPtr native_color = JNIEnv.NewString (color);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_color);
                // The lookup key is the Java name, a dot, then the JNI signature. The method ID is
                // resolved on first use and then cached in _members. If the runtime type is
                // exactly RichEditorAction, the call dispatches virtually. For a managed subclass,
                // it calls this Java class's method non-virtually, so a Java override that routes
                // back into managed code does not recurse.
                _members.InstanceMethods.InvokeVirtualVoidMethod ("backColor.(Ljava/lang/String;)V", this, __args);
            } finally {
                // Runs even if the Java call throws. Without it, each call from managed code would
                // leave a slot used in the JNI local reference table, and a long managed loop
                // could exhaust that table.
                JNIEnv.DeleteLocalRef (native_color);
            }
        }


        /// <summary>
        /// Same caching pattern as above, but the delegate shape carries only the environment and
        /// receiver, matching a Java method with no parameters.
        /// </summary>
        static Delegate GetBoldHandler ()
        {
            if (cb_bold == null)
                cb_bold = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Bold);
            return cb_bold;
        }

        /// <summary>
        /// Nothing to convert. The callback resolves the peer and dispatches straight to the
        /// virtual Bold.
        /// </summary>
        static void n_Bold (IntPtr jnienv, IntPtr native__this)
        {
            global::Java.Lang.Object.GetObject<RichEditorAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Bold ();
        }

        [Register ("bold", "()V", "GetBoldHandler")]
        public virtual unsafe void Bold ()
        {
            // With no parameters, a null argument pointer is passed and no Java references are
            // created, so no cleanup block is needed.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("bold.()V", this, null);
        }


        static Delegate GetCodeViewHandler ()
        {
            // First call creates the delegate for codeView; later calls return the same instance.
            if (cb_codeView == null)
                cb_codeView = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_CodeView);
            return cb_codeView;
        }

        static void n_CodeView (IntPtr jnienv, IntPtr native__this)
        {
            // Resolves the peer without taking ownership of native__this and forwards to CodeView.
            global::Java.Lang.Object.GetObject<RichEditorAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).CodeView ();
        }

        [Register ("codeView", "()V", "GetCodeViewHandler")]
        public virtual unsafe void CodeView ()
        {
            // A Java exception thrown by codeView surfaces here as a managed exception once the
            // call returns.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("codeView.()V", this, null);
        }


        static Delegate GetCreateLink_Ljava_lang_String_Ljava_lang_String_Handler ()
        {
            // Uses the two-reference delegate shape, matching the pair of String parameters in
            // createLink's signature.
            if (cb_createLink_Ljava_lang_String_Ljava_lang_String_ == null)
                cb_createLink_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_CreateLink_Ljava_lang_String_Ljava_lang_String_);
            return cb_createLink_Ljava_lang_String_Ljava_lang_String_;
        }

        static void n_CreateLink_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_linkText, IntPtr native_linkUrl)
        {
            RichEditorAction __this = global::Java.Lang.Object.GetObject<RichEditorAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Both strings are read with DoNotTransfer, because the references still belong to the
            // JNI frame that called in.
            string? linkText = Android.Runtime.JNIEnv.GetString (native_linkText, JniHandleOwnership.DoNotTransfer)!;
            string? linkUrl = Android.Runtime.JNIEnv.GetString (native_linkUrl, JniHandleOwnership.DoNotTransfer)!;
            // Arguments keep their Java order: link text first, then URL.
            __this.CreateLink (linkText, linkUrl);
        }

        [Register ("createLink", "(Ljava/lang/String;Ljava/lang/String;)V", "GetCreateLink_Ljava_lang_String_Ljava_lang_String_Handler")]
        public virtual unsafe void CreateLink (string? linkText, string? linkUrl)
        {
            // Two local references are created here, and both are released in the finally block
            // below.
            IntPtr native_linkText = JNIEnv.NewString (linkText);
            IntPtr native_linkUrl = JNIEnv.NewString (linkUrl);
            try {
                // Two slots. Their order must match (Ljava/lang/String;Ljava/lang/String;):
                // swapping them would send the URL as the text, with no error raised.
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue (native_linkText);
                __args [1] = new JniArgumentValue (native_linkUrl);
                _members.InstanceMethods.InvokeVirtualVoidMethod ("createLink.(Ljava/lang/String;Ljava/lang/String;)V", this, __args);
            } finally {
                // Both references are released whether or not createLink throws.
                JNIEnv.DeleteLocalRef (native_linkText);
                JNIEnv.DeleteLocalRef (native_linkUrl);
            }
        }


        static Delegate GetDisableHandler ()
        {
            // Disable and Enable each have their own cached delegate, handler, callback and
            // method.
            if (cb_disable == null)
                cb_disable = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Disable);
            return cb_disable;
        }

        static void n_Disable (IntPtr jnienv, IntPtr native__this)
        {
            // Forwards to Disable. This class keeps no field recording whether the editor is
            // enabled, so that state exists only on the Java side, if anywhere.
            global::Java.Lang.Object.GetObject<RichEditorAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Disable ();
        }

        [Register ("disable", "()V", "GetDisableHandler")]
        public virtual unsafe void Disable ()
        {
            // Calls Java disable with no arguments.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("disable.()V", this, null);
        }


        static Delegate GetEnableHandler ()
        {
            // Lazily creates the delegate for enable.
            if (cb_enable == null)
                cb_enable = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Enable);
            return cb_enable;
        }

        static void n_Enable (IntPtr jnienv, IntPtr native__this)
        {
            // Resolves the peer and dispatches to the virtual Enable.
            global::Java.Lang.Object.GetObject<RichEditorAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Enable ();
        }

        [Register ("enable", "()V", "GetEnableHandler")]
        public virtual unsafe void Enable ()
        {
            // Calls Java enable with no arguments. Calling it repeatedly just repeats the Java
            // call, since nothing is checked on this side.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("enable.()V", this, null);
        }


        static Delegate GetFocusHandler ()
        {
            // Lazily creates the delegate that Java's focus uses to reach a managed override.
            if (cb_focus == null)
                cb_focus = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Focus);
            return cb_focus;
        }

        static void n_Focus (IntPtr jnienv, IntPtr native__this)
        {
            // Forwards to Focus on the resolved peer.
            global::Java.Lang.Object.GetObject<RichEditorAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Focus ();
        }

        [Register ("focus", "()V", "GetFocusHandler")]
        public virtual unsafe void Focus ()
        {
            // Calls Java focus with no arguments.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("focus.()V", this, null);
        }


        static Delegate GetFontName_Ljava_lang_String_Handler ()
        {
            // One-reference delegate shape for fontName's single String parameter.
            if (cb_fontName_Ljava_lang_String_ == null)
                cb_fontName_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_FontName_Ljava_lang_String_);
            return cb_fontName_Ljava_lang_String_;
        }

        static void n_FontName_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_fontName)
        {
            RichEditorAction __this = global::Java.Lang.Object.GetObject<RichEditorAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The font name arrives as a Java String and is converted before the virtual call.
            string? fontName = Android.Runtime.JNIEnv.GetString (native_fontName, JniHandleOwnership.DoNotTransfer)!;
            __this.FontName (fontName);
        }

        [Register ("fontName", "(Ljava/lang/String;)V", "GetFontName_Ljava_lang_String_Handler")]
        public virtual unsafe void FontName (string? fontName)
        {
            // Local reference to the font name, released in the finally block.
            IntPtr native_fontName = JNIEnv.NewString (fontName);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_fontName);
                // Invokes Java fontName with the single String argument.
                _members.InstanceMethods.InvokeVirtualVoidMethod ("fontName.(Ljava/lang/String;)V", this, __args);
            } finally {
                // Releases the font name's local reference.
                JNIEnv.DeleteLocalRef (native_fontName);
            }
        }


        static Delegate GetFontSize_DHandler ()
        {
            // The delegate shape carries a double after the environment and receiver, matching
            // (D)V.
            if (cb_fontSize_D == null)
                cb_fontSize_D = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPD_V) n_FontSize_D);
            return cb_fontSize_D;
        }

        /// <summary>
        /// The double arrives by value, so unlike the String callbacks there is nothing to look up
        /// or release. The parameter name foreSize is the one used throughout this method.
        /// </summary>
        static void n_FontSize_D (IntPtr jnienv, IntPtr native__this, double foreSize)
        {
            global::Java.Lang.Object.GetObject<RichEditorAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).FontSize (foreSize);
        }

        [Register ("fontSize", "(D)V", "GetFontSize_DHandler")]
        public virtual unsafe void FontSize (double foreSize)
        {
            // A primitive creates no Java reference, so no try/finally is needed. For example,
            // FontSize(14.5) places 14.5 in the one slot as a jdouble and then calls
            // fontSize.(D)V.
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue (foreSize);
            _members.InstanceMethods.InvokeVirtualVoidMethod ("fontSize.(D)V", this, __args);
        }


        static Delegate GetForeColor_Ljava_lang_String_Handler ()
        {
            // Same shape as backColor, but bound to the separate Java method foreColor.
            if (cb_foreColor_Ljava_lang_String_ == null)
                cb_foreColor_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_ForeColor_Ljava_lang_String_);
            return cb_foreColor_Ljava_lang_String_;
        }

        static void n_ForeColor_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_color)
        {
            RichEditorAction __this = global::Java.Lang.Object.GetObject<RichEditorAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Converts the incoming color string without taking ownership of its reference.
            string? color = Android.Runtime.JNIEnv.GetString (native_color, JniHandleOwnership.DoNotTransfer)!;
            __this.ForeColor (color);
        }

        [Register ("foreColor", "(Ljava/lang/String;)V", "GetForeColor_Ljava_lang_String_Handler")]
        public virtual unsafe void ForeColor (string? color)
        {
            // Local reference for the color string; the finally block below releases it.
            IntPtr native_color = JNIEnv.NewString (color);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_color);
                // Invokes Java foreColor, which is a different method ID from backColor even
                // though the signature is the same.
                _members.InstanceMethods.InvokeVirtualVoidMethod ("foreColor.(Ljava/lang/String;)V", this, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_color);
            }
        }


        static Delegate GetFormatBlockCodeHandler ()
        {
            // Lazily creates the delegate for formatBlockCode.
            if (cb_formatBlockCode == null)
                cb_formatBlockCode = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_FormatBlockCode);
            return cb_formatBlockCode;
        }

        static void n_FormatBlockCode (IntPtr jnienv, IntPtr native__this)
        {
            // Forwards to FormatBlockCode on the resolved peer.
            global::Java.Lang.Object.GetObject<RichEditorAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).FormatBlockCode ();
        }

        [Register ("formatBlockCode", "()V", "GetFormatBlockCodeHandler")]
        public virtual unsafe void FormatBlockCode ()
        {
            // No arguments; the Java method's name is the only lookup key.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("formatBlockCode.()V", this, null);
        }


        static Delegate GetFormatBlockquoteHandler ()
        {
            // Lazily creates the delegate for formatBlockquote.
            if (cb_formatBlockquote == null)
                cb_formatBlockquote = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_FormatBlockquote);
            return cb_formatBlockquote;
        }

        static void n_FormatBlockquote (IntPtr jnienv, IntPtr native__this)
        {
            // Forwards to FormatBlockquote on the resolved peer.
            global::Java.Lang.Object.GetObject<RichEditorAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).FormatBlockquote ();
        }

        [Register ("formatBlockquote", "()V", "GetFormatBlockquoteHandler")]
        public virtual unsafe void FormatBlockquote ()
        {
            // Calls Java formatBlockquote with no arguments.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("formatBlockquote.()V", this, null);
        }


        static Delegate GetFormatH1Handler ()
        {
            // Each heading level, H1 through H6, has its own field, handler, callback and method.
            // No shared method takes the level as a parameter.
            if (cb_formatH1 == null)
                cb_formatH1 = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_FormatH1);
            return cb_formatH1;
        }

        static void n_FormatH1 (IntPtr jnienv, IntPtr native__this)
        {
            // Forwards to FormatH1 on the resolved peer.
            global::Java.Lang.Object.GetObject<RichEditorAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).FormatH1 ();
        }

        [Register ("formatH1", "()V", "GetFormatH1Handler")]
        public virtual unsafe void FormatH1 ()
        {
            // The Register string must match the Java name exactly. Changing it makes method
            // lookup fail on the first call, while renaming the C# method alone does not.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("formatH1.()V", this, null);
        }


        static Delegate GetFormatH2Handler ()
        {
            // Lazily creates the delegate for formatH2.
            if (cb_formatH2 == null)
                cb_formatH2 = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_FormatH2);
            return cb_formatH2;
        }

        static void n_FormatH2 (IntPtr jnienv, IntPtr native__this)
        {
            // Forwards to FormatH2.
            global::Java.Lang.Object.GetObject<RichEditorAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).FormatH2 ();
        }

        [Register ("formatH2", "()V", "GetFormatH2Handler")]
        public virtual unsafe void FormatH2 ()
        {
            // Calls Java formatH2.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("formatH2.()V", this, null);
        }


        static Delegate GetFormatH3Handler ()
        {
            // Lazily creates the delegate for formatH3.
            if (cb_formatH3 == null)
                cb_formatH3 = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_FormatH3);
            return cb_formatH3;
        }

        static void n_FormatH3 (IntPtr jnienv, IntPtr native__this)
        {
            // Forwards to FormatH3.
            global::Java.Lang.Object.GetObject<RichEditorAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).FormatH3 ();
        }

        [Register ("formatH3", "()V", "GetFormatH3Handler")]
        public virtual unsafe void FormatH3 ()
        {
            // Calls Java formatH3.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("formatH3.()V", this, null);
        }


        static Delegate GetFormatH4Handler ()
        {
            // Lazily creates the delegate for formatH4.
            if (cb_formatH4 == null)
                cb_formatH4 = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_FormatH4);
            return cb_formatH4;
        }

        static void n_FormatH4 (IntPtr jnienv, IntPtr native__this)
        {
            // Forwards to FormatH4.
            global::Java.Lang.Object.GetObject<RichEditorAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).FormatH4 ();
        }

        [Register ("formatH4", "()V", "GetFormatH4Handler")]
        public virtual unsafe void FormatH4 ()
        {
            // Calls Java formatH4.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("formatH4.()V", this, null);
        }


        static Delegate GetFormatH5Handler ()
        {
            // Lazily creates the delegate for formatH5.
            if (cb_formatH5 == null)
                cb_formatH5 = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_FormatH5);
            return cb_formatH5;
        }

        static void n_FormatH5 (IntPtr jnienv, IntPtr native__this)
        {
            // Forwards to FormatH5.
            global::Java.Lang.Object.GetObject<RichEditorAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).FormatH5 ();
        }

        [Register ("formatH5", "()V", "GetFormatH5Handler")]
        public virtual unsafe void FormatH5 ()
        {
            // Calls Java formatH5.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("formatH5.()V", this, null);
        }


        static Delegate GetFormatH6Handler ()
        {
            // Lazily creates the delegate for formatH6.
            if (cb_formatH6 == null)
                cb_formatH6 = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_FormatH6);
            return cb_formatH6;
        }

        static void n_FormatH6 (IntPtr jnienv, IntPtr native__this)
        {
            // Forwards to FormatH6.
            global::Java.Lang.Object.GetObject<RichEditorAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).FormatH6 ();
        }

        [Register ("formatH6", "()V", "GetFormatH6Handler")]
        public virtual unsafe void FormatH6 ()
        {
            // Calls Java formatH6.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("formatH6.()V", this, null);
        }


        static Delegate GetFormatParaHandler ()
        {
            // Lazily creates the delegate for formatPara.
            if (cb_formatPara == null)
                cb_formatPara = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_FormatPara);
            return cb_formatPara;
        }

        static void n_FormatPara (IntPtr jnienv, IntPtr native__this)
        {
            // Forwards to FormatPara on the resolved peer.
            global::Java.Lang.Object.GetObject<RichEditorAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).FormatPara ();
        }

        [Register ("formatPara", "()V", "GetFormatParaHandler")]
        public virtual unsafe void FormatPara ()
        {
            // Calls Java formatPara with no arguments.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("formatPara.()V", this, null);
        }


        static Delegate GetIndentHandler ()
        {
            // Lazily creates the delegate for indent; outdent has its own, further below.
            if (cb_indent == null)
                cb_indent = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Indent);
            return cb_indent;
        }

        static void n_Indent (IntPtr jnienv, IntPtr native__this)
        {
            // Forwards to Indent.
            global::Java.Lang.Object.GetObject<RichEditorAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Indent ();
        }

        [Register ("indent", "()V", "GetIndentHandler")]
        public virtual unsafe void Indent ()
        {
            // Calls Java indent. Each call is a separate Java invocation, with no count kept here.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("indent.()V", this, null);
        }


        static Delegate GetInsertHorizontalRuleHandler ()
        {
            // Lazily creates the delegate for insertHorizontalRule.
            if (cb_insertHorizontalRule == null)
                cb_insertHorizontalRule = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_InsertHorizontalRule);
            return cb_insertHorizontalRule;
        }

        static void n_InsertHorizontalRule (IntPtr jnienv, IntPtr native__this)
        {
            // Forwards to InsertHorizontalRule.
            global::Java.Lang.Object.GetObject<RichEditorAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).InsertHorizontalRule ();
        }

        [Register ("insertHorizontalRule", "()V", "GetInsertHorizontalRuleHandler")]
        public virtual unsafe void InsertHorizontalRule ()
        {
            // Calls Java insertHorizontalRule with no arguments.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("insertHorizontalRule.()V", this, null);
        }


        static Delegate GetInsertHtml_Ljava_lang_String_Handler ()
        {
            // One-reference delegate shape for insertHtml's String parameter.
            if (cb_insertHtml_Ljava_lang_String_ == null)
                cb_insertHtml_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_InsertHtml_Ljava_lang_String_);
            return cb_insertHtml_Ljava_lang_String_;
        }

        static void n_InsertHtml_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_html)
        {
            RichEditorAction __this = global::Java.Lang.Object.GetObject<RichEditorAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The markup is converted as-is; this layer neither inspects nor alters its content.
            string? html = Android.Runtime.JNIEnv.GetString (native_html, JniHandleOwnership.DoNotTransfer)!;
            __this.InsertHtml (html);
        }

        [Register ("insertHtml", "(Ljava/lang/String;)V", "GetInsertHtml_Ljava_lang_String_Handler")]
        public virtual unsafe void InsertHtml (string? html)
        {
            // The whole markup string becomes a single Java String local reference.
            IntPtr native_html = JNIEnv.NewString (html);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_html);
                _members.InstanceMethods.InvokeVirtualVoidMethod ("insertHtml.(Ljava/lang/String;)V", this, __args);
            } finally {
                // Releases the markup's local reference even if insertHtml throws.
                JNIEnv.DeleteLocalRef (native_html);
            }
        }


        static Delegate GetInsertImageData_Ljava_lang_String_Ljava_lang_String_Handler ()
        {
            // Two-reference delegate shape for insertImageData's pair of Strings.
            if (cb_insertImageData_Ljava_lang_String_Ljava_lang_String_ == null)
                cb_insertImageData_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_InsertImageData_Ljava_lang_String_Ljava_lang_String_);
            return cb_insertImageData_Ljava_lang_String_Ljava_lang_String_;
        }

        static void n_InsertImageData_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_fileName, IntPtr native_base64Str)
        {
            RichEditorAction __this = global::Java.Lang.Object.GetObject<RichEditorAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Both strings are converted in Java order, file name first and then the base64 text,
            // before the virtual call.
            string? fileName = Android.Runtime.JNIEnv.GetString (native_fileName, JniHandleOwnership.DoNotTransfer)!;
            string? base64Str = Android.Runtime.JNIEnv.GetString (native_base64Str, JniHandleOwnership.DoNotTransfer)!;
            __this.InsertImageData (fileName, base64Str);
        }

        [Register ("insertImageData", "(Ljava/lang/String;Ljava/lang/String;)V", "GetInsertImageData_Ljava_lang_String_Ljava_lang_String_Handler")]
        public virtual unsafe void InsertImageData (string? fileName, string? base64Str)
        {
            // Two local references are created. Their order in the argument block below decides
            // which Java parameter receives which value.
            IntPtr native_fileName = JNIEnv.NewString (fileName);
            IntPtr native_base64Str = JNIEnv.NewString (base64Str);
            try {
                // Slot 0 is the file name and slot 1 the base64 text, matching the signature's
                // parameter order.
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue (native_fileName);
                __args [1] = new JniArgumentValue (native_base64Str);
                _members.InstanceMethods.InvokeVirtualVoidMethod ("insertImageData.(Ljava/lang/String;Ljava/lang/String;)V", this, __args);
            } finally {
                // Both references are released in the finally block, so a failing call leaves
                // neither behind.
                JNIEnv.DeleteLocalRef (native_fileName);
                JNIEnv.DeleteLocalRef (native_base64Str);
            }
        }


        static Delegate GetInsertImageUrl_Ljava_lang_String_Handler ()
        {
            // One-reference delegate shape for insertImageUrl.
            if (cb_insertImageUrl_Ljava_lang_String_ == null)
                cb_insertImageUrl_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_InsertImageUrl_Ljava_lang_String_);
            return cb_insertImageUrl_Ljava_lang_String_;
        }

        static void n_InsertImageUrl_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_imageUrl)
        {
            RichEditorAction __this = global::Java.Lang.Object.GetObject<RichEditorAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Converts the URL string without taking ownership of its reference.
            string? imageUrl = Android.Runtime.JNIEnv.GetString (native_imageUrl, JniHandleOwnership.DoNotTransfer)!;
            __this.InsertImageUrl (imageUrl);
        }

        [Register ("insertImageUrl", "(Ljava/lang/String;)V", "GetInsertImageUrl_Ljava_lang_String_Handler")]
        public virtual unsafe void InsertImageUrl (string? imageUrl)
        {
            // Local reference for the URL, released below.
            IntPtr native_imageUrl = JNIEnv.NewString (imageUrl);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_imageUrl);
                _members.InstanceMethods.InvokeVirtualVoidMethod ("insertImageUrl.(Ljava/lang/String;)V", this, __args);
            } finally {
                // Releases the URL's local reference.
                JNIEnv.DeleteLocalRef (native_imageUrl);
            }
        }


        static Delegate GetInsertOrderedListHandler ()
        {
            // Lazily creates the delegate for insertOrderedList.
            if (cb_insertOrderedList == null)
                cb_insertOrderedList = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_InsertOrderedList);
            return cb_insertOrderedList;
        }

        static void n_InsertOrderedList (IntPtr jnienv, IntPtr native__this)
        {
            // Forwards to InsertOrderedList.
            global::Java.Lang.Object.GetObject<RichEditorAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).InsertOrderedList ();
        }

        [Register ("insertOrderedList", "()V", "GetInsertOrderedListHandler")]
        public virtual unsafe void InsertOrderedList ()
        {
            // Calls Java insertOrderedList with no arguments.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("insertOrderedList.()V", this, null);
        }


        static Delegate GetInsertTable_IIHandler ()
        {
            // The delegate shape carries two ints after the environment and receiver, matching
            // (II)V.
            if (cb_insertTable_II == null)
                cb_insertTable_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_V) n_InsertTable_II);
            return cb_insertTable_II;
        }

        static void n_InsertTable_II (IntPtr jnienv, IntPtr native__this, int colCount, int rowCount)
        {
            // Both ints arrive by value and are forwarded in the same order: columns first, then
            // rows.
            global::Java.Lang.Object.GetObject<RichEditorAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).InsertTable (colCount, rowCount);
        }

        [Register ("insertTable", "(II)V", "GetInsertTable_IIHandler")]
        public virtual unsafe void InsertTable (int colCount, int rowCount)
        {
            // Primitives only, so there is no reference to release. For example, InsertTable(3, 2)
            // puts 3 in slot 0 and 2 in slot 1, so Java receives colCount 3 and rowCount 2.
            // Swapping the slots would silently swap the dimensions.
            JniArgumentValue* __args = stackalloc JniArgumentValue [2];
            __args [0] = new JniArgumentValue (colCount);
            __args [1] = new JniArgumentValue (rowCount);
            _members.InstanceMethods.InvokeVirtualVoidMethod ("insertTable.(II)V", this, __args);
        }


        static Delegate GetInsertText_Ljava_lang_String_Handler ()
        {
            // One-reference delegate shape for insertText.
            if (cb_insertText_Ljava_lang_String_ == null)
                cb_insertText_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_InsertText_Ljava_lang_String_);
            return cb_insertText_Ljava_lang_String_;
        }

        static void n_InsertText_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_text)
        {
            RichEditorAction __this = global::Java.Lang.Object.GetObject<RichEditorAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Converts the text without taking ownership of its reference.
            string? text = Android.Runtime.JNIEnv.GetString (native_text, JniHandleOwnership.DoNotTransfer)!;
            __this.InsertText (text);
        }

        [Register ("insertText", "(Ljava/lang/String;)V", "GetInsertText_Ljava_lang_String_Handler")]
        public virtual unsafe void InsertText (string? text)
        {
            // Local reference for the text, released in the finally block.
            IntPtr native_text = JNIEnv.NewString (text);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_text);
                _members.InstanceMethods.InvokeVirtualVoidMethod ("insertText.(Ljava/lang/String;)V", this, __args);
            } finally {
                // Releases the text's local reference.
                JNIEnv.DeleteLocalRef (native_text);
            }
        }


        static Delegate GetInsertUnorderedListHandler ()
        {
            // Lazily creates the delegate for insertUnorderedList, which is separate from the
            // ordered-list one.
            if (cb_insertUnorderedList == null)
                cb_insertUnorderedList = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_InsertUnorderedList);
            return cb_insertUnorderedList;
        }

        static void n_InsertUnorderedList (IntPtr jnienv, IntPtr native__this)
        {
            // Forwards to InsertUnorderedList.
            global::Java.Lang.Object.GetObject<RichEditorAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).InsertUnorderedList ();
        }

        [Register ("insertUnorderedList", "()V", "GetInsertUnorderedListHandler")]
        public virtual unsafe void InsertUnorderedList ()
        {
            // Calls Java insertUnorderedList with no arguments.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("insertUnorderedList.()V", this, null);
        }


        static Delegate GetItalicHandler ()
        {
            // Lazily creates the delegate for italic.
            if (cb_italic == null)
                cb_italic = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Italic);
            return cb_italic;
        }

        static void n_Italic (IntPtr jnienv, IntPtr native__this)
        {
            // Forwards to Italic.
            global::Java.Lang.Object.GetObject<RichEditorAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Italic ();
        }

        [Register ("italic", "()V", "GetItalicHandler")]
        public virtual unsafe void Italic ()
        {
            // Calls Java italic with no arguments.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("italic.()V", this, null);
        }


        static Delegate GetJustifyCenterHandler ()
        {
            // Each of the four justify commands has its own cached delegate; they share no
            // parameter.
            if (cb_justifyCenter == null)
                cb_justifyCenter = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_JustifyCenter);
            return cb_justifyCenter;
        }

        static void n_JustifyCenter (IntPtr jnienv, IntPtr native__this)
        {
            // Forwards to JustifyCenter.
            global::Java.Lang.Object.GetObject<RichEditorAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).JustifyCenter ();
        }

        [Register ("justifyCenter", "()V", "GetJustifyCenterHandler")]
        public virtual unsafe void JustifyCenter ()
        {
            // Calls Java justifyCenter.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("justifyCenter.()V", this, null);
        }


        static Delegate GetJustifyFullHandler ()
        {
            // Lazily creates the delegate for justifyFull.
            if (cb_justifyFull == null)
                cb_justifyFull = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_JustifyFull);
            return cb_justifyFull;
        }

        static void n_JustifyFull (IntPtr jnienv, IntPtr native__this)
        {
            // Forwards to JustifyFull.
            global::Java.Lang.Object.GetObject<RichEditorAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).JustifyFull ();
        }

        [Register ("justifyFull", "()V", "GetJustifyFullHandler")]
        public virtual unsafe void JustifyFull ()
        {
            // Calls Java justifyFull.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("justifyFull.()V", this, null);
        }


        static Delegate GetJustifyLeftHandler ()
        {
            // Lazily creates the delegate for justifyLeft.
            if (cb_justifyLeft == null)
                cb_justifyLeft = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_JustifyLeft);
            return cb_justifyLeft;
        }

        static void n_JustifyLeft (IntPtr jnienv, IntPtr native__this)
        {
            // Forwards to JustifyLeft.
            global::Java.Lang.Object.GetObject<RichEditorAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).JustifyLeft ();
        }

        [Register ("justifyLeft", "()V", "GetJustifyLeftHandler")]
        public virtual unsafe void JustifyLeft ()
        {
            // Calls Java justifyLeft.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("justifyLeft.()V", this, null);
        }


        static Delegate GetJustifyRightHandler ()
        {
            // Lazily creates the delegate for justifyRight.
            if (cb_justifyRight == null)
                cb_justifyRight = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_JustifyRight);
            return cb_justifyRight;
        }

        static void n_JustifyRight (IntPtr jnienv, IntPtr native__this)
        {
            // Forwards to JustifyRight.
            global::Java.Lang.Object.GetObject<RichEditorAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).JustifyRight ();
        }

        [Register ("justifyRight", "()V", "GetJustifyRightHandler")]
        public virtual unsafe void JustifyRight ()
        {
            // Calls Java justifyRight.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("justifyRight.()V", this, null);
        }


        static Delegate GetLineHeight_DHandler ()
        {
            // Double-carrying delegate shape, the same as fontSize's, here bound to lineHeight.
            if (cb_lineHeight_D == null)
                cb_lineHeight_D = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPD_V) n_LineHeight_D);
            return cb_lineHeight_D;
        }

        static void n_LineHeight_D (IntPtr jnienv, IntPtr native__this, double lineHeight)
        {
            // The double is forwarded unchanged. This layer applies no range check, so zero or
            // negative values reach the virtual method as given.
            global::Java.Lang.Object.GetObject<RichEditorAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).LineHeight (lineHeight);
        }

        [Register ("lineHeight", "(D)V", "GetLineHeight_DHandler")]
        public virtual unsafe void LineHeight (double lineHeight)
        {
            // A single primitive slot with no reference to release. For example, LineHeight(1.5)
            // sends 1.5 as the jdouble argument.
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue (lineHeight);
            _members.InstanceMethods.InvokeVirtualVoidMethod ("lineHeight.(D)V", this, __args);
        }


        static Delegate GetOutdentHandler ()
        {
            // Lazily creates the delegate for outdent.
            if (cb_outdent == null)
                cb_outdent = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Outdent);
            return cb_outdent;
        }

        static void n_Outdent (IntPtr jnienv, IntPtr native__this)
        {
            // Forwards to Outdent.
            global::Java.Lang.Object.GetObject<RichEditorAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Outdent ();
        }

        [Register ("outdent", "()V", "GetOutdentHandler")]
        public virtual unsafe void Outdent ()
        {
            // Calls Java outdent with no arguments.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("outdent.()V", this, null);
        }


        static Delegate GetRedoHandler ()
        {
            // Lazily creates the delegate for redo.
            if (cb_redo == null)
                cb_redo = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Redo);
            return cb_redo;
        }

        static void n_Redo (IntPtr jnienv, IntPtr native__this)
        {
            // Forwards to Redo.
            global::Java.Lang.Object.GetObject<RichEditorAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Redo ();
        }

        [Register ("redo", "()V", "GetRedoHandler")]
        public virtual unsafe void Redo ()
        {
            // Calls Java redo. Undo and redo keep no history on this side.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("redo.()V", this, null);
        }


        static Delegate GetRefreshHtml_Lcom_even_mricheditor_RichEditorCallback_Lcom_even_mricheditor_RichEditorCallback_OnGetHtmlListener_Handler ()
        {
            // Two-reference delegate shape: one reference for the callback object and one for the
            // listener.
            if (cb_refreshHtml_Lcom_even_mricheditor_RichEditorCallback_Lcom_even_mricheditor_RichEditorCallback_OnGetHtmlListener_ == null)
                cb_refreshHtml_Lcom_even_mricheditor_RichEditorCallback_Lcom_even_mricheditor_RichEditorCallback_OnGetHtmlListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_RefreshHtml_Lcom_even_mricheditor_RichEditorCallback_Lcom_even_mricheditor_RichEditorCallback_OnGetHtmlListener_);
            return cb_refreshHtml_Lcom_even_mricheditor_RichEditorCallback_Lcom_even_mricheditor_RichEditorCallback_OnGetHtmlListener_;
        }

        static void n_RefreshHtml_Lcom_even_mricheditor_RichEditorCallback_Lcom_even_mricheditor_RichEditorCallback_OnGetHtmlListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native__callback, IntPtr native_onGetHtmlListener)
        {
            // The receiver is resolved with the overload that takes jnienv; the two parameter
            // lookups below do not pass it.
            RichEditorAction __this = global::Java.Lang.Object.GetObject<RichEditorAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Gets, or creates, the managed wrapper for the callback without taking ownership of
            // its reference.
            global::Com.Even.Mricheditor.RichEditorCallback? callback = global::Java.Lang.Object.GetObject<global::Com.Even.Mricheditor.RichEditorCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
            // The listener is resolved through its managed interface type, so any Java
            // implementation of the listener can be wrapped.
            global::Com.Even.Mricheditor.RichEditorCallback.IOnGetHtmlListener? onGetHtmlListener = global::Java.Lang.Object.GetObject<global::Com.Even.Mricheditor.RichEditorCallback.IOnGetHtmlListener> (native_onGetHtmlListener, JniHandleOwnership.DoNotTransfer);
            // The ! operators only silence nullable warnings, so a null from either lookup is
            // passed on unchanged.
            __this.RefreshHtml (callback!, onGetHtmlListener!);
        }

        /// <summary>
        /// The signature names the nested listener type with $, as JNI does for inner classes:
        /// RichEditorCallback$OnGetHtmlListener.
        /// </summary>
        [Register ("refreshHtml", "(Lcom/even/mricheditor/RichEditorCallback;Lcom/even/mricheditor/RichEditorCallback$OnGetHtmlListener;)V", "GetRefreshHtml_Lcom_even_mricheditor_RichEditorCallback_Lcom_even_mricheditor_RichEditorCallback_OnGetHtmlListener_Handler")]
        public virtual unsafe void RefreshHtml (global::Com.Even.Mricheditor.RichEditorCallback? callback, global::Com.Even.Mricheditor.RichEditorCallback.IOnGetHtmlListener? onGetHtmlListener)
        {
            try {
                // Two slots for the two object handles. No local references are created here, so
                // nothing is deleted in the finally block.
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                // A null callback is sent as a zero reference, which Java receives as null.
                // Otherwise the wrapper's existing handle is passed.
                __args [0] = new JniArgumentValue (callback == null ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
                // The same null-to-zero rule applies to the listener.
                __args [1] = new JniArgumentValue (onGetHtmlListener == null ? IntPtr.Zero : ((global::Java.Lang.Object) onGetHtmlListener).Handle);
                // Java may hold on to these objects after the call returns. That is governed by
                // their own handles, not by this method.
                _members.InstanceMethods.InvokeVirtualVoidMethod ("refreshHtml.(Lcom/even/mricheditor/RichEditorCallback;Lcom/even/mricheditor/RichEditorCallback$OnGetHtmlListener;)V", this, __args);
            } finally {
                // Both wrappers are kept reachable until the Java call returns, so their handles
                // stay valid while refreshHtml runs.
                GC.KeepAlive (callback);
                GC.KeepAlive (onGetHtmlListener);
            }
        }


        static Delegate GetStrikethroughHandler ()
        {
            // Lazily creates the delegate for strikethrough.
            if (cb_strikethrough == null)
                cb_strikethrough = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Strikethrough);
            return cb_strikethrough;
        }

        static void n_Strikethrough (IntPtr jnienv, IntPtr native__this)
        {
            // Forwards to Strikethrough.
            global::Java.Lang.Object.GetObject<RichEditorAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Strikethrough ();
        }

        [Register ("strikethrough", "()V", "GetStrikethroughHandler")]
        public virtual unsafe void Strikethrough ()
        {
            // Calls Java strikethrough with no arguments.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("strikethrough.()V", this, null);
        }


        static Delegate GetSubscriptHandler ()
        {
            // Lazily creates the delegate for subscript; superscript has its own, below.
            if (cb_subscript == null)
                cb_subscript = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Subscript);
            return cb_subscript;
        }

        static void n_Subscript (IntPtr jnienv, IntPtr native__this)
        {
            // Forwards to Subscript.
            global::Java.Lang.Object.GetObject<RichEditorAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Subscript ();
        }

        [Register ("subscript", "()V", "GetSubscriptHandler")]
        public virtual unsafe void Subscript ()
        {
            // Calls Java subscript.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("subscript.()V", this, null);
        }


        static Delegate GetSuperscriptHandler ()
        {
            // Lazily creates the delegate for superscript.
            if (cb_superscript == null)
                cb_superscript = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Superscript);
            return cb_superscript;
        }

        static void n_Superscript (IntPtr jnienv, IntPtr native__this)
        {
            // Forwards to Superscript.
            global::Java.Lang.Object.GetObject<RichEditorAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Superscript ();
        }

        [Register ("superscript", "()V", "GetSuperscriptHandler")]
        public virtual unsafe void Superscript ()
        {
            // Calls Java superscript.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("superscript.()V", this, null);
        }


        static Delegate GetUnderlineHandler ()
        {
            // Lazily creates the delegate for underline.
            if (cb_underline == null)
                cb_underline = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Underline);
            return cb_underline;
        }

        static void n_Underline (IntPtr jnienv, IntPtr native__this)
        {
            // Forwards to Underline.
            global::Java.Lang.Object.GetObject<RichEditorAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Underline ();
        }

        [Register ("underline", "()V", "GetUnderlineHandler")]
        public virtual unsafe void Underline ()
        {
            // Calls Java underline with no arguments.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("underline.()V", this, null);
        }


        static Delegate GetUndoHandler ()
        {
            // Lazily creates the delegate for undo.
            if (cb_undo == null)
                cb_undo = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Undo);
            return cb_undo;
        }

        static void n_Undo (IntPtr jnienv, IntPtr native__this)
        {
            // Forwards to Undo.
            global::Java.Lang.Object.GetObject<RichEditorAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Undo ();
        }

        [Register ("undo", "()V", "GetUndoHandler")]
        public virtual unsafe void Undo ()
        {
            // Calls Java undo with no arguments.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("undo.()V", this, null);
        }


        static Delegate GetUnlinkHandler ()
        {
            // Lazily creates the delegate for unlink, the counterpart of createLink, which takes
            // no arguments.
            if (cb_unlink == null)
                cb_unlink = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Unlink);
            return cb_unlink;
        }

        static void n_Unlink (IntPtr jnienv, IntPtr native__this)
        {
            // Forwards to Unlink on the resolved peer.
            global::Java.Lang.Object.GetObject<RichEditorAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Unlink ();
        }

        [Register ("unlink", "()V", "GetUnlinkHandler")]
        public virtual unsafe void Unlink ()
        {
            // Calls Java unlink with no arguments.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("unlink.()V", this, null);
        }

        /// <summary>
        /// The single member table shared by every constructor, property and method above. It pairs
        /// the JNI class name with the managed type and caches resolved method IDs. Because it is
        /// static readonly, it is built when the type initializes and never replaced.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/even/mricheditor/RichEditorAction", typeof (RichEditorAction));
    }
}
