using System.IO;

namespace Obrefen.CalveLor.Rms
{
	/// <summary>
	/// A stream paired with the file name it stands for, as extracted from an archive.
	/// </summary>
	public class NamedStream
	{
		private Stream _stream;
		private string _name;

		public NamedStream(Stream s, string name)
		{
			_stream = s;
			_name = name;
		}

		/// <summary>
		/// Names the stream by the file it reads.
		/// </summary>
		public NamedStream(FileStream fs) : this(fs, fs.Name)
		{
		}

		public string Name
		{
			get { return _name; }
		}

		public Stream Stream
		{
			get { return _stream; }
		}

		public int Read(byte[] buffer, int offset, int count)
		{
			return _stream.Read(buffer, offset, count);
		}

		public void Close()
		{
			_stream.Close();
		}
	}
}
