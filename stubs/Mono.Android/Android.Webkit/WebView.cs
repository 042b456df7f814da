// Stands in for Mono.Android's Android.Webkit: a WebView that keeps the URL or HTML it is given and reports the page loaded; it runs no JavaScript.
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;

namespace Android.Webkit
{
	public interface IWebResourceRequest : Android.Runtime.IJavaObject
	{
		Android.Net.Uri Url { get; }
	}

	public abstract class WebSettings : Java.Lang.Object
	{
		public abstract bool JavaScriptEnabled { get; set; }
		public abstract bool DomStorageEnabled { get; set; }
	}

	public class WebViewClient : Java.Lang.Object
	{
		public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request) => false;
		public virtual void OnPageStarted(WebView view, string url, Bitmap favicon) { }
		public virtual void OnPageFinished(WebView view, string url) { }
	}

	public class WebChromeClient : Java.Lang.Object
	{
		public virtual void OnProgressChanged(WebView view, int newProgress) { }
		public virtual void OnReceivedTitle(WebView view, string title) { }
	}

	public class WebView : FrameLayout
	{
		sealed class HostSettings : WebSettings
		{
			public override bool JavaScriptEnabled { get; set; }
			public override bool DomStorageEnabled { get; set; }
		}

		WebViewClient client = new WebViewClient();
		WebChromeClient chrome;
		public WebView(Context context) : base(context) { }
		public WebView(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public virtual WebSettings Settings { get; } = new HostSettings();
		public string Url { get; private set; }
		// The page's HTML when it was given as data, or read from a file:///android_asset/ or file:// URL.
		public string Html { get; private set; }
		public IDictionary<string, Java.Lang.Object> JavascriptInterfaces { get; } = new Dictionary<string, Java.Lang.Object>();

		public virtual void SetWebViewClient(WebViewClient client) { this.client = client ?? new WebViewClient(); }
		public virtual void SetWebChromeClient(WebChromeClient client) { chrome = client; }
		public virtual void AddJavascriptInterface(Java.Lang.Object obj, string interfaceName) { JavascriptInterfaces[interfaceName] = obj; }

		public virtual void LoadUrl(string url)
		{
			// javascript: URLs are dropped here, unlike Android, which runs them in the page.
			if (url != null && url.StartsWith("javascript:")) return;
			string file = url == null ? null : url.StartsWith("file:///android_asset/") ? System.IO.Path.Combine(AndroidHost.ResourceTable.AssetsDir, url.Substring(22))
				: url.StartsWith("file://") ? url.Substring(7) : null;
			// Nothing is fetched over the network here. A URL that is not a readable file loads
			// with no HTML.
			Load(url, file != null && System.IO.File.Exists(file) ? System.IO.File.ReadAllText(file) : null);
		}
		public virtual void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl)
			=> Load(historyUrl ?? baseUrl ?? "about:blank", data);

		// The page loads at once; the clients hear of it from the main queue, as from the browser thread.
		void Load(string url, string html)
		{
			Url = url; Html = html;
			AndroidHost.MainThread.Post(() =>
			{
				if (Url != url) return;
				client.OnPageStarted(this, url, null);
				chrome?.OnProgressChanged(this, 100);
				var title = System.Text.RegularExpressions.Regex.Match(html ?? "", @"<title>(.*?)</title>", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline);
				chrome?.OnReceivedTitle(this, title.Success ? System.Net.WebUtility.HtmlDecode(title.Groups[1].Value.Trim()) : url);
				client.OnPageFinished(this, url);
			});
		}
	}
}
