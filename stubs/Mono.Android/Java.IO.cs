// Stands in for Mono.Android's Java.IO and Java.Nio.Channels: files and streams over System.IO.
using System;
using System.IO;
using System.Linq;
using Java.Nio.Channels;

namespace Java.IO
{
	public class IOException : Java.Lang.Exception
	{
		public IOException() { }
		public IOException(string message) : base(message) { }
	}

	public class FileNotFoundException : IOException
	{
		public FileNotFoundException(string message) : base(message) { }
	}

	public class File : Java.Lang.Object
	{
		public File(string pathname) { Path = pathname; }
		public File(string parent, string child) { Path = parent == null ? child : System.IO.Path.Combine(parent, child); }
		public File(File parent, string child) : this(parent?.Path, child) { }

		public string Path { get; }
		public string AbsolutePath => System.IO.Path.GetFullPath(Path);
		public string Name => System.IO.Path.GetFileName(Path.TrimEnd('/'));
		public bool Exists() => System.IO.File.Exists(Path) || Directory.Exists(Path);

		public bool Mkdir()
		{
			if (Exists() || !Directory.Exists(System.IO.Path.GetDirectoryName(AbsolutePath))) return false;
			Directory.CreateDirectory(Path);
			return true;
		}

		public bool Delete()
		{
			try
			{
				if (System.IO.File.Exists(Path)) System.IO.File.Delete(Path);
				else if (Directory.Exists(Path) && !Directory.EnumerateFileSystemEntries(Path).Any()) Directory.Delete(Path);
				else return false;
				return true;
			}
			catch (System.IO.IOException) { return false; }
		}

		/// <summary>
		/// Entries come sorted by ordinal path here, whereas Java's listFiles promises no order; a
		/// path that is not a directory gives null, as in Java.
		/// </summary>
		public File[] ListFiles() => Directory.Exists(Path)
			? Directory.EnumerateFileSystemEntries(Path).OrderBy(p => p, StringComparer.Ordinal).Select(p => new File(p)).ToArray() : null;

		public override string ToString() => Path;
	}

	public class InputStream : Java.Lang.Object
	{
		internal Stream stream;
		protected InputStream() { }
		internal InputStream(Stream stream) { this.stream = stream; }
		public virtual int Read(byte[] buffer)
		{
			int total = 0, n;
			while (total < buffer.Length && (n = stream.Read(buffer, total, buffer.Length - total)) > 0) total += n;
			return total == 0 && buffer.Length > 0 ? -1 : total;
		}
		public virtual void Close() => stream.Dispose();
	}

	public class OutputStream : Java.Lang.Object
	{
		internal Stream stream;
		public virtual void Write(byte[] buffer) => stream.Write(buffer, 0, buffer.Length);
		public virtual void Close() => stream.Dispose();
	}

	public class BufferedInputStream : InputStream
	{
		public BufferedInputStream(Stream stream) : base(new BufferedStream(stream)) { }
		public BufferedInputStream(InputStream stream) : base(new BufferedStream(stream.stream)) { }
	}

	public class FileInputStream : InputStream
	{
		public FileInputStream(File file)
		{
			if (!System.IO.File.Exists(file.Path)) throw new FileNotFoundException(file.Path + ": open failed: ENOENT (No such file or directory)");
			stream = new FileStream(file.Path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
		}
		public FileChannel Channel => new FileChannel(stream);
	}

	public class FileOutputStream : OutputStream
	{
		public FileOutputStream(File file)
		{
			try { stream = new FileStream(file.Path, FileMode.Create, FileAccess.Write, FileShare.ReadWrite); }
			catch (Exception e) when (e is System.IO.IOException || e is UnauthorizedAccessException) { throw new FileNotFoundException(file.Path + ": " + e.Message); }
		}
		public FileChannel Channel => new FileChannel(stream);
	}
}

namespace Java.Nio.Channels
{
	public class FileChannel : Java.Lang.Object
	{
		readonly Stream stream;
		internal FileChannel(Stream stream) { this.stream = stream; }

		public long Size() => stream.Length;

		public long TransferFrom(FileChannel src, long position, long count)
		{
			var buffer = new byte[81920];
			long done = 0;
			// This moves the stream's position to position and leaves it after the written bytes,
			// unlike Java's FileChannel.transferFrom, which does not change the channel's
			// position.
			stream.Position = position;
			while (done < count)
			{
				int n = src.stream.Read(buffer, 0, (int)Math.Min(buffer.Length, count - done));
				if (n <= 0) break;
				stream.Write(buffer, 0, n);
				done += n;
			}
			stream.Flush();
			return done;
		}

		public void Close() => stream.Dispose();
	}
}
