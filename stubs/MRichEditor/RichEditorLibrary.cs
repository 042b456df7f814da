// Stands in for the Java side of the com.even.mricheditor library (the WebView rich-text editor): no JavaScript
// runs here, so the editor keeps its document's HTML itself, with its undo history; formatting commands are accepted and change nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using Android.Webkit;
using Java.Interop;

namespace AndroidHost
{
	public static class RichEditorLibrary
	{
		// The document lives in the editor page, so it belongs to the WebView; each action object works on its view's.
		static readonly ConditionalWeakTable<WebView, Document> documents = new ConditionalWeakTable<WebView, Document>();
		static readonly ConditionalWeakTable<object, WebView> views = new ConditionalWeakTable<object, WebView>();
		static readonly ConditionalWeakTable<object, object> listeners = new ConditionalWeakTable<object, object>();
		static readonly string[] actionTypes = { "NONE", "FAMILY", "SIZE", "LINE_HEIGHT", "FORE_COLOR", "BACK_COLOR", "BOLD", "ITALIC",
			"UNDERLINE", "SUBSCRIPT", "SUPERSCRIPT", "STRIKETHROUGH", "NORMAL", "H1", "H2", "H3", "H4", "H5", "H6", "JUSTIFY_LEFT",
			"JUSTIFY_CENTER", "JUSTIFY_RIGHT", "JUSTIFY_FULL", "ORDERED", "UNORDERED", "INDENT", "OUTDENT", "IMAGE", "LINK", "TABLE",
			"LINE", "BLOCK_QUOTE", "BLOCK_CODE", "CODE_VIEW" };

		sealed class Document { public string Html = ""; public readonly Stack<string> Undo = new Stack<string>(), Redo = new Stack<string>(); }

		// A change is a step of the document's history (a new one forgets what was undone); undo and redo walk it.
		static void Changed(Document doc, string before) { if (doc.Html == before) return; doc.Undo.Push(before); doc.Redo.Clear(); }
		static void Step(Document doc, Stack<string> from, Stack<string> to) { if (from.Count > 0) { to.Push(doc.Html); doc.Html = from.Pop(); } }

		/// <summary>Whether an editor works in this WebView.</summary>
		public static bool IsEditor(WebView view) => documents.TryGetValue(view, out _);

		/// <summary>The HTML of the editor page shown in this WebView.</summary>
		public static string Html(WebView view) => documents.GetOrCreateValue(view).Html;

		/// <summary>Text typed into the editor: it becomes the whole document.</summary>
		public static void Type(WebView view, string text)
		{
			var doc = documents.GetOrCreateValue(view);
			string before = doc.Html;
			doc.Html = WebUtility.HtmlEncode(text ?? "");
			Changed(doc, before);
		}

		[ModuleInitializer]
		internal static void Register()
		{
			JavaLibraries.Register("com/even/mricheditor/RichEditorAction", Action);
			JavaLibraries.Register("com/even/mricheditor/RichEditorCallback", Callback);
			JavaLibraries.Register("com/even/mricheditor/ActionType", (self, member, args) =>
				member.StartsWith("getValue.") ? Array.IndexOf(actionTypes, JavaLibraries.FieldOf(self)) : null);
		}

		static object Action(IJavaPeerable self, string member, object[] args)
		{
			var name = member.Substring(0, member.IndexOf('.'));
			if (name == "<init>") { views.AddOrUpdate(self, (WebView)args[0]); documents.GetOrCreateValue((WebView)args[0]); return null; }
			if (!views.TryGetValue(self, out var view)) return null;
			var doc = documents.GetOrCreateValue(view);
			string before = doc.Html;
			switch (name)
			{
				case "insertHtml": doc.Html += args[0]; break;
				case "insertText": doc.Html += WebUtility.HtmlEncode((string)args[0] ?? ""); break;
				// The library names the image's type after the file's extension.
				case "insertImageData": doc.Html += $"<img src=\"data:image/{((string)args[0]).Split('.')[1]};base64,{args[1]}\" alt=\"{WebUtility.HtmlEncode((string)args[0])}\">"; break;
				case "insertImageUrl": doc.Html += $"<img src=\"{WebUtility.HtmlEncode((string)args[0])}\">"; break;
				case "createLink": doc.Html += $"<a href=\"{WebUtility.HtmlEncode((string)args[1])}\">{WebUtility.HtmlEncode((string)args[0])}</a>"; break;
				case "insertHorizontalRule": doc.Html += "<hr>"; break;
				case "insertTable":
					var row = "<tr>" + string.Concat(Enumerable.Repeat("<td><br></td>", (int)args[0])) + "</tr>";
					doc.Html += "<table>" + string.Concat(Enumerable.Repeat(row, (int)args[1])) + "</table>";
					break;
				case "undo": Step(doc, doc.Undo, doc.Redo); return null;
				case "redo": Step(doc, doc.Redo, doc.Undo); return null;
				case "refreshHtml":
					// The page hands its HTML to the callback's returnHtml, as the script does, once the call has returned.
					var callback = args[0];
					Callback((IJavaPeerable)callback, "setOnGetHtmlListener.", new[] { args[1] });
					var html = doc.Html;
					MainThread.Post(() => Call(callback, "ReturnHtml", html));
					break;
			}
			Changed(doc, before);
			return null;
		}

		// A managed peer's method, also where it implements the Java interface explicitly.
		static void Call(object target, string name, object arg)
		{
			var type = target.GetType();
			var m = type.GetMethod(name, new[] { typeof(string) }) ?? type.GetInterfaces().Select(i => i.GetMethod(name)).First(x => x != null);
			m.Invoke(target, new[] { arg });
		}

		static object Callback(IJavaPeerable self, string member, object[] args)
		{
			switch (member.Substring(0, member.IndexOf('.')))
			{
				case "setOnGetHtmlListener": listeners.AddOrUpdate(self, args[0]); break;
				case "getOnGetHtmlListener": return listeners.TryGetValue(self, out var l) ? l : null;
				case "returnHtml":
					if (listeners.TryGetValue(self, out var listener) && listener != null)
						Call(listener, "GetHtml", args[0]);
					break;
			}
			return null;
		}
	}
}
