using System;

namespace TALDANEX.Entities.BaseEntityClass
{
	/// <summary>
	/// An ordered set of general objects, indexed by an object that the set interprets.
	/// </summary>
	[Serializable()]
	public abstract class CollectionObject : EntityObject
	{
		public abstract void Append(GeneralObject Value);

		public abstract void Clear();

		public abstract void Delete(object Index);

		public abstract int Count { get; }

		public abstract GeneralObject this[object Index] { get; }

		public abstract void Insert(object Index, GeneralObject Value);

		public abstract bool IsValidElement(GeneralObject Value);
	}
}
