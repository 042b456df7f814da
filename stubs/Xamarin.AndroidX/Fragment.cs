// Stands in for AndroidX.Fragment: FragmentManager runs its transactions on the main thread (Commit posts them), moves each
// fragment through its lifecycle with the host (attach, create, view into its container, start, resume, and back down),
// keeps the back stack that Back pops, and adds the fragments' options menus; DialogFragment shows its dialog while started.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using AndroidX.Activity.Result;
using AndroidX.Activity.Result.Contract;
using AndroidX.Lifecycle;

namespace AndroidX.Fragment.App
{
	public class Fragment : Java.Lang.Object, ILifecycleOwner, IViewModelStoreOwner
	{
		internal const int Initializing = 0, Attached = 1, Created = 2, ViewCreated = 3, Started = 4, Resumed = 5;

		internal int state;
		internal FragmentActivity activity;
		internal FragmentManager manager;
		internal int containerId;
		internal bool fromLayout;
		FragmentManager child;
		bool hasOptionsMenu;
		readonly LifecycleRegistry lifecycle = new LifecycleRegistry();

		public Fragment() { }

		public FragmentActivity Activity => activity;
		public virtual Context Context => activity;
		public Resources Resources => (activity ?? throw new Java.Lang.IllegalStateException($"Fragment {this} not attached to a context.")).Resources;
		public virtual Bundle Arguments { get; set; }
		/// <summary>
		/// Only kept as a value: it changes nothing in the lifecycle here, unlike AndroidX, where a
		/// retained fragment outlives the recreation of its activity.
		/// </summary>
		public virtual bool RetainInstance { get; set; }
		public View View { get; internal set; }
		public int Id { get; internal set; }
		public string Tag { get; internal set; }
		internal bool IsAdded => manager != null && manager.added.Contains(this);
		public bool IsVisible => IsAdded && View != null && View.Parent != null && View.Visibility == ViewStates.Visible;
		public global::AndroidX.Lifecycle.Lifecycle Lifecycle => lifecycle;
		public FragmentManager ChildFragmentManager => child ??= new FragmentManager(this);

		public virtual bool HasOptionsMenu
		{
			get => hasOptionsMenu;
			set { if (hasOptionsMenu == value) return; hasOptionsMenu = value; if (IsAdded) manager.InvalidateMenu(); }
		}

		public string GetString(int resId) => Resources.GetString(resId);

		public virtual void StartActivity(Intent intent) => (activity ?? throw new Java.Lang.IllegalStateException($"Fragment {this} not attached to Activity")).StartActivity(intent);

		/// <summary>
		/// The contract is not passed on in this stub, unlike AndroidX, where it builds the
		/// launched intent and parses the result handed to the callback.
		/// </summary>
		public ActivityResultLauncher RegisterForActivityResult(ActivityResultContract contract, IActivityResultCallback callback)
			=> new ActivityResultLauncher.Host(() => activity, callback);

		public virtual void OnAttach(Context context) { }
		public virtual void OnCreate(Bundle savedInstanceState) { }
		public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
		public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
		public virtual void OnActivityCreated(Bundle savedInstanceState) { }
		public virtual void OnResume() { }
		public virtual void OnPause() { }
		public virtual void OnStop() { }
		public virtual void OnDestroyView() { }
		public virtual void OnDestroy() { }
		public virtual void OnSaveInstanceState(Bundle outState) { }
		public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater) { }
		public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

		// The steps of the lifecycle, up and down (FragmentManager.Move).
		internal virtual void Up(int to)
		{
			if (state < Attached && to >= Attached)
			{
				activity = manager.Activity;
				OnAttach(activity);
				state = Attached;
			}
			if (state < Created && to >= Created)
			{
				// OnCreate always gets null here, even after the activity was recreated, unlike
				// AndroidX, which passes the bundle the fragment saved.
				OnCreate(null);
				state = Created;
			}
			if (state < ViewCreated && to >= ViewCreated)
			{
				var container = fromLayout || containerId == 0 ? null : manager.Container(containerId);
				View = CreateView(LayoutInflater.From(activity), container);
				if (View != null && container != null) container.AddView(View);
				if (View != null) OnViewCreated(View, null);
				OnActivityCreated(null);
				state = ViewCreated;
				child?.Dispatch(ViewCreated);
			}
			// Reaching Started runs no fragment callback in this stub, unlike AndroidX, which
			// calls the fragment's OnStart here.
			if (state < Started && to >= Started)
			{
				state = Started;
				child?.Dispatch(Started);
			}
			if (state < Resumed && to >= Resumed)
			{
				OnResume();
				state = Resumed;
				child?.Dispatch(Resumed);
				lifecycle.Resume();
			}
		}

		internal virtual View CreateView(LayoutInflater inflater, ViewGroup container) => OnCreateView(inflater, container, null);

		internal virtual void Down(int to)
		{
			if (state == Resumed && to < Resumed)
			{
				child?.Dispatch(Started);
				lifecycle.Pause();
				OnPause();
				state = Started;
			}
			if (state == Started && to < Started)
			{
				child?.Dispatch(ViewCreated);
				OnStop();
				state = ViewCreated;
			}
			if (state == ViewCreated && to < ViewCreated)
			{
				child?.Dispatch(Created);
				OnDestroyView();
				if (View?.Parent is ViewGroup parent) parent.RemoveView(View);
				View = null;
				state = Created;
			}
			if (state == Created && to < Created)
			{
				child?.Dispatch(Initializing);
				OnDestroy();
				// View models are cleared whenever the fragment is destroyed, unlike AndroidX,
				// which keeps them while the activity is only being recreated for a configuration
				// change.
				ViewModelProvider.Clear(this);
				state = Attached;
			}
			if (state == Attached && to < Attached)
			{
				activity = null;
				state = Initializing;
			}
		}
	}

	public class FragmentActivity : AndroidX.Activity.ComponentActivity
	{
		FragmentManager fragments;

		public virtual FragmentManager SupportFragmentManager => fragments ??= new FragmentManager(this);

		protected override void OnCreate(Bundle savedInstanceState) { base.OnCreate(savedInstanceState); SupportFragmentManager.Dispatch(Fragment.Created); }
		protected override void OnStart() { base.OnStart(); SupportFragmentManager.Dispatch(Fragment.Started); }
		protected override void OnPostResume() { base.OnPostResume(); SupportFragmentManager.Dispatch(Fragment.Resumed); }
		protected override void OnPause() { SupportFragmentManager.Dispatch(Fragment.Started); base.OnPause(); }
		protected override void OnStop() { SupportFragmentManager.Dispatch(Fragment.ViewCreated); base.OnStop(); }
		protected override void OnDestroy() { SupportFragmentManager.Dispatch(Fragment.Initializing); base.OnDestroy(); }
		protected override void OnSaveInstanceState(Bundle outState) { base.OnSaveInstanceState(outState); SupportFragmentManager.Save(outState); }
	}

	public class FragmentManager : Java.Lang.Object
	{
		internal readonly List<Fragment> added = new List<Fragment>();
		readonly List<FragmentTransaction> backStack = new List<FragmentTransaction>();
		readonly FragmentActivity host;
		readonly Fragment parent;
		int state;

		internal FragmentManager(FragmentActivity host) { this.host = host; }
		internal FragmentManager(Fragment parent) { this.parent = parent; state = parent.state; }

		internal FragmentActivity Activity => host ?? parent.activity;

		[ModuleInitializer]
		internal static void Hooks()
		{
			AndroidHost.Device.FragmentBack = a => a is FragmentActivity f && f.SupportFragmentManager.PopBackStackImmediate();
			AndroidHost.Device.FragmentMenus = (a, menu) => { if (a is FragmentActivity f) f.SupportFragmentManager.CreateMenus(menu, a.MenuInflater); };
			AndroidHost.Device.FragmentMenuSelected = (a, item) => a is FragmentActivity f && f.SupportFragmentManager.MenuSelected(item);
		}

		public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

		public Fragment FindFragmentById(int id) => added.LastOrDefault(f => f.Id == id) ?? backStack.SelectMany(t => t.Removed).LastOrDefault(f => f.Id == id);
		public Fragment FindFragmentByTag(string tag) => tag == null ? null : added.LastOrDefault(f => f.Tag == tag) ?? backStack.SelectMany(t => t.Removed).LastOrDefault(f => f.Tag == tag);

		public void PopBackStack() => AndroidHost.MainThread.Post(() => PopBackStackImmediate());

		/// <summary>Undoes the last transaction put on the back stack; false if there is none.</summary>
		public bool PopBackStackImmediate()
		{
			if (backStack.Count == 0) return false;
			var t = backStack[backStack.Count - 1];
			backStack.RemoveAt(backStack.Count - 1);
			t.Reverse();
			InvalidateMenu();
			return true;
		}

		// Pops the back stack down to this transaction, it included (a DialogFragment shown on the back stack is dismissed).
		internal void PopBackStack(FragmentTransaction t) => AndroidHost.MainThread.Post(() =>
		{
			if (backStack.Contains(t)) while (backStack.Contains(t)) PopBackStackImmediate();
		});

		internal void Executed(FragmentTransaction t)
		{
			if (t.OnBackStack) backStack.Add(t);
			InvalidateMenu();
		}

		internal void Add(Fragment f, int containerId, string tag)
		{
			if (f.manager != null && f.manager != this) throw new Java.Lang.IllegalStateException($"Fragment {f} is already added to another FragmentManager");
			if (added.Contains(f)) throw new Java.Lang.IllegalStateException($"Fragment already added: {f}");
			f.manager = this;
			f.containerId = containerId;
			f.Id = containerId;
			if (tag != null) f.Tag = tag;
			added.Add(f);
			Move(f, state);
		}

		// A fragment kept for the back stack only loses its view; any other is destroyed and let go.
		internal void Remove(Fragment f, bool keep)
		{
			if (!added.Remove(f)) return;
			Move(f, keep ? Math.Min(state, Fragment.Created) : Fragment.Initializing);
			if (!keep) f.manager = null;
		}

		void Move(Fragment f, int to) { if (to > f.state) f.Up(to); else if (to < f.state) f.Down(to); }

		// The host's state; when it is destroyed its fragments are let go (the app may add them to the next host).
		internal void Dispatch(int to)
		{
			state = to;
			foreach (var f in added.ToArray()) Move(f, to);
			if (to != Fragment.Initializing) return;
			foreach (var f in added.Concat(backStack.SelectMany(t => t.Removed)).ToArray()) { f.Down(Fragment.Initializing); f.manager = null; }
			added.Clear();
			backStack.Clear();
		}

		internal ViewGroup Container(int id)
			=> (parent != null ? parent.View?.FindViewById(id) : host.FindViewById(id)) as ViewGroup
				?? throw new Java.Lang.IllegalArgumentException($"No view found for id 0x{id:x} ({AndroidHost.ResourceTable.NameOf(id)}) for fragment");

		internal void InvalidateMenu()
		{
			var a = Activity;
			if (a != null) AndroidHost.MainThread.Post(a.InvalidateOptionsMenu);
		}

		internal void CreateMenus(IMenu menu, MenuInflater inflater)
		{
			foreach (var f in added.ToArray())
			{
				if (f.HasOptionsMenu && f.state >= Fragment.Created) f.OnCreateOptionsMenu(menu, inflater);
				if (f.state >= Fragment.Created) f.ChildFragmentManager.CreateMenus(menu, inflater);
			}
		}

		internal bool MenuSelected(IMenuItem item)
			=> added.ToArray().Any(f => f.state >= Fragment.Created && (f.HasOptionsMenu && f.OnOptionsItemSelected(item) || f.ChildFragmentManager.MenuSelected(item)));

		internal void Save(Bundle outState)
		{
			// Each fragment writes into a fresh bundle that is then dropped, so nothing it saves
			// comes back, unlike AndroidX, which keeps the fragment's state in the activity's
			// saved state and restores it.
			foreach (var f in added.ToArray()) if (f.state >= Fragment.Created) { f.OnSaveInstanceState(new Bundle()); f.ChildFragmentManager.Save(outState); }
		}

		/// <summary>A &lt;fragment&gt; element of a layout (the LayoutInflater's call): the fragment is made and added to the
		/// activity's manager (or found there again), and its view returned.</summary>
		public static View InflateFragmentTag(Context context, string className, int id, string tag, ViewGroup parent)
		{
			var c = context;
			while (!(c is FragmentActivity) && c is ContextWrapper w) c = w.BaseContext;
			var activity = c as FragmentActivity ?? throw new Java.Lang.IllegalStateException("A <fragment> needs a FragmentActivity");
			var manager = activity.SupportFragmentManager;
			var f = (id != 0 ? manager.FindFragmentById(id) : null) ?? manager.FindFragmentByTag(tag);
			if (f == null)
			{
				var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null)
					?? throw new Java.Lang.IllegalStateException($"Fragment class {className} not found");
				f = (Fragment)Activator.CreateInstance(type);
				f.fromLayout = true;
				manager.Add(f, id != 0 ? id : parent?.Id ?? 0, tag);
			}
			if (f.state < Fragment.ViewCreated) f.Up(Fragment.ViewCreated);
			if (f.View == null) throw new Java.Lang.IllegalStateException($"Fragment {className} did not create a view.");
			if (id != 0) f.View.Id = id;
			return f.View;
		}
	}

	public class FragmentTransaction : Java.Lang.Object
	{
		enum Op { Add, Replace, Remove }

		readonly FragmentManager manager;
		readonly List<(Op op, int container, Fragment fragment, string tag, List<Fragment> removed)> ops = new List<(Op, int, Fragment, string, List<Fragment>)>();
		bool committed;

		internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }

		internal bool OnBackStack { get; private set; }
		internal IEnumerable<Fragment> Removed => ops.SelectMany(o => o.op == Op.Remove ? new[] { o.fragment } : o.removed ?? Enumerable.Empty<Fragment>());

		public FragmentTransaction Add(int containerViewId, Fragment fragment) => Add(containerViewId, fragment, null);
		public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) { ops.Add((Op.Add, containerViewId, fragment, tag, null)); return this; }
		public FragmentTransaction Add(Fragment fragment, string tag) => Add(0, fragment, tag);
		public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Replace(containerViewId, fragment, null);
		public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag) { ops.Add((Op.Replace, containerViewId, fragment, tag, null)); return this; }
		public FragmentTransaction Remove(Fragment fragment) { ops.Add((Op.Remove, 0, fragment, null, null)); return this; }
		/// <summary>
		/// The name is dropped in this stub, unlike AndroidX, which keeps it with the back stack
		/// entry so that entry can be popped by name.
		/// </summary>
		public FragmentTransaction AddToBackStack(string name) { OnBackStack = true; return this; }

		/// <summary>Runs the transaction on the main thread after the current work (as Android does).</summary>
		public int Commit()
		{
			if (committed) throw new Java.Lang.IllegalStateException("commit already called");
			committed = true;
			AndroidHost.MainThread.Post(Run);
			// Always -1 in this stub, even after AddToBackStack, unlike AndroidX, which then
			// returns the identifier of the back stack entry.
			return -1;
		}

		void Run()
		{
			for (int i = 0; i < ops.Count; i++)
			{
				var (op, container, f, tag, _) = ops[i];
				switch (op)
				{
					case Op.Add: manager.Add(f, container, tag); break;
					case Op.Remove: manager.Remove(f, OnBackStack); break;
					case Op.Replace:
						var removed = manager.added.Where(x => x.containerId == container && x != f).ToList();
						foreach (var x in removed) manager.Remove(x, OnBackStack);
						ops[i] = (op, container, f, tag, removed);
						if (!manager.added.Contains(f)) manager.Add(f, container, tag);
						break;
				}
			}
			manager.Executed(this);
		}

		// Popping the back stack: each operation undone, the last first.
		internal void Reverse()
		{
			for (int i = ops.Count - 1; i >= 0; i--)
			{
				var (op, container, f, tag, removed) = ops[i];
				if (op == Op.Remove) manager.Add(f, f.containerId, null);
				else
				{
					manager.Remove(f, false);
					if (removed != null) foreach (var x in removed) manager.Add(x, x.containerId, null);
				}
			}
		}
	}

	public class DialogFragment : Fragment, IDialogInterface.IOnDismissListener
	{
		Dialog dialog;
		bool dismissed, viewDestroyed;
		FragmentTransaction shownBy;

		public DialogFragment() { }

		public virtual Dialog Dialog => dialog;

		public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity);

		public virtual void Show(FragmentManager manager, string tag)
		{
			dismissed = false;
			shownBy = null;
			manager.BeginTransaction().Add(this, tag).Commit();
		}

		public virtual int Show(FragmentTransaction transaction, string tag)
		{
			dismissed = false;
			shownBy = transaction;
			return transaction.Add(this, tag).Commit();
		}

		public virtual void Dismiss()
		{
			if (dismissed) return;
			dismissed = true;
			dialog?.Dismiss();
			viewDestroyed = true;
			if (shownBy != null && shownBy.OnBackStack) manager?.PopBackStack(shownBy);
			else if (IsAdded) manager.BeginTransaction().Remove(this).Commit();
		}

		/// <summary>The dialog went away (Back, a button): the fragment goes with it.</summary>
		public virtual void OnDismiss(IDialogInterface dialog) { if (!viewDestroyed) Dismiss(); }

		// The dialog is made before the view; a view from OnCreateView becomes its content.
		internal override View CreateView(LayoutInflater inflater, ViewGroup container)
		{
			viewDestroyed = false;
			dialog = OnCreateDialog(null);
			var view = base.CreateView(inflater, null);
			if (view != null) dialog.SetContentView(view);
			dialog.SetOnDismissListener(this);
			return view;
		}

		// Shown while started; hidden (out of the device's windows) while stopped; dismissed with the view.
		internal override void Up(int to)
		{
			bool starting = state < Started && to >= Started;
			base.Up(to);
			if (!starting || dialog == null || dismissed) return;
			if (!dialog.IsShowing) dialog.Show();
			else if (!AndroidHost.Device.Dialogs.Contains(dialog)) AndroidHost.Device.Dialogs.Add(dialog);
		}

		internal override void Down(int to)
		{
			if (state >= Started && to < Started && dialog != null) AndroidHost.Device.Dialogs.Remove(dialog);
			if (state >= ViewCreated && to < ViewCreated && dialog != null)
			{
				viewDestroyed = true;
				dialog.SetOnDismissListener(null);
				dialog.Dismiss();
				if (!dismissed) OnDismiss(dialog);
				dialog = null;
			}
			base.Down(to);
		}
	}
}
