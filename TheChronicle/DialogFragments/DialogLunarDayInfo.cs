/*
 * Shows a dialog for the lunar day of a chosen date: its name, start and end times with zodiac
 * signs, duration, a built-in description and two user-written HTML notes. NewInstance stores the
 * date. OnCreateDialog inflates the views, hides the action images and registers two editor
 * launchers. OnCreated runs once on the first resume: it loads the day data in the background and
 * then fills the views on the UI thread. Each note opens RichEditorActivity, and the returned HTML
 * is shown in a WebView, styled by CSS injected after loading, and written to the user database.
 */
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Android.Content;
using Android.Text;
using TheChronicle.Adapters;
using TheChronicle.DataAccessNative;
using TheChronicle.MRichEditor;
namespace TheChronicle.DialogFragments
{
    public class DialogLunarDayInfo : AndroidX.AppCompat.App.AppCompatDialogFragment,
        AndroidX.Lifecycle.ILifecycleObserver
    {
        /// <summary>
        /// TAG joins a fixed prefix with the upper-cased name of DatePickerFragment, not of this
        /// class.
        /// </summary>
        public static readonly string TAG = "Lunar_Day_Info"
                                     + typeof(DatePickerFragment).Name.ToUpper();

        /// <summary>
        /// These launchers are created in OnCreateDialog and used by the two notes click handlers.
        /// Each one has its own result observer, so the returned HTML goes to the right note.
        /// </summary>
        private AndroidX.Activity.Result.ActivityResultLauncher lunarDayNotesTextEditorActivityResultLauncher;
        private AndroidX.Activity.Result.ActivityResultLauncher zodiacSignNotesTextEditorActivityResultLauncher;

        private Models.LunarDayInfo ldi;
        private Android.Widget.TextView lunar_day_name;
        private Android.Widget.TextView dtime_start_day;
        private Android.Widget.TextView start_day_zsign_name;
        private Android.Widget.TextView dtime_end_day;
        private Android.Widget.TextView end_day_zsign_name;
        private Android.Widget.TextView day_duration;
        private Android.Widget.TextView zSignOfLunarDayTitle;
        private Android.Widget.TextView day_description;
        private Android.Widget.ImageView start_day_zsign_img;
        private Android.Widget.ImageView end_day_zsign_img;
        private Android.Widget.ImageView showHideBtn;
        private Android.Webkit.WebView wv_day_user_description;
        private Android.Webkit.WebView wv_zSignOfLunarDayUserDescription;

        /// <summary>
        /// activatedColor tints the show/hide image while descriptions are visible, and
        /// deactivatedColor while they are hidden.
        /// </summary>
        private Android.Graphics.Color activatedColor = Android.Graphics.Color.ParseColor("#3C3C3C");
        private Android.Graphics.Color deactivatedColor = Android.Graphics.Color.ParseColor("#b2b1b1");

        /// <summary>
        /// This field is static, so every instance reads the date set by the most recent
        /// NewInstance call.
        /// </summary>
        private static DateTime localTime;

        /// <summary>
        /// These hold the current HTML of each user note. They are filled from the database in
        /// OnCreated, replaced by editor results, and passed back to the editor so it opens with
        /// the existing text.
        /// </summary>
        private string dayHtmlUserDescription;
        private string zSignOfLunarDayHtmlUserDescription;

        /// <summary>
        /// The new fragment keeps no date of its own; the date goes into the shared static
        /// localTime.
        /// </summary>
        public static DialogLunarDayInfo NewInstance(DateTime currently)
        {
            var Fragment = new DialogLunarDayInfo();
            localTime = currently;
            return Fragment;
        }

        public override Android.App.Dialog OnCreateDialog(Android.OS.Bundle savedInstanceState)
        {
            var alert = new AndroidX.AppCompat.App.AlertDialog.Builder(Activity);

            var view = Android.Views.LayoutInflater.From(Activity).Inflate(Resource.Layout.dialog_lunar_day_info, null);
            alert.SetView(view);

            lunar_day_name = view.FindViewById<Android.Widget.TextView>(Resource.Id.lunar_day_name);
            dtime_start_day = view.FindViewById<Android.Widget.TextView>(Resource.Id.dtime_start_day);
            start_day_zsign_img = view.FindViewById<Android.Widget.ImageView>(Resource.Id.start_day_zsign_img);
            start_day_zsign_name = view.FindViewById<Android.Widget.TextView>(Resource.Id.start_day_zsign_name);

            dtime_end_day = view.FindViewById<Android.Widget.TextView>(Resource.Id.dtime_end_day);
            end_day_zsign_img = view.FindViewById<Android.Widget.ImageView>(Resource.Id.end_day_zsign_img);
            end_day_zsign_name = view.FindViewById<Android.Widget.TextView>(Resource.Id.end_day_zsign_name);

            day_duration = view.FindViewById<Android.Widget.TextView>(Resource.Id.day_duration);
            day_description = view.FindViewById<Android.Widget.TextView>(Resource.Id.day_description);
            
            zSignOfLunarDayTitle = view.FindViewById<Android.Widget.TextView>(Resource.Id.z_sign_of_lunar_day_title);

            wv_day_user_description = view.FindViewById<Android.Webkit.WebView>(Resource.Id.day_user_description);
            wv_zSignOfLunarDayUserDescription = view.FindViewById<Android.Webkit.WebView>(Resource.Id.z_sign_of_lunar_day_user_description);

            // Each image gets its own TouchClickEvent. The handler runs on finger-up, after the
            // grey press tint was applied on finger-down.
            var showHideBtnOnMenuButtonTouchUpClickEvent = new TouchClickEvent();
            showHideBtnOnMenuButtonTouchUpClickEvent.OnMenuButtonTouchUpEvent += ShowHideBtnClick;
            showHideBtn = view.FindViewById<Android.Widget.ImageView>(Resource.Id.show_hide_btn);
            // Tag holds the visibility to apply on the next tap of this image. It starts as false,
            // and OnCreated sets it to true when the saved settings hide descriptions.
            showHideBtn.Tag = false;
            showHideBtn.SetOnTouchListener(showHideBtnOnMenuButtonTouchUpClickEvent);

            var noteLunarDayDescriptionOnMenuButtonTouchUpClickEvent = new TouchClickEvent();
            noteLunarDayDescriptionOnMenuButtonTouchUpClickEvent.OnMenuButtonTouchUpEvent += NotesLunarDayDescriptionClick;
            var noteLunarDayDescription = view.FindViewById<Android.Widget.ImageView>(Resource.Id.note_lunar_day_description);
            noteLunarDayDescription.SetOnTouchListener(noteLunarDayDescriptionOnMenuButtonTouchUpClickEvent);

            var noteMoonInZodiacSignOnMenuButtonTouchUpClickEvent = new TouchClickEvent();
            noteMoonInZodiacSignOnMenuButtonTouchUpClickEvent.OnMenuButtonTouchUpEvent += NotesMoonInZodiacSignClick;
            var noteMoonInZodiacSign = view.FindViewById<Android.Widget.ImageView>(Resource.Id.note_z_sign_of_lunar_day);
            noteMoonInZodiacSign.SetOnTouchListener(noteMoonInZodiacSignOnMenuButtonTouchUpClickEvent);

            // картинки-кнопки по умолчанию - скрыты
            view.FindViewById<Android.Widget.ImageView>(Resource.Id.show_custom_description_hint).Visibility = Android.Views.ViewStates.Gone;
            // These images stay hidden until OnCreated has the day data, so the handlers that read
            // ldi cannot be reached while it is still null.
            showHideBtn.Visibility = Android.Views.ViewStates.Gone;
            noteLunarDayDescription.Visibility = Android.Views.ViewStates.Gone;
            noteMoonInZodiacSign.Visibility = Android.Views.ViewStates.Gone;


            var btnOk = (Android.Widget.Button)view.FindViewById(Resource.Id.btnOk);
            btnOk.Click += OkClicked;

            var dialog = alert.Create();
            dialog.Show();


            // Both launchers are registered here, before the fragment is started. AndroidX only
            // accepts RegisterForActivityResult calls made before the STARTED state.
            var lunarDayNotesTextEditorResult = new Observers.TextEditorResult();
            lunarDayNotesTextEditorResult.OnActivityResultEvent += LunarDayNotesTextEditorResult_OnActivityResultEvent;

            lunarDayNotesTextEditorActivityResultLauncher = RegisterForActivityResult(
                new AndroidX.Activity.Result.Contract.ActivityResultContracts.StartActivityForResult(),
                lunarDayNotesTextEditorResult
            );


            var zodiacSignNotesTextEditorResult = new Observers.TextEditorResult();
            zodiacSignNotesTextEditorResult.OnActivityResultEvent += ZodiacSignNotesTextEditorResult_OnActivityResultEvent;

            zodiacSignNotesTextEditorActivityResultLauncher = RegisterForActivityResult(
                new AndroidX.Activity.Result.Contract.ActivityResultContracts.StartActivityForResult(),
                zodiacSignNotesTextEditorResult
            );

            return dialog;
        }

        /// <summary>
        /// Runs on resume through the lifecycle observer added in OnAttach. The Export attribute
        /// exposes the method to the Java lifecycle callback.
        /// </summary>
        [AndroidX.Lifecycle.Lifecycle.Event.OnResume]
        [Java.Interop.Export]
        private async void OnCreated()
        {
            // The observer is removed first, so later resumes, such as returning from the editor,
            // do not reload the day and rebuild the views.
            Lifecycle?.RemoveObserver(this);

            Dialog.SetCanceledOnTouchOutside(false);

            // The window attributes are read, changed and assigned back: the width fills the
            // parent and the height follows the content.
            var lp = Dialog.Window.Attributes;
            lp.Width = Android.Views.ViewGroup.LayoutParams.MatchParent;
            lp.Height = Android.Views.ViewGroup.LayoutParams.WrapContent;
            Dialog.Window.Attributes = lp;

            // Passes the static date together with the time zone offset, longitude and latitude
            // from GlobalLocation.
            ldi = await LunarDayInfoAdapter.GetLunarDayInfo((AndroidX.AppCompat.App.AppCompatActivity)Activity, localTime,
                AstroModuleLibrary.Astrology.GlobalLocation.TimeZoneOffset,
                AstroModuleLibrary.Astrology.GlobalLocation.Longitude,
                AstroModuleLibrary.Astrology.GlobalLocation.Latitude
            );

            // All view changes for the loaded day run in one UI-thread callback.
            Activity.RunOnUiThread(() => {
                // The colour, tag and description are updated only when descriptions are hidden. Otherwise the
                // defaults set in OnCreateDialog stay in place.
                if (!ldi.Settings.IsShowDescription) {
                    // Because this branch only runs when IsShowDescription is false, the ternary
                    // always yields deactivatedColor and Tag becomes true. The next tap therefore
                    // shows the descriptions.
                    showHideBtn.SetColorFilter(new Android.Graphics.Color(ldi.Settings.IsShowDescription ? activatedColor : deactivatedColor));
                    showHideBtn.Tag = !ldi.Settings.IsShowDescription;
                    day_description.Visibility = Android.Views.ViewStates.Gone;
                }
                // картинки-кнопки показываются, когда данные дня готовы
                showHideBtn.Visibility = Dialog.FindViewById(Resource.Id.note_lunar_day_description).Visibility = Dialog.FindViewById(Resource.Id.note_z_sign_of_lunar_day).Visibility = Android.Views.ViewStates.Visible;
                
                lunar_day_name.Text = ldi.DayName;
                dtime_start_day.Text = ldi.DayStart;
                start_day_zsign_img.SetBackgroundResource(ldi.StartDayZSignImage);
                start_day_zsign_name.Text = ldi.StartDayZSignName;
                dtime_end_day.Text = ldi.DayEnd;
                end_day_zsign_img.SetBackgroundResource(ldi.EndDayZSignImage);
                end_day_zsign_name.Text = ldi.EndDayZSignName;
                day_duration.Text = ldi.Duration;
                zSignOfLunarDayTitle.Text = ldi.ZSignOfLunarDayTitle;
            });

            // The clients must be attached before any HTML loads, so that CSS injection follows
            // each page load.
            await InitWebView();

            // The two database reads run one after the other on pool threads, and only the WebView
            // calls are posted back to the UI thread. When a note is empty, its WebView keeps the
            // visibility from the layout.
            await Task.Run(() => {
                dayHtmlUserDescription = DataAccess.Instance.GetLunarDayDescriptionFromUserDatabase(ldi.DayNumber);

                if (!TextUtils.IsEmpty(dayHtmlUserDescription)) {
                    Activity.RunOnUiThread(() => {
                        // The note is wrapped in a transparent body and the view gets a
                        // transparent background, so the dialog background shows through.
                        wv_day_user_description.LoadDataWithBaseURL(null, "<body style='background-color:transparent'>" + dayHtmlUserDescription + "</body>", "text/html", "utf-8", null);
                        wv_day_user_description.SetBackgroundColor(Android.Graphics.Color.Transparent);
                        // This visibility comes from IsShowCustomDescription, while the zodiac
                        // note below uses IsShowZodiacSignDescription.
                        wv_day_user_description.Visibility = (ldi.Settings.IsShowCustomDescription) ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone;
                    });
                }
            });

            await Task.Run(() => {
                zSignOfLunarDayHtmlUserDescription = DataAccess.Instance.GetLunarZodiacSignDescriptionFromUserDatabase(ldi.ZodiacSignNumber);

                if (!TextUtils.IsEmpty(zSignOfLunarDayHtmlUserDescription)) {
                    Activity.RunOnUiThread(() => {
                        wv_zSignOfLunarDayUserDescription.LoadDataWithBaseURL(null, "<body style='background-color:transparent'>" + zSignOfLunarDayHtmlUserDescription + "</body>", "text/html", "utf-8", null);
                        wv_zSignOfLunarDayUserDescription.SetBackgroundColor(Android.Graphics.Color.Transparent);
                        wv_zSignOfLunarDayUserDescription.Visibility = (ldi.Settings.IsShowZodiacSignDescription) ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone;
                    });
                }
            });
        }

        public override void OnAttach(Android.Content.Context context)
        {
            base.OnAttach(context);
            Lifecycle?.AddObserver(this);
        }

        /// <summary>
        /// Forwards OnPageFinished as a C# event, so each WebView can inject CSS into its own page.
        /// </summary>
        private class CustomWebViewClient : Android.Webkit.WebViewClient
        {
            public override void OnPageFinished(Android.Webkit.WebView view, string url)
            {
                OnPageFinishedEvent?.Invoke(this, EventArgs.Empty);

                base.OnPageFinished(view, url);
            }

            public EventHandler OnPageFinishedEvent { get; set; }
        };

        /// <summary>
        /// One touch listener shared in form by the three action images, each with its own instance
        /// and handler.
        /// </summary>
        private class TouchClickEvent : Java.Lang.Object, Android.Views.View.IOnTouchListener
        {
            public event EventHandler<Android.Views.View> OnMenuButtonTouchUpEvent;

            bool Android.Views.View.IOnTouchListener.OnTouch(Android.Views.View v, Android.Views.MotionEvent e)
            {
                // Only ImageViews are handled; any other view gets false without changes.
                if (v is not Android.Widget.ImageView buttonImg)
                    return false;

                // Asks the parent of the root view not to intercept the rest of this gesture.
                buttonImg.RootView?.Parent?.RequestDisallowInterceptTouchEvent(true);

                // Down tints the drawable grey as press feedback, and Up raises
                // OnMenuButtonTouchUpEvent. Other actions change nothing, so the tint stays until
                // a notes handler clears it.
                switch (e.Action) {
                    case Android.Views.MotionEventActions.Down:
                        buttonImg.Drawable.SetColorFilter(AndroidX.Core.Graphics.BlendModeColorFilterCompat.CreateBlendModeColorFilterCompat(
                            Android.Graphics.Color.ParseColor("#727272"), AndroidX.Core.Graphics.BlendModeCompat.SrcAtop));
                        buttonImg.Invalidate();
                        break;
                    case Android.Views.MotionEventActions.Up:
                        OnMenuButtonTouchUpEvent?.Invoke(this, v);
                        break;
                }

                return false;
            }
        }

        /// <summary>
        /// Enables JavaScript, which the javascript: URL from InjectCSS needs, and attaches a
        /// separate client to each WebView. All the work happens synchronously, and the returned
        /// task is already complete.
        /// </summary>
        private Task InitWebView()
        {
            wv_day_user_description.Settings.JavaScriptEnabled = true;
            wv_zSignOfLunarDayUserDescription.Settings.JavaScriptEnabled = true;

            var webViewClientDayDescription = new CustomWebViewClient();
            webViewClientDayDescription.OnPageFinishedEvent += (s, e) => { InjectCSS(wv_day_user_description); };

            var webViewClientZSignOfLmDescription = new CustomWebViewClient();
            webViewClientZSignOfLmDescription.OnPageFinishedEvent += (s, e) => { InjectCSS(wv_zSignOfLunarDayUserDescription); };

            wv_day_user_description.SetWebViewClient(webViewClientDayDescription);
            wv_zSignOfLunarDayUserDescription.SetWebViewClient(webViewClientZSignOfLmDescription);

            return Task.CompletedTask;
        }

        /// <summary>
        /// Builds a javascript: URL that appends the bootstrap stylesheet asset to the page head as
        /// a style element. The CSS is Base64-encoded so that quotes and line breaks in it cannot
        /// end the single-quoted JavaScript string, and atob restores it inside the page. Any
        /// exception, such as a missing asset, is swallowed and the page stays unstyled.
        /// </summary>
        private void InjectCSS(Android.Webkit.WebView webView)
        {
            try {
                string javascriptPattern;
                using (var sr = new StreamReader(Activity.Assets.Open("bootstrap/bootstrap.css"))) {
                    string cssContent = sr.ReadToEnd();
                    string encoded = Convert.ToBase64String(Encoding.ASCII.GetBytes(cssContent));
                    javascriptPattern = @"javascript:(function() {" +
                    "var parent = document.getElementsByTagName('head').item(0);" +
                    "var style = document.createElement('style');" +
                    "style.type = 'text/css';" +
                    // Tell the browser to BASE64-DECODE the content
                    "style.innerHTML = window.atob('" + encoded + "');" +
                    "parent.appendChild(style);" +
                    "})()";
                    webView.LoadUrl(javascriptPattern);
                }
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Runs when the editor returns. A non-OK result, or one without data, leaves the note
        /// unchanged. Otherwise the returned HTML replaces the note, the WebView is hidden when the
        /// HTML is empty, and the text is stored under ldi.DayNumber.
        /// </summary>
        private void LunarDayNotesTextEditorResult_OnActivityResultEvent(object sender, AndroidX.Activity.Result.ActivityResult activityResult)
        {
            if (activityResult.ResultCode != (int)Android.App.Result.Ok ||
                activityResult.Data == null)
                return;

            dayHtmlUserDescription = activityResult.Data.GetStringExtra(RichEditorActivity.HtmlTextBundleKey);

            wv_day_user_description.LoadDataWithBaseURL(null, "<body style='background-color:transparent'>" + dayHtmlUserDescription + "</body>", "text/html", "utf-8", null);
            wv_day_user_description.SetBackgroundColor(Android.Graphics.Color.Transparent);
            wv_day_user_description.Visibility = (TextUtils.IsEmpty(dayHtmlUserDescription)) ? Android.Views.ViewStates.Gone : Android.Views.ViewStates.Visible;

            DataAccess.Instance.InsertOrReplaceLunarDayDescriptionIntoUserDatabase(ldi.DayNumber, dayHtmlUserDescription);
        }

        /// <summary>
        /// Follows the same flow as the lunar day handler, but is keyed by ldi.ZodiacSignNumber and
        /// stored with the zodiac sign description.
        /// </summary>
        private void ZodiacSignNotesTextEditorResult_OnActivityResultEvent(object sender, AndroidX.Activity.Result.ActivityResult activityResult)
        {
            if (activityResult.ResultCode != (int)Android.App.Result.Ok ||
                activityResult.Data == null)
                return;

            zSignOfLunarDayHtmlUserDescription = activityResult.Data.GetStringExtra(RichEditorActivity.HtmlTextBundleKey);

            wv_zSignOfLunarDayUserDescription.LoadDataWithBaseURL(null, "<body style='background-color:transparent'>" + zSignOfLunarDayHtmlUserDescription + "</body>", "text/html", "utf-8", null);
            wv_zSignOfLunarDayUserDescription.SetBackgroundColor(Android.Graphics.Color.Transparent);
            wv_zSignOfLunarDayUserDescription.Visibility = (TextUtils.IsEmpty(zSignOfLunarDayHtmlUserDescription)) ? Android.Views.ViewStates.Gone : Android.Views.ViewStates.Visible;

            DataAccess.Instance.InsertOrReplaceLunarZodiacSignDescriptionIntoUserDatabase(ldi.ZodiacSignNumber, zSignOfLunarDayHtmlUserDescription);
        }

        /// <summary>
        /// Example: with Tag true, the built-in description and both note WebViews become visible,
        /// the image gets activatedColor, and Tag becomes false. The next tap hides all three, sets
        /// Tag back to true and stores false. The note WebViews are shown even when their notes are
        /// empty.
        /// </summary>
        private void ShowHideBtnClick(object sender, Android.Views.View v)
        {
            if (v is not Android.Widget.ImageView showHideBtn)
                return;

            var showDescriptions = (bool)showHideBtn.Tag;

            day_description.Visibility = (showDescriptions) ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone;
            wv_day_user_description.Visibility = wv_zSignOfLunarDayUserDescription.Visibility = day_description.Visibility;

            showHideBtn.SetColorFilter(new Android.Graphics.Color(showDescriptions ? activatedColor : deactivatedColor));
            showHideBtn.Tag = !showDescriptions;

            // Persists the applied value for this day, for the custom and zodiac-sign descriptions too.
            DataAccess.Instance.InsertOrReplaceLunarDayDescriptionSettingsIntoUserDatabase(ldi.DayNumber, showDescriptions, isShowCustomDescription: showDescriptions, isShowZodiacSignDescription: showDescriptions);
        }

        /// <summary>
        /// Clears the grey press tint left by TouchClickEvent, then opens RichEditorActivity
        /// through its launcher. The current note is passed only when it is non-empty; otherwise
        /// the editor starts blank. The result arrives in
        /// LunarDayNotesTextEditorResult_OnActivityResultEvent.
        /// </summary>
        private void NotesLunarDayDescriptionClick(object sender, Android.Views.View v)
        {
            if (v is not Android.Widget.ImageView buttonImg)
                return;

            buttonImg.Drawable.ClearColorFilter();
            buttonImg.Invalidate();

            var richEditor = new Intent(buttonImg.Context, typeof(RichEditorActivity));
            if (!string.IsNullOrEmpty(dayHtmlUserDescription))
                richEditor.PutExtra(RichEditorActivity.HtmlTextBundleKey, dayHtmlUserDescription);

            lunarDayNotesTextEditorActivityResultLauncher.Launch(richEditor);
        }

        /// <summary>
        /// Works like the lunar day notes handler, but uses the zodiac sign note and its own
        /// launcher.
        /// </summary>
        private void NotesMoonInZodiacSignClick(object sender, Android.Views.View v)
        {
            if (v is not Android.Widget.ImageView buttonImg)
                return;

            buttonImg.Drawable.ClearColorFilter();
            buttonImg.Invalidate();

            var richEditor = new Intent(buttonImg.Context, typeof(RichEditorActivity));
            if (!string.IsNullOrEmpty(zSignOfLunarDayHtmlUserDescription))
                richEditor.PutExtra(RichEditorActivity.HtmlTextBundleKey, zSignOfLunarDayHtmlUserDescription);

            zodiacSignNotesTextEditorActivityResultLauncher.Launch(richEditor);
        }

        /// <summary>
        /// Closes the dialog; SetCanceledOnTouchOutside(false) in OnCreated means touches outside
        /// do not close it.
        /// </summary>
        private void OkClicked(object sender, EventArgs e)
        {
            Dismiss();
        }

        public override void OnDismiss(Android.Content.IDialogInterface dialog)
        {
            base.OnDismiss(dialog);
        }
    }
}
