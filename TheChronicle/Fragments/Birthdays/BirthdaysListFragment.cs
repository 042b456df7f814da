/*
 * Hosts the birthdays screen. It puts a SwipeFragment list into its layout and, when asked, swaps
 * in create, edit or details fragments on the activity's back stack. It is passed to SwipeFragment
 * as the listener, so list actions come back through EditPerson_LaunchFragment and
 * ShowPersonDetails. New people return from the create fragment through an event to SaveNewPerson,
 * and edited ones through BirthdayViewModel to UpdatePerson; both are handed on to the list.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.Lifecycle;
using System;
using TheChronicle.Activities;
using TheChronicle.Adapters.Swipe;
using TheChronicle.Models;
using TheChronicle.Models.Parcelables;

namespace TheChronicle.Fragments.Birthdays
{
    public class BirthdaysListFragment : AndroidX.Fragment.App.Fragment, SwipeFragment.IOnPersonActionListener
    {
        Android.Widget.FrameLayout layoutContainer;
        AndroidX.AppCompat.App.AppCompatActivity activity;
        public SwipeFragment swipeFragmentInstance;
        /// <summary>
        /// Bundle key under which the person is wrapped for the edit and details fragments.
        /// </summary>
        public const string UserParcelable = "PersonInfoParcelable";
        private AndroidX.AppCompat.Widget.Toolbar mToolbar;

        /// <summary>
        /// Retained, so the fragment instance and its swipeFragmentInstance survive configuration
        /// changes.
        /// </summary>
        public BirthdaysListFragment() { RetainInstance = true; }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.listview, null);
            activity = this.Activity as AppCompatActivity;
            // Needed so that OnCreateOptionsMenu is called and the add-person item appears.
            HasOptionsMenu = true;
            // The toolbar belongs to the activity, not to this fragment's view, so its colour and
            // title change for the whole screen.
            mToolbar = Activity.FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar_akt);
            mToolbar.SetBackgroundColor(Android.Graphics.Color.ParseColor("#00327A"));

            layoutContainer = view.FindViewById<FrameLayout>(Resource.Id.contentContainer);

            swipeFragmentInstance = new SwipeFragment(this);
            // Uses the activity's fragment manager to put a new list, with this fragment as its
            // listener, into contentContainer.
            Activity.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.contentContainer, swipeFragmentInstance).Commit();
            mToolbar.Title = GetString(Resource.String.PersonOfTheDay);
            return view;
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater menuInflater)
        {
            menuInflater.Inflate(Resource.Menu.fav_options_menu, menu);
            base.OnCreateOptionsMenu(menu, menuInflater);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Other items go to the base implementation.
            if (item.ItemId == Resource.Id.action_create_person)
            {
                AddNewPerson();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        private void AddNewPerson()
        {
            CreatePerson_LaunchFragment();//запускаем фрагмент заполения данных о новом человеке для напоминаний о его ДР
        }

        private void SaveNewPerson(PersonInfo person)
        {
            // Runs when the create fragment raises OnSendAddPersonEvent. It relies on the list
            // fragment created in OnCreateView.
            swipeFragmentInstance.OnAddNewItem(person);
        }

        private void UpdatePerson(PersonInfo person)
        {
            swipeFragmentInstance.OnUpdateItem(person);
        }

        public override void OnPause()
        {
            base.OnPause();
        }

        public override void OnResume()
        {
            base.OnResume();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
        }

        void CreatePerson_LaunchFragment()
        {
            BirthdayCreatePersonFragment fragment = new BirthdayCreatePersonFragment();
            // This subscription is what routes the new person back to the list.
            fragment.OnSendAddPersonEvent += SaveNewPerson;
            string tag = typeof(BirthdayCreatePersonFragment).Name;
            ReplaceFragment(fragment, tag);
        }

        public void EditPerson_LaunchFragment(PersonInfo person)
        {
            BirthdayEditPersonFragment fragment = new BirthdayEditPersonFragment();
            // ViewModelProvider(this) scopes the view model to this fragment. The same
            // BirthdayViewModel comes back while this fragment's store lives, so raising its
            // update event reaches UpdatePerson.
            BirthdayViewModel viewModel = new ViewModelProvider(this).Get(Java.Lang.Class.FromType(typeof(BirthdayViewModel))) as BirthdayViewModel;
            viewModel.OnUpdatePersonEvent += UpdatePerson;
            // The person reaches the edit fragment inside a parcelable stored under
            // UserParcelable.
            PersonInfoParcelable personParcel = new PersonInfoParcelable();
            personParcel.Person = person;
            Bundle bundle = new Bundle();
            bundle.PutParcelable(UserParcelable, personParcel);
            fragment.Arguments = bundle;
            string tag = typeof(BirthdayEditPersonFragment).Name;
            ReplaceFragment(fragment, tag);
        }

        public void ShowPersonDetails(PersonInfo person)
        {
            BirthdayDetailsPersonFragment fragment = new BirthdayDetailsPersonFragment();
            PersonInfoParcelable personParcel = new PersonInfoParcelable();
            personParcel.Person = person;
            Bundle bundle = new Bundle();
            bundle.PutParcelable(UserParcelable, personParcel);
            fragment.Arguments = bundle;
            string tag = typeof(BirthdayDetailsPersonFragment).Name;
            ReplaceFragment(fragment, tag);
        }


        private void ReplaceFragment(AndroidX.Fragment.App.Fragment fragment, string tag)
        {
            // Skips the transaction when the fragment is already on screen.
            if (fragment.IsVisible)
                return;

            AndroidX.Fragment.App.FragmentTransaction ft = Activity.SupportFragmentManager.BeginTransaction();
            // Fills fragmentContainer. AddToBackStack under the same tag lets Back return to the
            // previous content.
            ft.Replace(Resource.Id.fragmentContainer, fragment, tag);            
            ft.AddToBackStack(tag);
            ft.Commit();
        }
    }

    /// <summary>
    /// Carries edited people back to BirthdaysListFragment through an event.
    /// </summary>
    public class BirthdayViewModel : AndroidX.Lifecycle.ViewModel
    {
        public event PersonDelegate OnUpdatePersonEvent;
        public delegate void PersonDelegate(PersonInfo person);
        internal void UpdatePersonData(PersonInfo person)
        {
            // With no subscriber, the null-conditional call does nothing.
            OnUpdatePersonEvent?.Invoke(person);
        }

        protected override void OnCleared()
        {
            base.OnCleared();
        }
    }
}
