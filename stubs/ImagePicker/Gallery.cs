// The phone's gallery for the image picker and cropper stand-ins: the picture the device was given for the next pick.
using System.IO;

namespace AndroidHost
{
	public static class Gallery
	{
		/// <summary>The file the next image pick returns (the device's `image PATH`); null: the pick is cancelled.</summary>
		public static string NextImage { get; set; }

		// The picked picture, copied as the libraries do to a file of the app's cache, or null when there is none.
		internal static string Take(string prefix)
		{
			var source = NextImage;
			NextImage = null;
			if (source == null || !File.Exists(source)) return null;
			var dir = Path.Combine(Device.DataDir, "cache");
			Directory.CreateDirectory(dir);
			var copy = Path.Combine(dir, prefix + System.DateTime.Now.Ticks + Path.GetExtension(source));
			File.Copy(source, copy);
			return copy;
		}
	}
}
