using System;

using Android.Views;
using Android.OS;
using Android.Widget;
using Android.Content;

using AndroidX.Fragment.App;
using DialogFragment = AndroidX.Fragment.App.DialogFragment;

using TheChronicle.Activities;
using TheChronicle.Helpers;
using TheChronicle.Fragments;

namespace TheChronicle.DialogFragments
{
    public class DialogChooseLocation : DialogFragment
    {
        LinearLayout mGpsDefinition;
        LinearLayout mInputLocation;
        LinearLayout mSearchLocationOnMap;
        Button mButtonCancel;
        
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            base.OnCreateView(inflater, container, savedInstanceState);

            // Inflate the layout containing a title and body text.
            View view = inflater.Inflate(Resource.Layout.dialog_select_location, container, false);

            // Определяем компоненты диалогового окна
            mGpsDefinition = view.FindViewById<LinearLayout>(Resource.Id.mGpsDefinition);
            mInputLocation = view.FindViewById<LinearLayout>(Resource.Id.mInputLocation);
            mSearchLocationOnMap = view.FindViewById<LinearLayout>(Resource.Id.mSearchLocationOnMap);
            mButtonCancel = view.FindViewById<Button>(Resource.Id.buttonCancel);

            // Событие на клике по варианту - Автоматическое определение местоположения
            mGpsDefinition.Click += mGpsDefinition_Click;

            // Событие на клике по варианту - Ручной ввод местоположения
            mInputLocation.Click += mInputLocation_Click;

            // Событие на клике по варианту - Выбор местоположения на карте
            mSearchLocationOnMap.Click += mSearchLocationOnMap_Click;

            if (!((MainActivity)Activity)._isGooglePlayServicesInstalled)
                mSearchLocationOnMap.Visibility = ViewStates.Gone;

            // Обработка события при нажатии на кнопку отменить
            mButtonCancel.Click += delegate {
                Dismiss();
            };

            return view;
        }

        // Обработчики событий выбора определения местоположения
        void mGpsDefinition_Click(object sender, EventArgs e)
        {
            ((MainActivity)Activity).RequestLocationUpdatesButtonOnClick();
            Dismiss();
        }

        void mInputLocation_Click(object sender, EventArgs e)
        {
            var locationDialog = new DialogEntryLocation();
            FragmentTransaction transactionLocation = Activity.SupportFragmentManager.BeginTransaction();
            transactionLocation.AddToBackStack(null);

            // Закрытие окна влечет запуск обработчика,
            // который обновит данные, если искомые параметры найдены
            locationDialog.DialogClosed += OnDialogClosed;

            locationDialog.Show(transactionLocation, "EntryLocation");
        }

        void mSearchLocationOnMap_Click(object sender, EventArgs e)
        {
            LocationHelper.StopRequestLocationUpdates(); //приостановили

            Intent maps = new Intent(Activity, typeof(GMap));
            Activity.StartActivityForResult(maps, MainActivity.GetRequestCodeOfMapActivity);
            Dismiss();
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            Dialog.Window.Attributes.WindowAnimations = Resource.Style.animation;
        }

        // Обработчик закрытия диалогового (Dialog) окна для события ручного ввода местоположения
        void OnDialogClosed(object sender, DialogEntryLocationEventArgs e)
        {
            // если были введены данные, то получаем их и обновляем отображаемую информацию с учётом введенного местоположения
            if (e.IsExistValues == true)
            {
                double latitude = e.ReturnValueOfLatitude;
                double longitude = e.ReturnValueOfLongitude;
                LocationHelper.StopRequestLocationUpdates(); //приостановили

                // сохраняем полученное положение
                ((MainActivity)Activity).SetLatLngToComputation(latitude, longitude, true);

                // Производим обновления элементов интерфейса с учётом введенного местоположения
                Activity.RunOnUiThread(() => MainFragment.UpdateUIData(MainFragment.GetCurrentTime));

                Dismiss();
            }
        }
    }
}
