using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace TheChronicle
{
	//Этот атрибут указывает имя приложения во время выполнения. Если файл манифеста содержит в представлении конфигурации приложения с помощью элемента application атрибуты name = значение, во время выполнения, то это значение переопределяется и становится именем приложения, указанных в this. 
	//Установка этого атрибута к Application позволяет получить доступ к приложению по умолчанию во время выполнения.
	[Application]
	public class MainApplication : Application
	{
		public override void OnCreate()
		{
			base.OnCreate();
		}

		protected override void AttachBaseContext(Context @base)
		{
			// The locale is applied before the base context is attached, so resources use it from
			// the start.
			base.AttachBaseContext(Helpers.LocaleManager.SetLocale(@base));
		}

		public override void OnConfigurationChanged(global::Android.Content.Res.Configuration newConfig)
		{
			base.OnConfigurationChanged(newConfig);
			// Reapplied so a system configuration change does not reset the chosen locale.
			Helpers.LocaleManager.SetLocale(this);
		}
	}
}
