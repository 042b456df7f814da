/*
 * Shows the stored people as a swipeable list. Once the view exists, a RecyclerView is wired with
 * a vertical layout, dividers, a click listener and an ItemTouchHelper, and people loaded from
 * DataAccess go into a SwipeRVAdapter. The fragment and the adapter share one List instance, so
 * the adapter's inserts and removals appear in personList, and the bounds checks here read its
 * current count. Left swipes delete with an undo snackbar, and right swipes and taps go to the
 * IOnPersonActionListener. OnAddNewItem and OnUpdateItem let the host push changes in.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.Content;
using Android.OS;
using Android.Views;

using AndroidX.Core.Content;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;

using AstroModuleLibrary;
using AstroModuleLibrary.Astrology;
using AstroModuleLibrary.Astrology.ChineseCalendar;
using AstroModuleLibrary.Astrology.Enums;

using Google.Android.Material.Snackbar;

using TheChronicle.Adapters;
using TheChronicle.DataAccessNative;
using TheChronicle.Models;

namespace TheChronicle.Adapters.Swipe
{
    public class SwipeFragment : Fragment, SwipeRVTouchHelper.SwipeRVTouchHelperListener, RecyclerItemClickListener.IOnItemClickListener
    {
        public interface IOnPersonActionListener
        {
            void EditPerson_LaunchFragment(PersonInfo person);

            void ShowPersonDetails(PersonInfo person);
        }

        private RecyclerView recyclerView;
        private SwipeRVAdapter adapter;
        private Context context;

        private List<PersonCharacteristics> personList = new List<PersonCharacteristics>();
        /// <summary>
        /// This is null when the parameterless constructor is used; every call on it goes through
        /// ?. so right swipes and taps then do nothing.
        /// </summary>
        private IOnPersonActionListener personActionListener;

        public SwipeFragment()
        {

        }

        public SwipeFragment(IOnPersonActionListener onPersonActionListener)
        {
            personActionListener = onPersonActionListener;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle? savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.recyclerview_page, container, false);
        }

        public override void OnViewCreated(View view, Bundle? savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // Kept for the adapter, layout manager and snackbar colour; it is set here, so
            // SetupRecyclerView and SetPersonsData must run after it.
            context = view.Context;

            recyclerView = view.FindViewById<RecyclerView>(Resource.Id.rv_clients);

            SetupRecyclerView();
            SetPersonsData();
        }

        private void SetupRecyclerView()
        {
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
                recyclerView.NestedScrollingEnabled = false;

            recyclerView.SetLayoutManager(new LinearLayoutManager(context));
            recyclerView.AddItemDecoration(new DividerItemDecoration(context, DividerItemDecoration.Vertical));
            recyclerView.AddOnItemTouchListener(new RecyclerItemClickListener(Activity, recyclerView, this));

            // Drag directions are 0 and only left and right swipes are enabled; the callback
            // reports back through OnSwiped below.
            ItemTouchHelper itemTouchHelper = new ItemTouchHelper(new SwipeRVTouchHelper(this, 0, ItemTouchHelper.Left | ItemTouchHelper.Right));
            itemTouchHelper.AttachToRecyclerView(recyclerView);
        }

        private void SetPersonsData()
        {
            try
            {
                personList = DataAccess.Instance.GetPersonCharacteristics();
            }
            catch (Org.Json.JSONException x)
            {
                // On a JSON error personList keeps its previous value, the empty list at first, so
                // the adapter still receives a list.
                x.PrintStackTrace();
            }

            adapter = new SwipeRVAdapter(personList, context);
            recyclerView.SetAdapter(adapter);
        }

        public void OnSwiped(int direction, int position)
        {
            if (position < 0 || position >= personList.Count)
                return;
            PersonInfo person = personList[position].PersonInfo;  //odwo³anie siê przez adresy, bo po usuniêciu u¿ytkownika, zerowana jest wartoœæ usuwanego obiektu.

            // The person is captured before RemoveSwipeItem so the Undo action can pass it to
            // AddSwipeItem, which inserts it into the database again under the id that insert
            // returns.
            if (direction == ItemTouchHelper.Left)
            {
                adapter.RemoveSwipeItem(position);

                Snackbar.Make(recyclerView, "Person deleted", Snackbar.LengthLong)
                        .SetActionTextColor(ContextCompat.GetColor(context, Resource.Color.material_blue_500))
                        .SetAction("Undo", v => adapter.AddSwipeItem(position, person))
                        .Show();
            }
            else
            {
                if (direction == ItemTouchHelper.Right)
                {
                    personActionListener?.EditPerson_LaunchFragment(person);
                }
            }
        }

        public void OnAddNewItem(PersonInfo person)
        {
            // New people go to position 0, the top, and the list scrolls there so the new row is
            // visible.
            adapter.AddSwipeItem(0, person);

            recyclerView.ScrollToPosition(0);
        }

        public void OnUpdateItem(PersonInfo person)
        {
            // The row is found by matching PersonInfo.Id, so the incoming person must carry the id
            // of an existing entry.
            PersonCharacteristics oldData = personList.FirstOrDefault<PersonCharacteristics>(p => p.PersonInfo.Id == person.Id);
            int position = personList.IndexOf(oldData);

            adapter.UpdateSwipeItem(position, person);
        }

        public void OnItemClick(View view, int position)
        {
            if (position < 0 || position >= personList.Count)
                return;
            personActionListener?.ShowPersonDetails((personList[position]).PersonInfo);
        }

        public void OnLongItemClick(View view, int position)
        { }
    }
}
