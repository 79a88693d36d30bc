/*
 * Keeps an ordered list of rule objects, which can be reached by position or by ObjectID string
 * through GetIntIndex. LoadFromStream reads a name and a count, then that many DefaultRule
 * records, while SaveToStream writes the same layout back, with each element saving itself.
 */
using System;
using System.IO;
using TALDANEX.Entities.BaseEntityClass;

namespace TALDANEX.Entities.FeatureClassExtInfo
{
	/// <summary>
	/// Serialized class DefaultRules documentation.
	/// </summary>
	[Serializable()]
	public class DefaultRules : BaseEntityClass.CollectionObject
	{
		public DefaultRules()
		{
		}

		private System.Collections.Generic.List<object> m_ClsExtInfos = new System.Collections.Generic.List<object>();
		
		/// <summary>
		/// IsValidElement accepts everything, so Append adds duplicates, whereas Insert skips
		/// values already in the list.
		/// </summary>
		public override void Append(BaseEntityClass.GeneralObject Value)
		{
			if (IsValidElement(Value))
			{
				m_ClsExtInfos.Add(Value);
			}
		}

		public override void Clear()
		{
			m_ClsExtInfos.Clear();
		}

		public override void Delete(object Index)
		{
			m_ClsExtInfos.RemoveAt(GetIntIndex(Index));
		}

		public override int Count
		{
			get
			{
				return m_ClsExtInfos.Count;
			}
		}

		public override BaseEntityClass.GeneralObject this[object Index]
		{
			get
			{
				return (BaseEntityClass.GeneralObject)(m_ClsExtInfos[GetIntIndex(Index)]);
			}
		}

		public override string MetaClassName
		{
			get
			{
				return m_MetaClassName;
			}
			set
			{
				m_MetaClassName = value;
			}
		}

		public override BaseEntityClass.ObjectTypeEnum ObjectType
		{
			get
			{
				return TALDANEX.Entities.BaseEntityClass.ObjectTypeEnum.otSet;
			}
		}

		public override void Insert(object Index, BaseEntityClass.GeneralObject Value)
		{
			if (!m_ClsExtInfos.Contains(Value))
			{
				m_ClsExtInfos.Insert(GetIntIndex(Index), Value);
			}
		}

		public override bool IsValidElement(BaseEntityClass.GeneralObject Value)
		{
			return true;
		}

		private string m_MetaClassName;

		/// <summary>
		/// Rules already in the list stay; the rules loaded are appended after them.
		/// </summary>
		public override void LoadFromStream(Stream AStream)
		{

			int ObjCount;
			System.IO.BinaryReader FileReader = new TALDANEX.Entities.BaseEntityClass.AnsiEncodingReader(AStream);
			m_MetaClassName = FileReader.ReadString();
			ObjCount = FileReader.ReadInt32();
			DefaultRule Obj;
			for (int i = 0; i <= ObjCount - 1; i++)
			{
				Obj = new DefaultRule();
				Obj.LoadFromStream(AStream);
				Append(Obj);
			}
		}

		public override void SaveToStream(Stream AStream)
		{

			int ObjCount = m_ClsExtInfos.Count;
			BinaryWriter FileWriter = new TALDANEX.Entities.BaseEntityClass.AnsiEncodingWriter(AStream);
			FileWriter.Write(m_MetaClassName);
			FileWriter.Write(ObjCount);
			for (int i = 0; i < ObjCount; i++)
			{
				// Every record is read back as a DefaultRule, so the saved stream reloads properly
				// only when each element is one.
				this[i].SaveToStream(AStream);
			}
		}

		/// <summary>
		/// Integral types become positions, where long or uint values outside the int range throw
		/// OverflowException. A string gives the position of the last element with that ObjectID,
		/// or -1 if none matches, which makes the indexer and Delete throw. Other types throw
		/// E_ERRORINDEXTYPE_MSG.
		/// </summary>
		public int GetIntIndex(object Index)
		{
			int GetIntIndex = 0;
			int Cnt = Count;
			if (Index.GetType() == typeof(short) || Index.GetType() == typeof(int) || Index.GetType() == typeof(long) || Index.GetType() == typeof(byte) || Index.GetType() == typeof(ushort) || Index.GetType() == typeof(uint))
			{
					GetIntIndex = Convert.ToInt32(Index);
			}
			else if (Index.GetType() ==typeof(string))
			{
				String tempIndex = (String)Index;
				GetIntIndex = -1;
				for (int k = 0; k < Cnt; k++)
				{
					// No break, so with IDs "a", "b", "a" the key "a" gives 2. The comparison is
					// case-sensitive.
					if (String.Compare(tempIndex, this[k].ObjectID) == 0)
					{
						GetIntIndex = k;
					}
				}
			}
			else
			{
				
				throw new Exception(IEED.E_ERRORINDEXTYPE_MSG);
			}

			return GetIntIndex;

		}
		public override string GetTypeName()
		{
			return null;
		}
	}
}
