/*
 * Tracks whether the soft keyboard is visible for one activity. On each global layout pass of the
 * content root it compares the root height with the visible window frame.
 * KeyboardVisibilityChangedEvent is raised only when that state flips. The class registers for
 * application lifecycle callbacks: pause removes the layout listener, resume adds it back, and
 * destroy removes it. Lifecycle events from any activity act on the tracked one, and the callbacks
 * are unregistered only when the tracked activity is destroyed. Hide and show helpers go through
 * InputMethodManager.
 */
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Content;
using Android.Views.InputMethods;
using Android;

namespace TheChronicle.Helpers
{
    public class SoftKeyboardUtil : Java.Lang.Object, ViewTreeObserver.IOnGlobalLayoutListener, Android.App.Application.IActivityLifecycleCallbacks
    {
        // Контекст 
        Android.App.Activity activity;
        // Базовый корневой слой отображения приложения.
        private View activityRootView;
        // Высота клавиатуры.
        private readonly int EstimatedKeyboardDP;
        // Будет ли показана прокладка клавиатуры
        private bool wasShown;
        // Объект для получения видимой области экрана.
        private readonly Rect r = new Rect();
        // Высота клавиатуры по умолчанию
        private const int DefaultKeyboardDP = 100;
        public event System.EventHandler<bool> KeyboardVisibilityChangedEvent;

      

        /// <summary>
        /// This uses the content child's height, while IsKeyboardShowing uses the window root's
        /// height, so the two can disagree. A 1920 px root with a visible frame from 0 to 1100
        /// gives 820.
        /// </summary>
        public int KeyboardHeight
        {
            get
            {
                // Получить информацию о видимой области экрана.
                activityRootView.GetWindowVisibleDisplayFrame(r);
                // Высота клавиатуры является высотой корневого слоя Activity минус высота видимой области экрана.
                return activityRootView.Height - (r.Bottom - r.Top);
            }
        }

        /// <summary>
        /// The baseline is 100 dp, raised to 148 dp on Lollipop and later. The content view must
        /// already be set, or no listener is attached.
        /// </summary>
        public SoftKeyboardUtil(Android.App.Activity activity)
        {
            // высота клавиатуры по умолчанию
            EstimatedKeyboardDP = DefaultKeyboardDP + (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop ? 48 : 0);
            this.activity = activity;
            AddLayoutChangeListener();
            activity.Application.RegisterActivityLifecycleCallbacks(this);
        }
        private void AddLayoutChangeListener()
        {
            // The first child of the content frame is the activity's own layout. If it is absent,
            // the method returns without attaching anything.
            activityRootView = ((ViewGroup)activity.FindViewById(Android.Resource.Id.Content)).GetChildAt(0);
            if (activityRootView == null)
            {
                return;
            }
            activityRootView.ViewTreeObserver.AddOnGlobalLayoutListener(this);
        }
        /// <summary>
        /// Проверьте, отображается ли клавиатура
        /// </summary>
        public bool IsKeyboardShowing
        {
            get
            {
                // Конвертация DP clave в pixels
                var estimatedKeyboardHeight = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, (float)EstimatedKeyboardDP, activityRootView.Resources.DisplayMetrics);

                // Получить информацию о видимой области экрана
                activityRootView.GetWindowVisibleDisplayFrame(r);

                // Высота клавиатуры является высотой корневого слоя Activity минус высота видимой области экрана.
                var heightDiff = activityRootView.RootView.Height - (r.Bottom - r.Top);

                return heightDiff >= estimatedKeyboardHeight;
            }
        }

        public void OnGlobalLayout()
        {
            var isShown = IsKeyboardShowing;

            // wasShown starts false, so layouts with the keyboard hidden raise nothing until it
            // first appears.
            if (isShown == wasShown)
            {
                return;
            }
            wasShown = isShown;
            KeyboardVisibilityChangedEvent?.Invoke(this, isShown);
        }
        private void RemoveLayoutChangeListener()
        {
            activityRootView = ((ViewGroup)activity.FindViewById(Android.Resource.Id.Content)).GetChildAt(0);
            if (activityRootView == null)
            {
                return;
            }
            var vto = activityRootView.ViewTreeObserver;
            // Удалить глобальный GlobalLayoutListener.
            if ((int)Build.VERSION.SdkInt >= 16)
            {
                vto.RemoveOnGlobalLayoutListener(this);
            }
            else
            {
                vto.RemoveGlobalOnLayoutListener(this);
            }
        }

        public void OnActivityCreated(Android.App.Activity activity, Bundle savedInstanceState)
        {
        }

        public void OnActivityDestroyed(Android.App.Activity activity)
        {
            if (activity == null)
            {
                return;
            }
            // The parameter shadows the field, but the listener is removed from the tracked
            // activity's root whichever activity was destroyed.
            RemoveLayoutChangeListener();
            if (activity == this.activity)
            {
                activity.Application.UnregisterActivityLifecycleCallbacks(this);
            }
        }

        public void OnActivityPaused(Android.App.Activity activity)
        {
            if (activity == null)
            {
                return;
            }
            RemoveLayoutChangeListener();
        }

        public void OnActivityResumed(Android.App.Activity activity)
        {
            if (activity == null)
            {
                return;
            }
            AddLayoutChangeListener();
        }

        public void OnActivitySaveInstanceState(Android.App.Activity activity, Bundle outState)
        {
        }

        public void OnActivityStarted(Android.App.Activity activity)
        {
        }

        public void OnActivityStopped(Android.App.Activity activity)
        {
        }

        public void HideKeyboard()
        {
            var inputMethodManager = (InputMethodManager)activity.GetSystemService(Context.InputMethodService);
            var view = this.activity.CurrentFocus;
            if (view == null)
            {
                // A freshly made view is never attached to a window, so its WindowToken is null.
                // Without a focused view, the content view's token is always used.
                view = new View(this.activity);
            }
            if (view.WindowToken == null)
            {
                view = this.activity.Window.DecorView.FindViewById(Android.Resource.Id.Content);
            }
            inputMethodManager.HideSoftInputFromWindow(view.WindowToken, HideSoftInputFlags.None);
        }

        public void ShowKeyboard()
        {
            var inputMethodManager = (InputMethodManager)activity.GetSystemService(Context.InputMethodService);
            if (inputMethodManager == null) return;
            // ToggleSoftInput flips the current state, so calling this while the keyboard is
            // already shown hides it.
            inputMethodManager.ToggleSoftInput(ShowFlags.Forced, HideSoftInputFlags.ImplicitOnly);

        }
    }
}
