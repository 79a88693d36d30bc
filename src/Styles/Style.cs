using System;
using System.IO;
using TALDANEX.Entities.BaseEntityClass;

namespace TALDANEX.Entities.Styles
{
	/// <summary>
	/// A display style of a rule.
	/// </summary>
	[Serializable()]
	public class Style
	{
	}

	/// <summary>
	/// Saves a style as its version number, and loads it back.
	/// </summary>
	public class StyleFactory
	{
		const uint VerStyleObj = 0x8A9B0701;

		public static Style LoadStyle(Stream AStream)
		{
			new AnsiEncodingReader(AStream).ReadVersion(VerStyleObj);
			return new Style();
		}

		public static void SaveStyle(Stream AStream, Style AStyle)
		{
			new AnsiEncodingWriter(AStream).Write(VerStyleObj);
		}
	}
}
