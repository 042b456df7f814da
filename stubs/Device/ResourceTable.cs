// The app's resource ids (the generated <RootNamespace>.Resource class) and where its Resources/ and Assets/ are.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace AndroidHost
{
	/// <summary>Ids of the app's Resource class (Layout, Id, String, Array, Color, Drawable, Menu, Style, Dimension, Mipmap) and the framework's.</summary>
	public static class ResourceTable
	{
		static readonly Dictionary<int, (string kind, string name)> byId = new Dictionary<int, (string, string)>();
		static readonly Dictionary<(string kind, string name), int> byName = new Dictionary<(string, string), int>();

		/// <summary>The app's Resources folder in its output directory.</summary>
		public static string ResDir { get; set; }
		/// <summary>The app's Assets folder in its output directory.</summary>
		public static string AssetsDir { get; set; }

		static ResourceTable() { Add(Android.Resource.Names.Select(n => (n.kind, n.name, n.id))); }

		static void Add(IEnumerable<(string kind, string name, int id)> names)
		{
			lock (byId)
				foreach (var (kind, name, id) in names)
				{
					byId[id] = (kind, name);
					byName[(kind, name)] = id;
				}
		}

		/// <summary>Reads the ids of the app's Resource class; ResDir and AssetsDir default to Resources/ and Assets/ beside the app.</summary>
		public static void Load(Assembly app)
		{
			var resource = app.GetTypes().FirstOrDefault(t => t.Name == "Resource" && !t.IsNested && t.GetNestedTypes().Any(n => n.Name == "Layout" || n.Name == "Id"));
			if (resource != null)
				Add(resource.GetNestedTypes().SelectMany(kind => kind.GetFields(BindingFlags.Public | BindingFlags.Static)
					.Where(f => f.FieldType == typeof(int)).Select(f => (kind.Name, f.Name, (int)f.GetValue(null)))));
			var dir = Path.GetDirectoryName(app.Location);
			ResDir ??= Path.Combine(dir, "Resources");
			AssetsDir ??= Path.Combine(dir, "Assets");
		}

		/// <summary>The resource's name ("activity_main"), or null.</summary>
		public static string NameOf(int id) { lock (byId) return byId.TryGetValue(id, out var n) ? n.name : null; }

		/// <summary>The resource's kind: the nested class name ("Layout", "Id", "String", ...), or null.</summary>
		public static string KindOf(int id) { lock (byId) return byId.TryGetValue(id, out var n) ? n.kind : null; }

		/// <summary>The id of kind/name ("Id", "main_toolbar"), or 0 if absent.</summary>
		public static int IdOf(string kind, string name) { lock (byId) return byName.TryGetValue((kind, name), out var id) ? id : 0; }
	}
}
