using System;
using System.IO;
using TALDANEX.Entities.BaseEntityClass;

namespace TALDANEX.Entities.ConditionEntity
{
	/// <summary>
	/// A condition.
	/// </summary>
	[Serializable()]
	public class Condition
	{
	}

	/// <summary>
	/// Saves a condition as its version number, and loads it back.
	/// </summary>
	public class ConditionFactory
	{
		const uint VerConditionObj = 0x8A9B0703;

		public static Condition LoadCondition(Stream AStream)
		{
			new AnsiEncodingReader(AStream).ReadVersion(VerConditionObj);
			return new Condition();
		}

		public static void SaveCondition(Stream AStream, Condition ACondition)
		{
			new AnsiEncodingWriter(AStream).Write(VerConditionObj);
		}
	}
}
