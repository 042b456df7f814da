// Stands in for Mono.Android's Android.Views.LayoutInflater: builds view trees from the app's Resources/layout/*.xml.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Views
{
	public abstract class LayoutInflater : Java.Lang.Object
	{
		sealed class Host : LayoutInflater { public Host(Context context) : base(context) { } }

		protected LayoutInflater(Context context) { Context = context; }
		public virtual Context Context { get; }
		/// <summary>
		/// Each call makes a new inflater; Android returns the context's layout inflater service.
		/// </summary>
		public static LayoutInflater From(Context context) => new Host(context);
		public virtual View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);
		public virtual View Inflate(int resource, ViewGroup root, bool attachToRoot) => AndroidHost.Inflation.Inflate(Context, resource, root, attachToRoot);
	}
}

namespace AndroidHost
{
	/// <summary>A layout element's attributes, as the view's (Context, IAttributeSet) constructor receives them.</summary>
	public sealed class XmlAttributeSet : Java.Lang.Object, IAttributeSet
	{
		readonly XAttribute[] attrs;
		public XmlAttributeSet(XElement element) { attrs = element.Attributes().Where(a => !a.IsNamespaceDeclaration).ToArray(); }
		public int AttributeCount => attrs.Length;
		public string GetAttributeName(int index) => attrs[index].Name.LocalName;
		public string GetAttributeValue(int index) => attrs[index].Value;
		public string GetAttributeValue(string namespaceUri, string name) => attrs.FirstOrDefault(a => a.Name.LocalName == name && a.Name.NamespaceName == (namespaceUri ?? "")).Value;
	}

	/// <summary>The layout inflater's work: element name -> view type, android: attributes -> view state.</summary>
	public static class Inflation
	{
		public static readonly XNamespace A = "http://schemas.android.com/apk/res/android";
		static readonly ConcurrentDictionary<string, Type> types = new ConcurrentDictionary<string, Type>();
		static Tuple<int, List<Type>> viewTypes;

		public static View Inflate(Context context, int resource, ViewGroup root, bool attachToRoot)
		{
			string name = ResourceTable.NameOf(resource);
			string file = name == null ? null : Path.Combine(ResourceTable.ResDir ?? "", "layout", name + ".xml");
			if (file == null || !File.Exists(file))
			{
				// The framework's one-line list and spinner rows: a TextView android:id/text1.
				if (ResourceTable.KindOf(resource) == "Layout" && name.StartsWith("simple_"))
				{
					var tv = new TextView(context) { Id = Android.Resource.Id.Text1 };
					return Attach(tv, root, attachToRoot, null);
				}
				throw new Android.Views.InflateException($"Resource ID #0x{resource:x} ({name}): no layout file {file}");
			}
			var top = XDocument.Load(file).Root;
			if (top.Name.LocalName == "merge")
			{
				if (root == null || !attachToRoot) throw new Android.Views.InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
				Children(context, top, root);
				return root;
			}
			var view = Create(context, top);
			if (view is ViewGroup g) Children(context, top, g);
			return Attach(view, root, attachToRoot, top);
		}

		static View Attach(View view, ViewGroup root, bool attachToRoot, XElement e)
		{
			if (root != null) view.LayoutParameters = Params(view.Context, root, e);
			if (root == null || !attachToRoot) return view;
			root.AddView(view);
			return root;
		}

		static void Children(Context context, XElement parent, ViewGroup group)
		{
			foreach (var e in parent.Elements())
			{
				string tag = e.Name.LocalName;
				if (tag == "include")
				{
					int layout = ResourceId(e.Attribute("layout")?.Value);
					var v = Inflate(context, layout, group, false);
					if (e.Attribute(A + "id") != null) v.Id = IdOf(e.Attribute(A + "id").Value);
					if (e.Attribute(A + "layout_width") != null && e.Attribute(A + "layout_height") != null) v.LayoutParameters = Params(context, group, e);
					if (e.Attribute(A + "visibility") != null) v.Visibility = Visibility(e.Attribute(A + "visibility").Value);
					group.AddView(v);
				}
				else if (tag == "fragment")
				{
					int id = IdOf(e.Attribute(A + "id")?.Value);
					var v = AndroidX.Fragment.App.FragmentManager.InflateFragmentTag(context, e.Attribute(A + "name")?.Value ?? e.Attribute("class")?.Value,
						id == -1 ? 0 : id, e.Attribute(A + "tag")?.Value, group);
					if (v.Parent == null) { v.LayoutParameters = Params(context, group, e); group.AddView(v); }
				}
				else
				{
					var v = Create(context, e);
					v.LayoutParameters = Params(context, group, e);
					if (v is ViewGroup g) Children(context, e, g);
					group.AddView(v);
				}
			}
		}

		// The view of an element: its type by name, made with (Context, IAttributeSet) or (Context), then its android: attributes.
		static View Create(Context context, XElement e)
		{
			// Only id, tag, visibility, enabled, clickable, text, hint, checked and src are
			// applied here. Other android: attributes reach the view only through its (Context,
			// IAttributeSet) constructor, whereas Android's view classes read all of them.
			string name = e.Name.LocalName;
			var type = TypeOf(name) ?? throw new Android.Views.InflateException($"Binary XML file: Error inflating class {name}");
			var attrs = new XmlAttributeSet(e);
			var ctor = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
			var v = (View)(ctor != null ? ctor.Invoke(new object[] { context, attrs }) : Activator.CreateInstance(type, context));
			string At(string n) => e.Attribute(A + n)?.Value;
			if (At("id") != null) v.Id = IdOf(At("id"));
			// A tag that parses as an integer becomes an Integer in this stub; Android always sets
			// an XML tag as text.
			if (At("tag") != null) v.Tag = int.TryParse(At("tag"), NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? (Java.Lang.Object)i : Text(context, At("tag"));
			if (At("visibility") != null) v.Visibility = Visibility(At("visibility"));
			if (At("enabled") != null) v.Enabled = At("enabled") == "true";
			if (At("clickable") != null) v.Clickable = At("clickable") == "true";
			if (v is TextView t)
			{
				if (At("text") != null) t.Text = Text(context, At("text"));
				if (At("hint") != null) t.Hint = Text(context, At("hint"));
			}
			if (v is CompoundButton c && At("checked") != null) c.Checked = At("checked") == "true";
			if (v is ImageView img && At("src") != null) img.SetImageResource(ResourceId(At("src")));
			return v;
		}

		// The layout_ attributes, in the parent's kind of layout parameters.
		static ViewGroup.LayoutParams Params(Context context, ViewGroup parent, XElement e)
		{
			int Size(string n)
			{
				string s = e?.Attribute(A + n)?.Value;
				// A missing layout_width or layout_height means wrap_content here; Android throws
				// a RuntimeException when either is missing. Besides the size, only layout_gravity
				// for LinearLayout is read, so margins, weight and other layout_ attributes are
				// dropped.
				return s == null || s == "wrap_content" ? ViewGroup.LayoutParams.WrapContent : s == "match_parent" || s == "fill_parent" ? ViewGroup.LayoutParams.MatchParent : Dimension(context, s);
			}
			int w = Size("layout_width"), h = Size("layout_height");
			var p = parent.NewLayoutParams(w, h);
			if (e == null) return p;
			string At(string n) => e.Attribute(A + n)?.Value;
			if (p is LinearLayout.LayoutParams lp && At("layout_gravity") != null) lp.Gravity = Gravity(At("layout_gravity"));
			return p;
		}

		static int Dimension(Context context, string s)
		{
			if (s.StartsWith("@")) return context.Resources.GetDimensionPixelSize(ResourceId(s));
			var m = System.Text.RegularExpressions.Regex.Match(s, @"^(-?[\d.]+)(dp|dip|sp|px|pt|in|mm)?$");
			float n = float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
			var unit = m.Groups[2].Value switch { "dp" or "dip" => ComplexUnitType.Dip, "sp" => ComplexUnitType.Sp, "pt" => ComplexUnitType.Pt, "in" => ComplexUnitType.In, "mm" => ComplexUnitType.Mm, _ => ComplexUnitType.Px };
			return (int)Math.Round(TypedValue.ApplyDimension(unit, n, context.Resources.DisplayMetrics));
		}

		static ViewStates Visibility(string s) => s == "gone" ? ViewStates.Gone : s == "invisible" ? ViewStates.Invisible : ViewStates.Visible;

		static GravityFlags Gravity(string s)
		{
			GravityFlags g = 0;
			foreach (var part in s.Split('|'))
				g |= Enum.TryParse<GravityFlags>(part.Replace("_", ""), true, out var f) ? f : 0;
			return g;
		}

		/// <summary>"@+id/x", "@id/x", "@android:id/x" -> the id (-1 for none).</summary>
		public static int IdOf(string value)
		{
			if (string.IsNullOrEmpty(value)) return -1;
			int id = ResourceId(value.Replace("@+", "@"));
			return id == 0 ? -1 : id;
		}

		/// <summary>"@kind/name" or "@android:kind/name" -> the resource id (0 if unknown).</summary>
		public static int ResourceId(string value)
		{
			if (value == null || !value.StartsWith("@")) return 0;
			var parts = value.Substring(1).Replace("android:", "").Split('/');
			if (parts.Length != 2) return 0;
			string kind = parts[0] switch { "dimen" => "Dimension", "string" => "String", "array" => "Array", _ => char.ToUpperInvariant(parts[0][0]) + parts[0].Substring(1) };
			return ResourceTable.IdOf(kind, parts[1]);
		}

		/// <summary>A literal, or "@string/x" read from the resources.</summary>
		public static string Text(Context context, string value)
			=> value != null && value.StartsWith("@string/") ? context.GetString(ResourceId(value)) : value != null && value.StartsWith("\\@") ? value.Substring(1) : value;

		/// <summary>A view class by layout element name: Android.Widget / Android.Views / Android.Webkit for short names,
		/// else the full name in any loaded assembly (case-insensitively, then by its class name).</summary>
		public static Type TypeOf(string name)
		{
			if (name == null) return null;
			var t = Find(name);
			if (t != null) return t;
			// Not loaded yet (an assembly is loaded when first used): load what the loaded ones reference, and look again.
			var loaded = new HashSet<string>(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetName().Name));
			foreach (var r in AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetReferencedAssemblies()).ToList())
				if (loaded.Add(r.Name)) try { System.Reflection.Assembly.Load(r); } catch (System.IO.IOException) { }
			types.TryRemove(name, out _);
			return Find(name);
		}

		static Type Find(string name) => types.GetOrAdd(name, n =>
		{
			var assemblies = AppDomain.CurrentDomain.GetAssemblies();
			if (viewTypes == null || viewTypes.Item1 != assemblies.Length)
				viewTypes = Tuple.Create(assemblies.Length, assemblies.Where(a => !a.IsDynamic).SelectMany(a => { try { return a.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException x) { return x.Types.Where(t => t != null); } })
					.Where(t => typeof(View).IsAssignableFrom(t) && !t.IsAbstract).ToList());
			var views = viewTypes.Item2;
			if (!n.Contains('.')) foreach (var ns in new[] { "Android.Widget.", "Android.Views.", "Android.Webkit." })
				if (views.FirstOrDefault(t => t.FullName == ns + n) is Type s) return s;
			// Here a full name also resolves when matched case-insensitively or by its class name
			// alone, preferring Android. namespaces; Android's inflater needs the exact class name
			// and throws InflateException otherwise.
			return views.FirstOrDefault(t => t.FullName == n) ?? views.FirstOrDefault(t => string.Equals(t.FullName, n, StringComparison.OrdinalIgnoreCase))
				?? views.Where(t => string.Equals(t.Name, n.Split('.').Last(), StringComparison.OrdinalIgnoreCase)).OrderBy(t => t.Namespace.StartsWith("Android.") ? 0 : 1).FirstOrDefault();
		});
	}
}
