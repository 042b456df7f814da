// Stands in for Mono.Android's Android.Graphics and Android.Graphics.Drawables: colours, bitmaps kept by file path, drawables as plain values.
using System.Globalization;

namespace Android.Graphics
{
	public struct Color
	{
		readonly int argb;
		public Color(int argb) { this.argb = argb; }
		public static implicit operator int(Color c) => c.argb;
		public static Color Transparent => new Color(0);
		public static Color DarkBlue => new Color(unchecked((int)0xFF00008B));
		public static Color Argb(int alpha, int red, int green, int blue) => new Color((alpha & 255) << 24 | (red & 255) << 16 | (green & 255) << 8 | (blue & 255));
		public static Color Rgb(int red, int green, int blue) => Argb(255, red, green, blue);
		public static int GetRedComponent(int color) => (color >> 16) & 255;
		public static int GetGreenComponent(int color) => (color >> 8) & 255;
		public static int GetBlueComponent(int color) => color & 255;

		// #RRGGBB, #AARRGGBB and the colour names android.graphics.Color.parseColor knows.
		public static Color ParseColor(string colorString)
		{
			if (colorString != null && colorString.StartsWith("#") && (colorString.Length == 7 || colorString.Length == 9)
				&& uint.TryParse(colorString.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint v))
				return new Color(unchecked((int)(colorString.Length == 7 ? v | 0xFF000000 : v)));
			switch (colorString?.ToLowerInvariant())
			{
				case "black": return new Color(unchecked((int)0xFF000000));
				case "darkgray": case "darkgrey": return new Color(unchecked((int)0xFF444444));
				case "gray": case "grey": return new Color(unchecked((int)0xFF888888));
				case "lightgray": case "lightgrey": return new Color(unchecked((int)0xFFCCCCCC));
				case "white": return new Color(-1);
				case "red": return new Color(unchecked((int)0xFFFF0000));
				case "green": return new Color(unchecked((int)0xFF00FF00));
				case "blue": return new Color(unchecked((int)0xFF0000FF));
				case "yellow": return new Color(unchecked((int)0xFFFFFF00));
				case "cyan": case "aqua": return new Color(unchecked((int)0xFF00FFFF));
				case "magenta": case "fuchsia": return new Color(unchecked((int)0xFFFF00FF));
				case "transparent": return new Color(0);
			}
			// Android's parseColor also knows lime, maroon, navy, olive, purple, silver and teal;
			// this stub throws for those names.
			throw new Java.Lang.IllegalArgumentException("Unknown color");
		}
		public override string ToString() => "#" + ((uint)argb).ToString("X8");
	}

	// A decoded picture: the file it came from and its size (read from a PNG or JPEG header).
	public sealed class Bitmap : Java.Lang.Object
	{
		public string Path { get; }
		public int Width { get; }
		public int Height { get; }
		internal Bitmap(string path, int width, int height) { Path = path; Width = width; Height = height; }
	}

	public class BitmapFactory : Java.Lang.Object
	{
		/// <summary>
		/// Only the path and a size are kept, with no pixels. The size comes from the PNG header or
		/// from a JPEG frame marker within the first 64 KiB. GIF, WebP, BMP and other files give
		/// null here, where Android decodes them.
		/// </summary>
		public static Bitmap DecodeFile(string pathName)
		{
			if (pathName == null || !System.IO.File.Exists(pathName)) return null;
			byte[] h = new byte[64 * 1024];
			int n;
			using (var f = System.IO.File.OpenRead(pathName)) n = f.Read(h, 0, h.Length);
			int Be(int i, int len) { int r = 0; for (int k = 0; k < len; k++) r = r << 8 | h[i + k]; return r; }
			if (n >= 24 && h[0] == 0x89 && h[1] == (byte)'P' && h[2] == (byte)'N' && h[3] == (byte)'G')
				return new Bitmap(pathName, Be(16, 4), Be(20, 4));
			if (n >= 4 && h[0] == 0xFF && h[1] == 0xD8)
				for (int i = 2; i + 9 < n && h[i] == 0xFF; i += 2 + Be(i + 2, 2))
					if (h[i + 1] >= 0xC0 && h[i + 1] <= 0xCF && h[i + 1] != 0xC4 && h[i + 1] != 0xC8 && h[i + 1] != 0xCC)
						return new Bitmap(pathName, Be(i + 7, 2), Be(i + 5, 2));
			return null;
		}
	}

	public class Canvas : Java.Lang.Object { }
	public class ColorFilter : Java.Lang.Object { }
	public class PorterDuff : Java.Lang.Object
	{
		public enum Mode { Clear, Src, Dst, SrcOver, DstOver, SrcIn, DstIn, SrcOut, DstOut, SrcAtop, DstAtop, Xor, Multiply, Screen }
	}
	public sealed class Rect : Java.Lang.Object
	{
		public int Left { get; set; }
		public int Top { get; set; }
		public int Right { get; set; }
		public int Bottom { get; set; }
	}
	public class Typeface : Java.Lang.Object { }
	public enum TypefaceStyle { Normal, Bold, Italic, BoldItalic }
}

namespace Android.Graphics.Drawables
{
	public abstract class Drawable : Java.Lang.Object
	{
		public ColorFilter ColorFilter { get; private set; }
		public Rect Bounds { get; } = new Rect();
		public virtual void SetColorFilter(ColorFilter colorFilter) { ColorFilter = colorFilter; }
		public virtual void ClearColorFilter() { ColorFilter = null; }
		public void SetBounds(int left, int top, int right, int bottom) { Bounds.Left = left; Bounds.Top = top; Bounds.Right = right; Bounds.Bottom = bottom; }
	}

	// A drawable resource (android:src, SetImageResource, SetBackgroundResource): its id.
	public class ResourceDrawable : Drawable
	{
		public int ResourceId { get; }
		public ResourceDrawable(int resourceId) { ResourceId = resourceId; }
	}
	public class ColorDrawable : Drawable
	{
		public Color Color { get; }
		public ColorDrawable(Color color) { Color = color; }
	}
	public class BitmapDrawable : Drawable
	{
		public Bitmap Bitmap { get; }
		public BitmapDrawable(Bitmap bitmap) { Bitmap = bitmap; }
	}

	public enum GradientType { LinearGradient, RadialGradient, SweepGradient }

	public class GradientDrawable : Drawable
	{
		public sealed class Orientation : Java.Lang.Object
		{
			readonly string name;
			Orientation(string name) { this.name = name; }
			public static Orientation TopBottom { get; } = new Orientation("TOP_BOTTOM");
			public static Orientation TlBr { get; } = new Orientation("TL_BR");
			public override string ToString() => name;
		}
		public Orientation GradientOrientation { get; }
		public int[] Colors { get; }
		public GradientType GradientType { get; private set; }
		public float GradientRadius { get; private set; }
		public float CenterX { get; private set; } = 0.5f;
		public float CenterY { get; private set; } = 0.5f;
		public GradientDrawable(Orientation orientation, int[] colors) { GradientOrientation = orientation; Colors = colors; }
		public virtual void SetGradientType(GradientType gradient) { GradientType = gradient; }
		public virtual void SetGradientRadius(float gradientRadius) { GradientRadius = gradientRadius; }
		public virtual void SetGradientCenter(float x, float y) { CenterX = x; CenterY = y; }
	}
}

namespace Android.Graphics.Drawables.Shapes
{
	/// <summary>Placeholder: the app only imports this namespace.</summary>
	public static class NamespacePlaceholder { }
}
