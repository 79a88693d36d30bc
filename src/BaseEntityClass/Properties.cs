using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using TALDANEX.Entities.FeatureClassExtInfo;

namespace TALDANEX.Entities.BaseEntityClass
{
	/// <summary>
	/// Custom properties: an ordered set of name and value pairs, names matched exactly.
	/// </summary>
	[Serializable()]
	public class Properties
	{
		private List<KeyValuePair<string, object>> m_Items = new List<KeyValuePair<string, object>>();

		public object GetValueByName(string Name)
		{
			int i = m_Items.FindIndex(p => p.Key == Name);
			return i < 0 ? null : m_Items[i].Value;
		}

		public void SetValueByName(string Name, object Value)
		{
			int i = m_Items.FindIndex(p => p.Key == Name);
			if (i < 0)
			{
				m_Items.Add(new KeyValuePair<string, object>(Name, Value));
			}
			else
			{
				m_Items[i] = new KeyValuePair<string, object>(Name, Value);
			}
		}

		/// <summary>
		/// Takes another set's pairs in place of this set's own.
		/// </summary>
		public void SetProperties(object Value)
		{
			Properties Other = Value as Properties;
			if (Other == null)
			{
				throw new Exception(IEED.E_UNMATCHABLEINTERFACE_MSG);
			}
			m_Items = new List<KeyValuePair<string, object>>(Other.m_Items);
		}

		/// <summary>
		/// Stream layout: the count, then each name, the type code of its value and the value as
		/// invariant text.
		/// </summary>
		public void LoadFromStream(Stream AStream)
		{
			AnsiEncodingReader Reader = new AnsiEncodingReader(AStream);
			int Count = Reader.ReadInt32();
			m_Items.Clear();
			for (int i = 0; i < Count; i++)
			{
				string Name = Reader.ReadAnsiString();
				TypeCode Code = (TypeCode)Reader.ReadInt32();
				string Text = Reader.ReadAnsiString();
				m_Items.Add(new KeyValuePair<string, object>(Name, Code == TypeCode.Empty ? null : Convert.ChangeType(Text, Code, CultureInfo.InvariantCulture)));
			}
		}

		public void SaveToStream(Stream AStream)
		{
			AnsiEncodingWriter Writer = new AnsiEncodingWriter(AStream);
			Writer.Write(m_Items.Count);
			foreach (KeyValuePair<string, object> Item in m_Items)
			{
				TypeCode Code = Convert.GetTypeCode(Item.Value);
				if (Code == TypeCode.Object || Code == TypeCode.DBNull)
				{
					throw new Exception(IEED.E_INVALIDEDATATYPE_MSG);
				}
				Writer.WriteAnsiString(Item.Key);
				Writer.Write((int)Code);
				Writer.WriteAnsiString(Convert.ToString(Item.Value, CultureInfo.InvariantCulture));
			}
		}
	}
}
