/*
 * Shows a prompt with no title bar that offers the full version of the app. One button opens its
 * store listing and the other closes the prompt. OnCreateView inflates the layout and wires both
 * buttons. OnViewCreated then sets outside-touch cancelling and the window animation on the dialog
 * the fragment created.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Android.Content;

namespace TheChronicle.DialogFragments
{
    class DialogGetFullVersion : DialogFragment
    {
        public static readonly string TAG = "GetFullVersion" + typeof(DialogGetFullVersion).Name.ToUpper();

        // Fields        
        private Button mButtonBuy;
        private Button mButtonCancel;
        


        public static DialogGetFullVersion NewInstance()
        {
            DialogGetFullVersion fragment = new DialogGetFullVersion();
            return fragment;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Window features must be requested before the dialog's content is set, which is why
            // this comes before the layout is inflated and returned.
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            base.OnCreateView(inflater, container, savedInstanceState);
            View view = inflater.Inflate(Resource.Layout.dlg_get_full_version, container, false);

            // Retrieve all elements

            mButtonBuy = view.FindViewById<Button>(Resource.Id.buttonBuy);
            mButtonCancel = view.FindViewById<Button>(Resource.Id.buttonCancel);

            mButtonBuy.Click += (b, c) =>
            {
                string playMarketURLText = "market://details?id=com.belratra.moon_calendar_plus";
                // An ACTION_VIEW intent with a market: URI is handled by a store app installed on
                // the device.
                Intent intent1 = new Intent(Intent.ActionView, Android.Net.Uri.Parse(playMarketURLText));
                StartActivity(intent1);
            };

            mButtonCancel.Click += (b, c) =>
            {
                // Cancel only closes the prompt; nothing else is recorded.
                Dismiss();
            };

            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            Dialog.SetCanceledOnTouchOutside(true);
            // Applies the animation style to the dialog's window as it opens and closes.
            Dialog.Window.Attributes.WindowAnimations = Resource.Style.GetFullVersionAnimation;
        }
    }
}
