using System;

namespace TALDANEX.Entities.BaseEntityClass
{
	/// <summary>
	/// An object with an ID, attributes by name and its own custom properties.
	/// </summary>
	[Serializable()]
	public abstract class GeneralObject : EntityObject
	{
		protected Properties m_Properties = new Properties();

		public abstract string ObjectID { get; set; }

		public abstract EntiretyTypeEnum IsEntirety { get; set; }

		public Properties CustomProperties
		{
			get
			{
				return m_Properties;
			}
		}

		public abstract object GetAttrByName(string AttrName);

		public abstract void SetAttrByName(string AttrName, object AttrValue);

		public abstract void GetValues(GetValuesModeEnum aMode, ref object[] Names, ref object[] Values);

		public abstract void SetValues(GetValuesModeEnum aMode, object[] Names, object[] Values);
	}
}
