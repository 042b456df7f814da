/*
 * Wraps StreamReader so a caller can discard a given number of lines before reading.
 */
using System.IO;

namespace AstroModuleLibrary.Helper
{
	internal class SkippableStreamReader : StreamReader
	{
		public SkippableStreamReader(string path) : base(path) { }

		public void SkipLines(int linecount)
		{
			for (int i = 0; i < linecount; i++)
			{
				ReadLine();
			}
		}
	}
}
