/*
 * Splash launcher activity that waits five seconds on a background task and then opens
 * MainActivity. NoHistory keeps the splash screen off the back stack.
 */
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.AppCompat.App;
using System.Threading.Tasks;

namespace TheChronicle.Activities
{
	[Activity(Theme = "@style/AppTheme.SplashLiteVersion",
		MainLauncher = true,
		NoHistory = true)]
	public class SplashActivity : AppCompatActivity
	{
		static readonly string TAG = "X:" + typeof(SplashActivity).Name;

		public override void OnCreate(Bundle savedInstanceState, PersistableBundle persistentState)
		{
			base.OnCreate(savedInstanceState, persistentState);
		}

		protected override void OnResume()
		{
			base.OnResume();

			// Created unstarted, so the continuation below is attached before the delay begins.
			Task startupWork = new Task
				(
					() =>
					{
						Task.Delay(5000).Wait();  // Simulate a bit of startup work.
					}
				);

			// The scheduler is captured here in OnResume, so StartActivity runs back on the UI
			// context.
			startupWork.ContinueWith(t =>
				{
					StartActivity(new Intent(Application.Context, typeof(MainActivity)));
				}, 
				TaskScheduler.FromCurrentSynchronizationContext());

			// Runs in every OnResume, so each resume schedules one more launch of MainActivity.
			startupWork.Start();
		}
	}
}
