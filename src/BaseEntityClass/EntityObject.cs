using System;
using System.IO;

namespace TALDANEX.Entities.BaseEntityClass
{
	/// <summary>
	/// An object that is saved to and loaded from a stream in its own format.
	/// </summary>
	[Serializable()]
	public abstract class EntityObject
	{
		public abstract string MetaClassName { get; set; }

		public abstract ObjectTypeEnum ObjectType { get; }

		public abstract string GetTypeName();

		public abstract void LoadFromStream(Stream AStream);

		public abstract void SaveToStream(Stream AStream);
	}

	public enum ObjectTypeEnum
	{
		otExtInfo,
		otSet
	}

	/// <summary>
	/// Saved as a 32-bit number.
	/// </summary>
	public enum EntiretyTypeEnum : int
	{
	}

	public enum GetValuesModeEnum
	{
	}
}
