// Stands in for AndroidX.Lifecycle: a fragment's lifecycle calls its observers' [Lifecycle.Event.OnResume] methods (by
// reflection) on resume; ViewModelProvider keeps one ViewModel of each class per owner until the owner is destroyed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace AndroidX.Lifecycle
{
	public interface ILifecycleObserver : Android.Runtime.IJavaObject { }

	public interface ILifecycleOwner : Android.Runtime.IJavaObject
	{
		Lifecycle Lifecycle { get; }
	}

	public interface IViewModelStoreOwner : Android.Runtime.IJavaObject { }

	public abstract class Lifecycle : Java.Lang.Object
	{
		public sealed class Event : Java.Lang.Enum
		{
			Event() : base(IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer) { }

			/// <summary>Marks an observer's method to call on ON_RESUME (the real binding's annotation).</summary>
			[AttributeUsage(AttributeTargets.Method)]
			public sealed class OnResumeAttribute : Attribute { }
		}

		public abstract void AddObserver(ILifecycleObserver observer);
		public abstract void RemoveObserver(ILifecycleObserver observer);
	}

	internal sealed class LifecycleRegistry : Lifecycle
	{
		readonly List<ILifecycleObserver> observers = new List<ILifecycleObserver>();
		bool resumed;

		// An observer added while resumed catches up at once.
		public override void AddObserver(ILifecycleObserver observer)
		{
			if (observers.Contains(observer)) return;
			observers.Add(observer);
			if (resumed) OnResume(observer);
		}

		public override void RemoveObserver(ILifecycleObserver observer) => observers.Remove(observer);

		internal void Resume()
		{
			resumed = true;
			foreach (var o in observers.ToArray()) if (observers.Contains(o)) OnResume(o);
		}

		internal void Pause() => resumed = false;

		static void OnResume(ILifecycleObserver o)
		{
			foreach (var m in o.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.Where(m => m.IsDefined(typeof(Event.OnResumeAttribute)) && m.GetParameters().Length == 0))
				m.Invoke(o, null);
		}
	}

	public abstract class ViewModel : Java.Lang.Object
	{
		protected virtual void OnCleared() { }
		internal void Clear() => OnCleared();
	}

	public class ViewModelProvider : Java.Lang.Object
	{
		static readonly ConditionalWeakTable<IViewModelStoreOwner, Dictionary<Type, ViewModel>> stores = new ConditionalWeakTable<IViewModelStoreOwner, Dictionary<Type, ViewModel>>();
		readonly Dictionary<Type, ViewModel> store;

		public ViewModelProvider(IViewModelStoreOwner owner) { store = stores.GetOrCreateValue(owner); }

		public virtual ViewModel Get(Java.Lang.Class modelClass)
		{
			if (!store.TryGetValue(modelClass.Type, out var model))
				store[modelClass.Type] = model = (ViewModel)Activator.CreateInstance(modelClass.Type, true);
			return model;
		}

		// The owner is destroyed: its view models are cleared and forgotten.
		internal static void Clear(IViewModelStoreOwner owner)
		{
			if (!stores.TryGetValue(owner, out var store)) return;
			stores.Remove(owner);
			foreach (var m in store.Values) m.Clear();
		}
	}
}
