// Stands in for the Unidecode.NET package: ASCII transliteration, handed on to the AnyAscii package.
using AnyAscii;

namespace Unidecode.NET
{
	public static class Unidecoder
	{
		public static string Unidecode(this string input) => input == null ? null : input.Transliterate();
	}
}
