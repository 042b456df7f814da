// The host's main (UI) thread: a message queue with a SynchronizationContext, as Android's Looper/Handler.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace AndroidHost
{
	/// <summary>
	/// The UI thread is the thread that called <see cref="Attach"/>. Posts from any thread (Handler, RunOnUiThread,
	/// View.Post, await continuations, TaskScheduler.FromCurrentSynchronizationContext) wait in the queue until the
	/// main thread pumps it with <see cref="RunPending"/> or <see cref="RunFor"/>.
	/// </summary>
	public static class MainThread
	{
		static readonly object gate = new object();
		static readonly SortedSet<(long due, long seq, Action action)> queue =
			new SortedSet<(long, long, Action)>(Comparer<(long due, long seq, Action action)>.Create((a, b) => a.due != b.due ? a.due.CompareTo(b.due) : a.seq.CompareTo(b.seq)));
		static readonly Stopwatch clock = Stopwatch.StartNew();
		static Thread thread;
		static long seq;

		public static bool IsMainThread => Thread.CurrentThread == thread;

		/// <summary>Makes the calling thread the main thread and installs the queue's SynchronizationContext on it; drops anything queued.</summary>
		public static void Attach()
		{
			lock (gate) { thread = Thread.CurrentThread; queue.Clear(); }
			SynchronizationContext.SetSynchronizationContext(new Context());
		}

		public static void Post(Action action) => PostDelayed(action, 0);

		public static void PostDelayed(Action action, long ms)
		{
			lock (gate)
			{
				queue.Add((clock.ElapsedMilliseconds + Math.Max(0, ms), seq++, action));
				Monitor.PulseAll(gate);
			}
		}

		static Action NextDue()
		{
			lock (gate)
			{
				if (queue.Count == 0 || queue.Min.due > clock.ElapsedMilliseconds) return null;
				var item = queue.Min;
				queue.Remove(item);
				return item.action;
			}
		}

		/// <summary>Runs everything due now, including what those items post, until nothing is due.</summary>
		public static void RunPending()
		{
			for (var a = NextDue(); a != null; a = NextDue()) a();
		}

		/// <summary>Pumps the queue for ms of real time; timers, Task.Delay and background work go on meanwhile.</summary>
		public static void RunFor(int ms)
		{
			long end = clock.ElapsedMilliseconds + ms;
			while (true)
			{
				RunPending();
				lock (gate)
				{
					long now = clock.ElapsedMilliseconds;
					if (now >= end) return;
					long wait = end - now;
					if (queue.Count > 0) wait = Math.Min(wait, Math.Max(0, queue.Min.due - now));
					if (wait > 0) Monitor.Wait(gate, (int)Math.Min(wait, 50));
				}
			}
		}

		sealed class Context : SynchronizationContext
		{
			public override void Post(SendOrPostCallback d, object state) => MainThread.Post(() => d(state));

			public override void Send(SendOrPostCallback d, object state)
			{
				if (IsMainThread) { d(state); return; }
				using var done = new ManualResetEventSlim();
				Exception error = null;
				MainThread.Post(() => { try { d(state); } catch (Exception e) { error = e; } finally { done.Set(); } });
				done.Wait();
				if (error != null) throw error;
			}

			public override SynchronizationContext CreateCopy() => this;
		}
	}
}
