using System;
using System.IO;
using System.Text;
using TALDANEX.Entities.FeatureClassExtInfo;

namespace TALDANEX.Entities.BaseEntityClass
{
	/// <summary>
	/// Reads what AnsiEncodingWriter writes: strings in the ANSI code page 936 (GBK).
	/// </summary>
	public class AnsiEncodingReader : BinaryReader
	{
		public AnsiEncodingReader(Stream AStream) : base(AStream, AnsiEncodingWriter.Ansi, true)
		{
		}

		/// <summary>
		/// Reads a version number and refuses a stream that does not start with the one given.
		/// </summary>
		public void ReadVersion(uint Version)
		{
			if (ReadUInt32() != Version)
			{
				throw new Exception(IEED.E_UNKNOWN_MSG);
			}
		}

		public string ReadAnsiString()
		{
			return ReadString();
		}

		public bool ReadAnsiBoolean()
		{
			return ReadBoolean();
		}
	}

	/// <summary>
	/// Writes strings in the ANSI code page 936 (GBK); a null string is written as empty.
	/// </summary>
	public class AnsiEncodingWriter : BinaryWriter
	{
		internal static readonly Encoding Ansi = GetAnsi();

		private static Encoding GetAnsi()
		{
			Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
			return Encoding.GetEncoding(936);
		}

		public AnsiEncodingWriter(Stream AStream) : base(AStream, Ansi, true)
		{
		}

		public override void Write(string value)
		{
			base.Write(value ?? "");
		}

		public void WriteAnsiString(string value)
		{
			Write(value);
		}

		public void WriteAnsiBoolean(bool value)
		{
			Write(value);
		}
	}
}
