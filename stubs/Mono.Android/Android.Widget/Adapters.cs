// Stands in for Mono.Android's Android.Widget adapters and adapter views: ListView and Spinner call the adapter's GetView and hold the rows as children.
using System;
using System.Collections;
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	public interface IAdapter : Android.Runtime.IJavaObject
	{
		int Count { get; }
		Java.Lang.Object GetItem(int position);
		long GetItemId(int position);
		View GetView(int position, View convertView, ViewGroup parent);
	}
	public interface IListAdapter : IAdapter { }
	public interface ISpinnerAdapter : IAdapter
	{
		View GetDropDownView(int position, View convertView, ViewGroup parent);
	}

	public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
	{
		internal event Action Changed;
		public abstract int Count { get; }
		public abstract Java.Lang.Object GetItem(int position);
		public abstract long GetItemId(int position);
		public abstract View GetView(int position, View convertView, ViewGroup parent);
		public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent);
		public virtual void NotifyDataSetChanged() { Changed?.Invoke(); }
	}

	public abstract class BaseAdapter<T> : BaseAdapter
	{
		public abstract T this[int position] { get; }
		public override Java.Lang.Object GetItem(int position) => AndroidHost.Boxed.Wrap(this[position]);
	}

	// Holds the caller's list (changes to it show after NotifyDataSetChanged); a row is the resource's TextView
	// showing the item's ToString().
	public class ArrayAdapter : BaseAdapter
	{
		readonly IList objects;
		readonly int resource;
		int dropDownResource;
		protected ArrayAdapter(Context context, int resource, IList objects) { Context = context; this.resource = dropDownResource = resource; this.objects = objects; }
		public Context Context { get; }
		public override int Count => objects.Count;
		public override Java.Lang.Object GetItem(int position) => AndroidHost.Boxed.Wrap(objects[position]);
		public override long GetItemId(int position) => position;
		public virtual int GetPosition(Java.Lang.Object item)
		{
			object v = AndroidHost.Boxed.Unwrap(item);
			for (int i = 0; i < objects.Count; i++)
				if (Equals(objects[i], v) || objects[i] is string && objects[i].Equals(v?.ToString())) return i;
			return -1;
		}
		public virtual void SetDropDownViewResource(int resource) { dropDownResource = resource; }
		public override View GetView(int position, View convertView, ViewGroup parent) => Row(resource, position, convertView, parent);
		public override View GetDropDownView(int position, View convertView, ViewGroup parent) => Row(dropDownResource, position, convertView, parent);
		View Row(int res, int position, View convertView, ViewGroup parent)
		{
			var v = convertView ?? LayoutInflater.From(Context).Inflate(res, parent, false);
			// A row that is not a TextView falls back to its Text1 child here. Android's
			// ArrayAdapter, given no field id, throws IllegalStateException for such a row.
			var tv = v as TextView ?? v.FindViewById<TextView>(Android.Resource.Id.Text1);
			tv.Text = objects[position]?.ToString();
			return v;
		}
	}

	public class ArrayAdapter<T> : ArrayAdapter
	{
		public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects) : base(context, textViewResourceId, (IList)(objects as IList ?? new List<T>(objects))) { }
		public ArrayAdapter(Context context, int textViewResourceId, T[] objects) : base(context, textViewResourceId, objects) { }
	}

	public abstract class AdapterView : ViewGroup
	{
		public const int InvalidPosition = -1;
		public class ItemClickEventArgs : EventArgs
		{
			public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
			public AdapterView Parent { get; }
			public View View { get; }
			public int Position { get; }
			public long Id { get; }
		}
		public class ItemLongClickEventArgs : ItemClickEventArgs
		{
			public ItemLongClickEventArgs(bool handled, AdapterView parent, View view, int position, long id) : base(parent, view, position, id) { Handled = handled; }
			public bool Handled { get; set; }
		}
		public class ItemSelectedEventArgs : ItemClickEventArgs
		{
			public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) : base(parent, view, position, id) { }
		}

		protected AdapterView(Context context) : base(context) { }
		protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public event EventHandler<ItemClickEventArgs> ItemClick;
		public event EventHandler<ItemLongClickEventArgs> ItemLongClick;

		internal abstract IAdapter RawAdapter { get; }
		internal virtual int HeadersCount => 0;
		public int Count => (RawAdapter?.Count ?? 0) + HeadersCount;
		public virtual int SelectedItemPosition { get; protected set; } = InvalidPosition;
		public Java.Lang.Object SelectedItem => SelectedItemPosition < 0 ? null : GetItemAtPosition(SelectedItemPosition);

		// Positions count the header views first, as on Android.
		public Java.Lang.Object GetItemAtPosition(int position)
		{
			int p = position - HeadersCount;
			return RawAdapter == null || p < 0 || p >= RawAdapter.Count ? null : RawAdapter.GetItem(p);
		}
		public long GetItemIdAtPosition(int position)
		{
			int p = position - HeadersCount;
			return RawAdapter == null || p < 0 || p >= RawAdapter.Count ? -1 : RawAdapter.GetItemId(p);
		}
		public virtual bool PerformItemClick(View view, int position, long id)
		{
			if (ItemClick == null) return false;
			ItemClick(this, new ItemClickEventArgs(this, view, position, id));
			return true;
		}
		public virtual bool PerformItemLongClick(View view, int position, long id)
		{
			if (ItemLongClick == null) return false;
			var e = new ItemLongClickEventArgs(true, this, view, position, id);
			ItemLongClick(this, e);
			return e.Handled;
		}
	}

	public abstract class AdapterView<T> : AdapterView where T : class, IAdapter
	{
		T adapter;
		protected AdapterView(Context context) : base(context) { }
		protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		internal override IAdapter RawAdapter => adapter;
		public virtual T Adapter
		{
			get => adapter;
			set
			{
				if (adapter is BaseAdapter o) o.Changed -= OnDataSetChanged;
				adapter = value;
				if (adapter is BaseAdapter n) n.Changed += OnDataSetChanged;
				OnDataSetChanged();
			}
		}
		protected abstract void OnDataSetChanged();
	}

	public abstract class AbsListView : AdapterView<IListAdapter>
	{
		protected AbsListView(Context context) : base(context) { }
		protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public virtual bool FastScrollEnabled { get; set; }

		// The rows: header views, then GetView for every item, all held as children.
		protected override void OnDataSetChanged()
		{
			RemoveAllViews();
			foreach (var h in Headers) AddView(h);
			// Every row is built at once with no convertView and kept, and a null row becomes an
			// empty View. Android builds only the rows on screen and reuses their views.
			for (int i = 0; i < (Adapter?.Count ?? 0); i++) AddView(Adapter.GetView(i, null, this) ?? new View(Context));
		}
		internal readonly List<View> Headers = new List<View>();
		internal override int HeadersCount => Headers.Count;
	}

	public class ListView : AbsListView
	{
		public ListView(Context context) : base(context) { }
		public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public override IListAdapter Adapter { get => base.Adapter; set => base.Adapter = value; }
		public virtual void AddHeaderView(View v) { Headers.Add(v); OnDataSetChanged(); }
	}

	public abstract class AbsSpinner : AdapterView<ISpinnerAdapter>
	{
		protected AbsSpinner(Context context) : base(context) { }
		protected AbsSpinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}

	// Holds the selected item's view as its one child. As on Android, the selection is reported after the
	// layout pass (posted), once per change from the last reported position.
	public class Spinner : AbsSpinner
	{
		int reported = InvalidPosition;
		bool pending;
		public Spinner(Context context) : base(context) { }
		public Spinner(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public event EventHandler<ItemSelectedEventArgs> ItemSelected;
		// A new adapter forgets the last reported position (AbsSpinner.setAdapter), so its selection is reported.
		public override ISpinnerAdapter Adapter { get => base.Adapter; set { reported = InvalidPosition; base.Adapter = value; } }

		public virtual void SetSelection(int position)
		{
			if (position < 0 || position >= (Adapter?.Count ?? 0)) return;
			Select(position);
		}
		protected override void OnDataSetChanged()
		{
			int n = Adapter?.Count ?? 0;
			Select(n == 0 ? InvalidPosition : Math.Clamp(SelectedItemPosition, 0, n - 1));
		}
		void Select(int position)
		{
			SelectedItemPosition = position;
			RemoveAllViews();
			if (position >= 0) AddView(Adapter.GetView(position, null, this));
			if (pending) return;
			pending = true;
			AndroidHost.MainThread.Post(() =>
			{
				pending = false;
				int p = SelectedItemPosition;
				if (p == reported) return;
				reported = p;
				if (p >= 0) ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, GetChildAt(0), p, Adapter.GetItemId(p)));
			});
		}
	}

	// The suggestions are the adapter's items; PerformCompletion(row) picks one, as a tap on the drop-down does.
	public class AutoCompleteTextView : EditText
	{
		IListAdapter adapter;
		public AutoCompleteTextView(Context context) : base(context) { }
		public AutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;
		public IListAdapter Adapter { get => adapter; set => adapter = value; }
		/// <summary>
		/// Threshold is kept but not used. The suggestions are the adapter's items as they stand,
		/// with no filtering by the typed text.
		/// </summary>
		public virtual int Threshold { get; set; } = 2;
		public void PerformCompletion(int position)
		{
			if (adapter == null || position < 0 || position >= adapter.Count) return;
			Text = adapter.GetItem(position)?.ToString();
			// Parent and view are null here. Android passes the drop-down's list view and the
			// tapped row.
			ItemClick?.Invoke(this, new AdapterView.ItemClickEventArgs(null, null, position, adapter.GetItemId(position)));
		}
	}
}

namespace AndroidHost
{
	// A managed value where Android hands back a java.lang.Object (adapter items, as Xamarin's JavaObject wrapper).
	public sealed class Boxed : Java.Lang.Object
	{
		public object Value { get; }
		Boxed(object value) { Value = value; }
		public static Java.Lang.Object Wrap(object value) => value switch { null => null, Java.Lang.Object o => o, string s => s, int i => i, bool b => b, _ => new Boxed(value) };
		public static object Unwrap(Java.Lang.Object o) => o is Boxed b ? b.Value : o;
		public override string ToString() => Value.ToString();
		public override bool Equals(object obj) => obj is Boxed b ? Equals(Value, b.Value) : Equals(Value, obj);
		public override int GetHashCode() => Value.GetHashCode();
	}
}
