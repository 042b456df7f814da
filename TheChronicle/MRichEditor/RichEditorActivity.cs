/*
 * Hosts an HTML rich-text editor that runs inside a WebView loaded from a bundled asset page, with
 * a row of formatting buttons and a bottom panel fragment placed in flAction. Commands from the
 * buttons, the toolbar menu and the panel all reach the page through one RichEditorAction. The
 * page reports the style at the cursor back through MRichEditorCallback, which updates the
 * matching button and the panel. HTML passed in the starting intent is held until the page reports
 * full load progress, and is then inserted once. The Done menu item asks the page for its HTML and
 * returns it to the caller under HtmlTextBundleKey, while flAction shares the bottom of the screen
 * with the soft keyboard and takes the keyboard's height while the keyboard is up.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using Com.Even.Mricheditor;
using Com.Even.Mricheditor.UI;
using Dhaval2404.ImagePickerLib;
using Dhaval2404.ImagePickerLib.Constants;
using Java.IO;
using TheChronicle.Helpers;
using TheChronicle.MRichEditor.Fragments;
using Exception = System.Exception;

namespace TheChronicle.MRichEditor
{
    /// <summary>
    /// AdjustPan pans the window instead of resizing it when the keyboard opens, and
    /// StateAlwaysVisible asks for the keyboard when the activity is entered.
    /// </summary>
    [Activity(Theme = "@style/AppTheme", WindowSoftInputMode = (SoftInput.AdjustPan | SoftInput.StateAlwaysVisible))]
    public class RichEditorActivity : AppCompatActivity
    {
        private WebView mWebView;
        private FrameLayout flAction;

        private LinearLayout llActionBarContainer;

        /// <summary>
        /// Reports keyboard show and hide along with the keyboard height; its event drives
        /// flAction's size and visibility.
        /// </summary>
        private SoftKeyboardUtil softKeyboardUtil;

        /// <summary>
        /// Created in InitView and shared by every command path, including each toolbar button, so
        /// it must exist before the buttons are built.
        /// </summary>
        private RichEditorAction mRichEditorAction;
        /// <summary>
        /// Registered with the page as the JavaScript object "MRichEditor" and also passed to
        /// RefreshHtml whenever the HTML is requested.
        /// </summary>
        private RichEditorCallback mRichEditorCallback;
        private EditorMenuFragment mEditorMenuFragment;

        /// <summary>
        /// The same key is used to read the incoming HTML from the starting intent and to write the
        /// edited HTML into the result intent.
        /// </summary>
        public const string HtmlTextBundleKey = "HTML_NOTES";
        /// <summary>
        /// HTML waiting to be inserted; set in OnCreate and set back to null once the progress
        /// handler has inserted it.
        /// </summary>
        private string htmlContent;

        /// <summary>
        /// Toolbar button order; paired by index with mActionTypeIconList, so both lists must keep
        /// the same length and order (25 entries each).
        /// </summary>
        private List<ActionType> mActionTypeList = new List<ActionType>()
        {
            ActionType.Bold,
            ActionType.Italic,
            ActionType.Underline,
            ActionType.Strikethrough,
            ActionType.Subscript,
            ActionType.Superscript,
            ActionType.Normal,
            ActionType.H1,
            ActionType.H2,
            ActionType.H3,
            ActionType.H4,
            ActionType.H5,
            ActionType.H6,
            ActionType.Indent,
            ActionType.Outdent,
            ActionType.JustifyLeft,
            ActionType.JustifyCenter,
            ActionType.JustifyRight,
            ActionType.JustifyFull,
            ActionType.Ordered,
            ActionType.Unordered,
            ActionType.Line,
            ActionType.BlockCode,
            ActionType.BlockQuote,
            ActionType.CodeView,
        };

        /// <summary>
        /// Icon for the action at the same index in mActionTypeList; the button loop reads it by
        /// that index.
        /// </summary>
        private List<int> mActionTypeIconList = new List<int>()
        {
            Resource.Drawable.biuedit_format_bold,
            Resource.Drawable.biuedit_format_italic,
            Resource.Drawable.biuedit_format_underlined,
            Resource.Drawable.biuedit_format_strikethrough,
            Resource.Drawable.biuedit_subscript,
            Resource.Drawable.biuedit_superscript,
            Resource.Drawable.biuedit_paragraph,
            Resource.Drawable.biuedit_h1,
            Resource.Drawable.biuedit_h2,
            Resource.Drawable.biuedit_h3,
            Resource.Drawable.biuedit_h4,
            Resource.Drawable.biuedit_h5,
            Resource.Drawable.biuedit_h6,
            Resource.Drawable.biuedit_indent_increase,
            Resource.Drawable.biuedit_indent_decrease,
            Resource.Drawable.biuedit_text_align_left,
            Resource.Drawable.biuedit_text_align_center,
            Resource.Drawable.biuedit_text_align_right,
            Resource.Drawable.biuedit_align_justify,
            Resource.Drawable.biuedit_numbered_list,
            Resource.Drawable.biuedit_bulleted_list,
            Resource.Drawable.biuedit_horizontal_rule,
            Resource.Drawable.biuedit_block_code,
            Resource.Drawable.biuedit_block_quote,
            Resource.Drawable.biuedit_code_view,
        };

        /// <summary>
        /// Passed to the image picker and checked in OnActivityResult to recognise the picker's
        /// result.
        /// </summary>
        private const int REQUEST_CODE_CHOOSE = 0;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_thru_sabbath_notes_editor);

            var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
            if (toolbar != null)
            {
                toolbar.SetBackgroundColor(Color.ParseColor("#00327A"));
            }
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            // A resource id of 0 restores the theme's default up indicator.
            SupportActionBar.SetHomeAsUpIndicator(0);
            SupportActionBar.Title = GetString(Resource.String.add_note_to_limit_entry_toolbar_title);

            mWebView = FindViewById<WebView>(Resource.Id.wvEditor);
            flAction = FindViewById<FrameLayout>(Resource.Id.flAction);
            llActionBarContainer = FindViewById<LinearLayout>(Resource.Id.llActionBarContainer);

            FindViewById(Resource.Id.action_text_color).Click += OnClickTextColor;
            FindViewById(Resource.Id.action_highlight).Click += OnClickHighlight;
            FindViewById(Resource.Id.action_line_height).Click += OnClickLineHeight;
            FindViewById(Resource.Id.action_insert_image).Click += OnClickInsertImage;
            FindViewById(Resource.Id.action_more).Click += OnClickAction;
            FindViewById(Resource.Id.action_insert_link).Click += OnClickInsertLink;
            FindViewById(Resource.Id.action_insert_table).Click += OnClickInsertTable;

            //底部汇总
            mEditorMenuFragment = new EditorMenuFragment();
            // The panel fragment has to exist before InitView, because MRichEditorCallback keeps a
            // reference to it; panel actions come back to the activity as OnActionPerformEvent.
            var mOnActionPerformListener = new MOnActionPerformListener();
            mEditorMenuFragment.SetActionClickListener(mOnActionPerformListener);
            mOnActionPerformListener.OnActionPerformEvent += OnActionPerformListener_OnActionPerformEvent;

            // InitView must run before the button loop, because each button is given
            // mRichEditorAction, which InitView creates; run later, every button would hold null.
            InitView();

            // Size and padding are given in dp and converted to pixels; at a density of 2.0, 40 dp
            // becomes 80 px and 9 dp becomes 18 px.
            int actionImgSize =
                (int) TypedValue.ApplyDimension(ComplexUnitType.Dip, 40, Resources.DisplayMetrics);
            int actionImgPadding =
                (int) TypedValue.ApplyDimension(ComplexUnitType.Dip, 9, Resources.DisplayMetrics);
            // One button is built per action type, and its Tag is set to that type so
            // MRichEditorCallback and the panel handler can find it later with FindViewWithTag.
            for (int i = 0, size = mActionTypeList.Count; i < size; i++)
            {
                ActionType type = mActionTypeList[i];
                ActionImageView actionImageView = new ActionImageView(this);
                actionImageView.LayoutParameters =
                    new LinearLayout.LayoutParams(actionImgSize, actionImgSize);
                actionImageView.SetPadding(actionImgPadding, actionImgPadding, actionImgPadding, actionImgPadding);
                actionImageView.ActionType = type;
                actionImageView.Tag = type;
                actionImageView.ActivatedColor = Resource.Color.view_action_activated;
                actionImageView.DeactivatedColor = Resource.Color.view_action_deactivated;
                actionImageView.RichEditorAction = mRichEditorAction;
                actionImageView.SetBackgroundResource(Resource.Drawable.thrusab_notes_note_editor_action_background_selector);
                actionImageView.SetImageResource(mActionTypeIconList[i]);
                // The panel handler reaches this same handler through PerformClick, so a
                // formatting action from the panel behaves like a tap here.
                actionImageView.Click += (object s, EventArgs e) => { actionImageView.Command(); };
                llActionBarContainer.AddView(actionImageView);
            }

            //默认显示底部汇总
            SupportFragmentManager.BeginTransaction().Add(Resource.Id.flAction, mEditorMenuFragment,
                Java.Lang.Class.FromType(typeof(EditorMenuFragment)).Name).Commit();

            //初始化虚拟键盘监听
            softKeyboardUtil = new SoftKeyboardUtil(this);
            // The handler sizes the panel to the keyboard height when the keyboard opens and
            // removes the placeholder when it closes.
            softKeyboardUtil.KeyboardVisibilityChangedEvent += KeyboardVisibilityChangedEvent;

            // The HTML is only stored here; the progress handler inserts it when the page reports
            // progress 100.
            if (this.Intent.Extras != null && this.Intent.HasExtra(HtmlTextBundleKey))
            {
                htmlContent = this.Intent.GetStringExtra(HtmlTextBundleKey);
            }
        }

        /// <summary>
        /// When the keyboard opens, flAction takes the keyboard's height but stays Invisible, so it
        /// still occupies that space and keeps that size for later. When the keyboard closes, or
        /// the sender is not a SoftKeyboardUtil, a panel that is not Visible becomes Gone, while a
        /// panel the user opened stays shown.
        /// </summary>
        private void KeyboardVisibilityChangedEvent(object sender, bool isShown)
        {
            if (isShown)
            {
                if (sender is SoftKeyboardUtil keyboardUtil)
                {
                    int softKeyboardHeight = keyboardUtil.KeyboardHeight;
                    flAction.Visibility = ViewStates.Invisible;
                    ViewGroup.LayoutParams layoutParams = flAction.LayoutParameters;
                    // For example, a 900 px keyboard gives the panel a height of 900 px, and
                    // OnClickAction keeps that height because it only sets one when the current
                    // height is 0.
                    layoutParams.Height = softKeyboardHeight;
                    flAction.LayoutParameters = layoutParams;
                    return;
                }
            }

            if (flAction.Visibility != ViewStates.Visible)
            {
                flAction.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// 初始化视图
        /// </summary>
        private void InitView()
        {
            // The progress handler is attached before LoadUrl runs, so the report of 100 that
            // triggers HTML insertion cannot come before the subscription.
            mWebView.SetWebViewClient(new CustomWebViewClient());
            var chromeClient = new CustomWebChromeClient();
            chromeClient.OnProgressChangeEvent += CustomWebChromeClient_OnProgressChangeEvent;
            mWebView.SetWebChromeClient(chromeClient);

            var webSettings = mWebView.Settings;
            // JavaScript has to be on for the editor page to run and to call back into
            // MRichEditorCallback; DOM storage is turned on for the page too.
            webSettings.JavaScriptEnabled = true;
            webSettings.DomStorageEnabled = true;

            //以供Js调用Java方法
            mRichEditorCallback = new MRichEditorCallback(llActionBarContainer, mEditorMenuFragment);
            // An object added through AddJavascriptInterface becomes visible to the page on its
            // next load, so it is registered before LoadUrl.
            mWebView.AddJavascriptInterface(mRichEditorCallback, "MRichEditor");

            mWebView.LoadUrl("file:///android_asset/richEditor.html");

            mRichEditorAction = new RichEditorAction(mWebView);
        }

        /// <summary>
        /// May fire several times at 100; the stored HTML is inserted only the first time.
        /// </summary>
        private async void CustomWebChromeClient_OnProgressChangeEvent(object sender, CustomWebChromeClient.ProgressChange e)
        {
            if (e.NewProgress == 100)
            {
                if (!TextUtils.IsEmpty(htmlContent))
                {
                    mRichEditorAction.InsertHtml(htmlContent);
                    // Clearing the field is what stops later reports of 100 from inserting the
                    // same HTML again.
                    htmlContent = null;
                }

                if (!mWebView.HasFocus)
                {
                    mWebView.RequestFocus();
                }

                // The keyboard is requested 100 ms after the focus request, and only if it is not
                // already showing.
                await Task.Delay(100);

                if (!softKeyboardUtil.IsKeyboardShowing)
                {
                    softKeyboardUtil.ShowKeyboard();
                }
            }
        }

        /// <summary>
        /// 点击更多
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnClickAction(object sender, EventArgs e)
        {
            // Toggles the panel: a Visible panel becomes Gone. Otherwise the keyboard is hidden
            // first, and the panel is then shown at its stored height.
            if (flAction.Visibility == ViewStates.Visible)
            {
                flAction.Visibility = ViewStates.Gone;
            }
            else
            {
                if (softKeyboardUtil.IsKeyboardShowing)
                {
                    softKeyboardUtil.HideKeyboard();
                }

                // The 40% default applies only when no height has been set yet; for example, a
                // display 2000 px tall gives 800 px.
                if (flAction.LayoutParameters.Height == 0)
                {
                    //设置操作类型区域高度
                    double height = Resources.DisplayMetrics.HeightPixels * 0.4;
                    ViewGroup.LayoutParams layoutParams = flAction.LayoutParameters;
                    layoutParams.Height = (int)height;
                    flAction.LayoutParameters = layoutParams;
                }
                flAction.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// 点击Get Html
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnClickGetHtml(object sender, EventArgs e)
        {
            // The HTML comes back through the listener after RefreshHtml asks the page for it; an
            // empty result shows a fixed message, and anything else is shown as it is in a short
            // toast.
            var onGetHtmlListener = new CustomOnGetHtmlListener();
            onGetHtmlListener.OnGetHtmlEvent += (s, html) =>
            {
                if (TextUtils.IsEmpty(html))
                {
                    Toast.MakeText(this, "Empty Html string", ToastLength.Short).Show();
                }
                else
                {
                    Toast.MakeText(this, html, ToastLength.Short).Show();
                }
            };
            //使用RichEditorCallback获得HTML文本
            mRichEditorAction.RefreshHtml(mRichEditorCallback, onGetHtmlListener);
        }

        /// <summary>
        /// 点击字体颜色设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnClickTextColor(object sender, EventArgs e)
        {
            // This toolbar shortcut uses a fixed value, as the highlight and line-height shortcuts
            // below do, while the panel handler passes the values chosen in the panel.
            mRichEditorAction.ForeColor("blue");
        }

        /// <summary>
        /// 点击高亮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnClickHighlight(object sender, EventArgs e)
        {
            mRichEditorAction.BackColor("red");
        }

        /// <summary>
        /// 设置行高
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnClickLineHeight(object sender, EventArgs e)
        {
            mRichEditorAction.LineHeight(20);
        }

        /// <summary>
        /// 插入图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnClickInsertImage(object sender, EventArgs e)
        {
            // Opens the gallery picker with cropping, a result size capped at 256 by 256 and a
            // compression limit of 256; the picked image comes back through OnActivityResult under
            // REQUEST_CODE_CHOOSE.
            ImagePicker.MCompanion.With(this).Provider(ImageProvider.Gallery).MaxResultSize(256, 256).Compress(256).Crop().Start(REQUEST_CODE_CHOOSE);
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode,
            Intent? data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Only a successful result that carries data and uses the picker's request code is
            // handled; a cancelled pick does nothing.
            if (resultCode == Result.Ok && data != null &&
                requestCode == REQUEST_CODE_CHOOSE)
            {
                //上传image
                var uri = data?.Data;
                // The picked file's name and its whole content as Base64 go to InsertImageData.
                mRichEditorAction.InsertImageData(System.IO.Path.GetFileName(uri.Path),
                    EncodeFileToBase64Binary(uri.Path));
            }
        }

        /// <summary>
        /// Reads the whole file into a buffer sized to the file's length and returns it as Base64;
        /// for example, 3 bytes become 4 characters. It returns null when the Java
        /// FileNotFoundException or IOException is caught, and exceptions raised while opening the
        /// file happen before the try block, so these handlers do not catch them.
        /// </summary>
        private static string EncodeFileToBase64Binary(string filePath)
        {
            System.IO.FileStream fis = System.IO.File.OpenRead(filePath);
            byte[] bytes = new byte[(int) fis.Length];
            try
            {
                var bis = new BufferedInputStream(fis);
                bis.Read(bytes);
                bis.Close();
                var encodedfile = System.Convert.ToBase64String(bytes);

                return encodedfile;
            }
            catch (FileNotFoundException e)
            {
                e.PrintStackTrace();
            }
            catch (IOException e)
            {
                e.PrintStackTrace();
            }

            return null;
        }

        /// <summary>
        /// 插入超链接
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnClickInsertLink(object sender, EventArgs e)
        {
            // Hides the keyboard, then lays the hyperlink dialog fragment over flEditorRoot;
            // confirming the dialog calls CreateLink on the shared RichEditorAction.
            if (softKeyboardUtil.IsKeyboardShowing)
            {
                softKeyboardUtil.HideKeyboard();
            }
            //显示超链接编辑弹窗
            EditHyperlinkFragment hyperlinkFragment = new EditHyperlinkFragment();
            hyperlinkFragment.SetOnHyperlinkListener(
                new CustomIOnHyperlinkListener(mRichEditorAction));
            SupportFragmentManager.BeginTransaction()
                .Add(Resource.Id.flEditorRoot, hyperlinkFragment,
                    Java.Lang.Class.FromType(typeof(EditHyperlinkFragment)).Name).Commit();
        }

        /// <summary>
        /// 插入表格
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnClickInsertTable(object sender, EventArgs e)
        {
            // Follows the same flow as the link dialog; confirming this dialog calls InsertTable
            // with the size that was chosen.
            if (softKeyboardUtil.IsKeyboardShowing)
            {
                softKeyboardUtil.HideKeyboard();
            }
            //显示插入表格弹窗
            EditTableFragment tableFragment = new EditTableFragment();
            tableFragment.SetOnTableListener(
                new CustomOnTableListener(mRichEditorAction));
            SupportFragmentManager.BeginTransaction()
                .Add(Resource.Id.flEditorRoot, tableFragment,
                    Java.Lang.Class.FromType(typeof(EditHyperlinkFragment)).Name).Commit();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // Home hides the keyboard before going back.
                case global::Android.Resource.Id.Home:
                    if (softKeyboardUtil.IsKeyboardShowing)
                    {
                        softKeyboardUtil.HideKeyboard();
                    }
                    OnBackPressed();
                    return true;
                // The activity does not finish here: the listener sets the OK result with the
                // page's HTML, hides the keyboard and calls Finish only when RefreshHtml delivers
                // that HTML.
                case Resource.Id.toolbar_done:
                    var onGetHtmlListener = new CustomOnGetHtmlListener();

                    onGetHtmlListener.OnGetHtmlEvent += (s, html) =>
                    {
                        Intent result = new Intent();
                        result.PutExtra(HtmlTextBundleKey, html);
                        SetResult(Result.Ok, result);

                        if (softKeyboardUtil.IsKeyboardShowing)
                        {
                            softKeyboardUtil.HideKeyboard();
                        }

                        Finish();
                    };
                    //使用RichEditorCallback获得HTML文本
                    mRichEditorAction.RefreshHtml(mRichEditorCallback, onGetHtmlListener);
                    return true;
                case Resource.Id.toolbar_undo:
                    mRichEditorAction.Undo();
                    return true;
                case Resource.Id.toolbar_redo:
                    mRichEditorAction.Redo();
                    return true;
            }
            // Menu items not handled above go to the base class.
            return base.OnOptionsItemSelected(item);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.rich_editor_menu, menu);
            return true;
        }

        protected override void OnResume()
        {
            base.OnResume();
        }

        protected override void OnPause()
        {
            base.OnPause();

            if (flAction.Visibility == ViewStates.Invisible)
            {
                //点击硬键盘隐藏动作，需要设置隐藏，否则再次显示虚拟键盘时被制空
                flAction.Visibility = ViewStates.Gone;
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        /// <summary>
        /// WebViewClient
        /// </summary>
        private class CustomWebViewClient : WebViewClient
        {
            /// <summary>
            /// Each override only calls the base method; setting a WebViewClient at all keeps link
            /// loads inside this WebView instead of passing them to another app.
            /// </summary>
            public override void OnPageStarted(WebView view, string url, Bitmap favicon)
            {
                base.OnPageStarted(view, url, favicon);
            }

            public override void OnPageFinished(WebView view, string url)
            {
                base.OnPageFinished(view, url);
            }

            public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
            {
                return base.ShouldOverrideUrlLoading(view, request);
            }
        }

        /// <summary>
        /// WebChromeClient
        /// </summary>
        private class CustomWebChromeClient : WebChromeClient
        {
            /// <summary>
            /// Raised on every OnProgressChanged call, with progress from 0 to 100, including
            /// repeated reports of 100; the activity uses it to insert the stored HTML.
            /// </summary>
            public event EventHandler<ProgressChange> OnProgressChangeEvent;

            public override void OnProgressChanged(WebView view, int newProgress)
            {
                base.OnProgressChanged(view, newProgress);

                OnProgressChangeEvent?.Invoke(this, new ProgressChange(view, newProgress));
            }

            public override void OnReceivedTitle(WebView view, string title)
            {
                base.OnReceivedTitle(view, title);
            }

            public class ProgressChange
            {
                public WebView WebView { get; private set; }
                public int NewProgress { get; private set; }

                public ProgressChange(WebView view, int newProgress)
                {
                    WebView = view;
                    NewProgress = newProgress;
                }
            }
        }

        /// <summary>
        /// JS交互回调
        /// </summary>
        private class CustomOnGetHtmlListener : Java.Lang.Object, RichEditorCallback.IOnGetHtmlListener
        {
            /// <summary>
            /// Subscribers receive the HTML the page returns; the class derives from
            /// Java.Lang.Object so that it can be handed to RefreshHtml as a Java listener.
            /// </summary>
            public EventHandler<string> OnGetHtmlEvent;

            public void GetHtml(string html)
            {
                OnGetHtmlEvent?.Invoke(this, html);
            }
        }

        /// <summary>
        /// 超链接交互弹窗回调
        /// </summary>
        private class CustomIOnHyperlinkListener : EditHyperlinkFragment.IOnHyperlinkListener
        {
            private RichEditorAction mRichEditorAction;

            public CustomIOnHyperlinkListener(RichEditorAction mRichEditorAction)
            {
                this.mRichEditorAction = mRichEditorAction;
            }

            public void OnHyperlinkOK(string address, string text)
            {
                // The arguments go out as text and then address, the reverse of the order they
                // arrive in.
                mRichEditorAction.CreateLink(text, address);
            }
        }

        /// <summary>
        /// 表格插入弹窗回调
        /// </summary>
        private class CustomOnTableListener : EditTableFragment.IOnTableListener
        {
            private RichEditorAction mRichEditorAction;

            public CustomOnTableListener(RichEditorAction mRichEditorAction)
            {
                this.mRichEditorAction = mRichEditorAction;
            }

            public void OnTableOK(int rows, int cols)
            {
                // The arguments go to InsertTable as columns and then rows, the reverse of the
                // order they arrive in.
                mRichEditorAction.InsertTable(cols, rows);
            }
        }

        /// <summary>
        /// JS交互回调
        /// </summary>
        public class MRichEditorCallback : RichEditorCallback
        {
            /// <summary>
            /// Kept so the page's style reports can reach both the toolbar buttons and the panel.
            /// </summary>
            private LinearLayout llActionBarContainer;
            private EditorMenuFragment mEditorMenuFragment;

            public MRichEditorCallback(LinearLayout llActionBarContainer, EditorMenuFragment mEditorMenuFragment)
            {
                this.llActionBarContainer = llActionBarContainer;
                this.mEditorMenuFragment = mEditorMenuFragment;
            }

            /// <summary>
            /// The button tagged with this type is updated if one exists, and types outside
            /// mActionTypeList have no button. The panel is updated whenever it is set.
            /// </summary>
            public override void NotifyFontStyleChange(Com.Even.Mricheditor.ActionType type, string value)
            {
                ActionImageView imageView = (ActionImageView) llActionBarContainer.FindViewWithTag(type);
                if (imageView != null)
                {
                    imageView.NotifyFontStyleChange(type, value);
                }

                if (mEditorMenuFragment != null)
                {
                    mEditorMenuFragment.UpdateActionStates(type, value);
                }
            }
        }

        /// <summary>
        /// 底部类汇总
        /// </summary>
        public class MOnActionPerformListener : Interfaces.IOnActionPerformListener
        {
            /// <summary>
            /// Carries each panel action to the activity, which subscribes right after creating
            /// this listener in OnCreate.
            /// </summary>
            public event EventHandler<ActionPerformEvent> OnActionPerformEvent;

            public void OnActionPerform(ActionType type, params string[] values)
            {
                OnActionPerformEvent?.Invoke(this, new ActionPerformEvent(type, values));
            }

            public class ActionPerformEvent
            {
                public ActionType Type { get; private set; }
                public string[] Values { get; private set; }

                /// <summary>
                /// Because of params, an action may carry no values, and the handler then uses an
                /// empty string.
                /// </summary>
                public ActionPerformEvent(ActionType type, params string[] values)
                {
                    Type = type;
                    Values = values;
                }
            }
        }

        /// <summary>
        /// Value actions call RichEditorAction with the first value, or an empty string if there is
        /// none, and insert actions reuse the toolbar click handlers. Formatting toggles click the
        /// matching toolbar button. Nothing happens while mRichEditorAction is null, and types not
        /// listed here are ignored.
        /// </summary>
        private void OnActionPerformListener_OnActionPerformEvent(object sender, MOnActionPerformListener.ActionPerformEvent e)
        {
            if (mRichEditorAction != null)
            {
                ActionType type = e.Type;
                string[] values = e.Values;
                string value = "";
                if (values != null && values.Length > 0)
                {
                    value = values[0];
                }
                if (type == ActionType.Size)
                {
                    // Parsed with the device's current culture, so the decimal separator follows
                    // the locale; an empty value makes double.Parse throw a FormatException.
                    mRichEditorAction.FontSize(double.Parse(value));
                }
                else if (type == ActionType.LineHeight)
                {
                    // Parsed with the invariant culture and NumberStyles.Any, so "1.5" gives 1.5
                    // on every locale; an empty value throws a FormatException.
                    mRichEditorAction.LineHeight(double.Parse(value, NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture));
                }
                else if (type == ActionType.ForeColor)
                {
                    mRichEditorAction.ForeColor(value);
                }
                else if (type == ActionType.BackColor)
                {
                    mRichEditorAction.BackColor(value);
                }
                else if (type == ActionType.Family)
                {
                    mRichEditorAction.FontName(value);
                }
                else if (type == ActionType.Image)
                {
                    // The insert actions open the picker or dialog exactly as the toolbar buttons
                    // do, keyboard hiding included.
                    OnClickInsertImage(this, EventArgs.Empty);
                }
                else if (type == ActionType.Link)
                {
                    OnClickInsertLink(this, EventArgs.Empty);
                }
                else if (type == ActionType.Table)
                {
                    OnClickInsertTable(this, EventArgs.Empty);
                }
                else if (type == ActionType.Bold
                         || type == ActionType.Italic
                         || type == ActionType.Underline
                         || type == ActionType.Subscript
                         || type == ActionType.Superscript
                         || type == ActionType.Strikethrough
                         || type == ActionType.JustifyLeft
                         || type == ActionType.JustifyCenter
                         || type == ActionType.JustifyRight
                         || type == ActionType.JustifyFull
                         || type == ActionType.CodeView
                         || type == ActionType.Ordered
                         || type == ActionType.Unordered
                         || type == ActionType.Indent
                         || type == ActionType.Outdent
                         || type == ActionType.BlockQuote
                         || type == ActionType.BlockCode
                         || type == ActionType.Normal
                         || type == ActionType.H1
                         || type == ActionType.H2
                         || type == ActionType.H3
                         || type == ActionType.H4
                         || type == ActionType.H5
                         || type == ActionType.H6
                         || type == ActionType.Line)
                {
                    // PerformClick runs the button's Click handler, so the command runs as if the
                    // user had tapped it; the null check skips types that have no button.
                    ActionImageView imageView = (ActionImageView)llActionBarContainer.FindViewWithTag(type);
                    imageView?.PerformClick();
                }
            }
        }
    }
}
