/*
 * Holds one rule record: an ID, a meta class name, a feature class ID, a main and a highlight
 * style, a tooltip, a scale range, a by-scale flag, an entirety value and custom properties. The
 * values can be read and written as properties or by name through GetAttrByName and SetAttrByName.
 * LoadFromStream and SaveToStream read and write a versioned binary record whose field order must
 * match on both sides. Static helpers turn objects into byte arrays and back: they create classes
 * by GUID through reflection and call methods marked with DispId attributes.
 */
using System;
using System.IO;
using System.Collections;

namespace TALDANEX.Entities.FeatureClassExtInfo
{
	/// <summary>
	/// Serialized class DefaultRule documentation.
	/// </summary>
	[Serializable()]
	public class DefaultRule : TALDANEX.Entities.BaseEntityClass.GeneralObject
	{

		public DefaultRule()
		{
			m_PropertyNames = new ArrayList();
		}


		private TALDANEX.Entities.BaseEntityClass.EntiretyTypeEnum m_IsEntirety;
		private string m_MetaClassName;
		private object m_ID;
		private object m_FeatureClassID;
		private TALDANEX.Entities.Styles.Style m_Style;
		private string m_ToolTip;
		private double m_MinScale;
		private double m_MaxScale;
		private TALDANEX.Entities.Styles.Style m_HighLightStyle;
		private bool m_ByScale;

		/// <summary>
		/// Each LoadFromStream call adds one entry here, so a rule loaded twice holds two names.
		/// </summary>
		private System.Collections.ArrayList m_PropertyNames = new System.Collections.ArrayList();
		/// <summary>
		/// Describes a call for InvokeByDispID, which reads ArgCount both to choose the method by
		/// its parameter count and to decide how many arguments to pass.
		/// </summary>
		public struct CallDesc
		{
			public byte CallType;
			public byte ArgCount;
			public byte NamedArgCount;
			public object[] ArgTypes;
		}

		/// <summary>
		/// These are the eleven names that GetAttrByName and SetAttrByName handle themselves; any
		/// other name goes to the custom properties.
		/// </summary>
		string[] AttrNames = {
				"FeatureClassID",
				"ObjectID",
				"MetaClassName",
				"Style",
				"ToolTip",
				"MinScale",
				"MaxScale",
				"HighLightStyle",
				"ByScale",
				"IsEntirety",
				"CustomProperties"
			};

		public bool ByScale
		{
			get
			{
				return m_ByScale;
			}
			set
			{
				m_ByScale = value;
			}
		}

		public object FeatureClassID
		{
			get
			{
				return m_FeatureClassID;
			}
			set
			{
				m_FeatureClassID = value;
			}
		}

		public TALDANEX.Entities.Styles.Style HighLightStyle
		{
			get
			{
				return m_HighLightStyle;
			}
			set
			{
				m_HighLightStyle = value;
			}
		}

		public double MaxScale
		{
			get
			{
				return m_MaxScale;
			}
			set
			{
				m_MaxScale = value;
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

		public double MinScale
		{
			get
			{
				return m_MinScale;
			}
			set
			{
				m_MinScale = value;
			}
		}

		public override string ObjectID
		{
			get
			{
				// Null while no ID has been set.
				return m_ID?.ToString();
			}
			set
			{
				m_ID = value;
			}
		}

		/// <summary>
		/// Read-only and fixed, so every DefaultRule reports otExtInfo whatever its contents.
		/// </summary>
		public override TALDANEX.Entities.BaseEntityClass.ObjectTypeEnum ObjectType
		{
			get
			{
				return Entities.BaseEntityClass.ObjectTypeEnum.otExtInfo;
			}
		}

		public TALDANEX.Entities.Styles.Style Style
		{
			get
			{
				return m_Style;
			}
			set
			{
				m_Style = value;
			}
		}

		public string ToolTip
		{
			get
			{
				return m_ToolTip;
			}
			set
			{
				m_ToolTip = value;
			}
		}

		public void CopyToClipBoard()
		{
			throw new Exception("未知错误");
		}

		/// <summary>
		/// Looks up a value by name; numbers and flags come back boxed, for example MinScale as a
		/// boxed double.
		/// </summary>
		public override object GetAttrByName(string AttrName)
		{

			// ToUpper makes the match case-insensitive, so "tooltip" and "ToolTip" hit the same
			// case; a null AttrName throws NullReferenceException here.
			switch (AttrName.ToUpper())
			{
				case "FEATURECLASSID":
					return FeatureClassID;
				case "OBJECTID":
					return ObjectID;
				case "METACLASSNAME":
					return MetaClassName;
				case "STYLE":
					return Style;
				case "TOOLTIP":
					return ToolTip;
				case "MINSCALE":
					return MinScale;
				case "MAXSCALE":
					return MaxScale;
				case "HIGHLIGHTSTYLE":
					return HighLightStyle;
				case "BYSCALE":
					return ByScale;
				case "ISENTIRETY":
					return IsEntirety;
				case "CUSTOMPROPERTIES":
					return base.CustomProperties;
				default:
					// Any unlisted name is looked up among the custom properties instead of
					// failing.
					return m_Properties.GetValueByName(AttrName);
			}
		}

		/// <summary>
		/// Stores a value by name, matched case-insensitively as in GetAttrByName; unlisted names
		/// are stored as custom properties.
		/// </summary>
		public override void SetAttrByName(string AttrName, object AttrValue)
		{
			switch (AttrName.ToUpper())
			{
				case "FEATURECLASSID":
					FeatureClassID = AttrValue;
					break;
				case "OBJECTID":
					ObjectID = (string)AttrValue;
					break;
				case "METACLASSNAME":
					MetaClassName = (string)AttrValue;
					break;
				case "STYLE":
					Style = (Entities.Styles.Style)AttrValue;
					break;
				case "TOOLTIP":
					ToolTip = (string)AttrValue;
					break;
				case "MINSCALE":
					// This is an unboxing cast, so the boxed type must match exactly: a boxed
					// double 1.5 works, but a boxed int 1 throws InvalidCastException.
					MinScale = (double)AttrValue;
					break;
				case "MAXSCALE":
					MaxScale = (double)AttrValue;
					break;
				case "HIGHLIGHTSTYLE":
					HighLightStyle = (Entities.Styles.Style)AttrValue;
					break;
				case "BYSCALE":
					ByScale = (bool)AttrValue;
					break;
				case "ISENTIRETY":
					IsEntirety = (Entities.BaseEntityClass.EntiretyTypeEnum)AttrValue;
					break;
				case "CUSTOMPROPERTIES":
					// Reading CustomProperties returns base.CustomProperties, while writing it
					// passes the whole value to m_Properties.SetProperties.
					m_Properties.SetProperties(AttrValue);
					break;
				default:
					m_Properties.SetValueByName(AttrName, AttrValue);
					break;
			}
		}

		public void GetFromClipBoard()
		{
			throw new Exception("未知错误");
		}

		public bool HasCopyInClipBoard()
		{
			return false;
		}

		/// <summary>
		/// Reads the fields in the same order SaveToStream writes them; a change to one method
		/// needs the same change in the other.
		/// </summary>
		public override void LoadFromStream(Stream AStream)
		{

			// The version tag must equal the one SaveToStream writes; on a mismatch the method
			// throws before any field has been changed.
			const uint VerDefaultRuleObj = 0x8A9B0625;
			TALDANEX.Entities.BaseEntityClass.AnsiEncodingReader FileReader = new Entities.BaseEntityClass.AnsiEncodingReader(AStream);

			uint Version;
			Version = FileReader.ReadUInt32();
			if (Version != VerDefaultRuleObj)
			{
				throw new Exception("未知错误");
			}
			m_IsEntirety = (TALDANEX.Entities.BaseEntityClass.EntiretyTypeEnum)FileReader.ReadUInt32();
			m_ID = FileReader.ReadAnsiString();
			m_MetaClassName = FileReader.ReadAnsiString();
			m_FeatureClassID = FileReader.ReadAnsiString();
			// Clearing the style first means that a record without a style does not keep the style
			// of an earlier load.
			Style = null;
			bool HasStyle = FileReader.ReadAnsiBoolean();
			// The style data lies inline in the same stream, so StyleFactory reads it from the
			// position right after the flag.
			if (HasStyle) m_Style = Entities.Styles.StyleFactory.LoadStyle(AStream);
			// Reset for the same reason as Style, so that a record with its flag off leaves no
			// earlier highlight style behind.
			m_HighLightStyle = null;
			if (FileReader.ReadAnsiBoolean())
			{
				m_HighLightStyle = Entities.Styles.StyleFactory.LoadStyle(AStream);
			}
			m_ToolTip = FileReader.ReadAnsiString();
			m_MinScale = FileReader.ReadDouble();
			m_MaxScale = FileReader.ReadDouble();
			m_ByScale = FileReader.ReadAnsiBoolean();
			// A single name follows the scale fields; it is kept in m_PropertyNames and written
			// back by SaveToStream.
			string Name = FileReader.ReadAnsiString();
			m_PropertyNames.Add(Name);
			// The custom properties come last and read the rest of this record from the shared
			// stream.
			m_Properties.LoadFromStream(AStream);

		}


		/// <summary>
		/// Writes the version tag, then the fields in the order LoadFromStream reads them.
		/// </summary>
		public override void SaveToStream(Stream AStream)
		{
			const uint VerDefaultRuleObj = 0x8A9B0625;
			TALDANEX.Entities.BaseEntityClass.AnsiEncodingWriter FileWriter = new Entities.BaseEntityClass.AnsiEncodingWriter(AStream);

			bool HasStyle;
			FileWriter.Write(VerDefaultRuleObj);
			FileWriter.Write((int)this.m_IsEntirety);
			// A rule with no ID set is saved with an empty ID.
			FileWriter.WriteAnsiString(m_ID?.ToString());
			FileWriter.WriteAnsiString(m_MetaClassName);
			// The cast requires FeatureClassID to be a string or null at save time; any other type
			// throws InvalidCastException.
			FileWriter.WriteAnsiString((string)m_FeatureClassID);

			// A boolean flag comes before each optional style so that LoadFromStream knows whether
			// style data follows.
			HasStyle = !(m_Style == null);
			FileWriter.WriteAnsiBoolean(HasStyle);
			if (HasStyle)
			{
				TALDANEX.Entities.Styles.StyleFactory.SaveStyle(AStream, Style);
			}

			HasStyle = !(m_HighLightStyle == null);
			FileWriter.WriteAnsiBoolean(HasStyle);
			if (HasStyle)
			{
				TALDANEX.Entities.Styles.StyleFactory.SaveStyle(AStream, m_HighLightStyle);
			}
			FileWriter.WriteAnsiString(m_ToolTip);
			FileWriter.Write(m_MinScale);
			FileWriter.Write(m_MaxScale);
			FileWriter.WriteAnsiBoolean(m_ByScale);
			// One name, the last one loaded (empty for a new rule), then the custom properties.
			FileWriter.WriteAnsiString(m_PropertyNames.Count > 0 ? (string)m_PropertyNames[m_PropertyNames.Count - 1] : null);
			m_Properties.SaveToStream(AStream);

		}

		public override TALDANEX.Entities.BaseEntityClass.EntiretyTypeEnum IsEntirety
		{
			get
			{
				return m_IsEntirety;
			}
			set
			{
				m_IsEntirety = value;
			}
		}

		public override string GetTypeName()
		{
			return null;
		}

		/// <summary>
		/// Turns a byte array back into an object: it creates the class whose GUID is ClassID, then
		/// calls its DispId method with a stream over the bytes.
		/// </summary>
		public static object ReadAutoObject(Guid ClassID, object Data, int ReadMethodDispID)
		{
			object new_ReadAutoObject = null;
			ArrayList ParameterArray = new ArrayList();
			CallDesc cd = new CallDesc();
			// Non-array data gives null. Null data throws on GetType, and an array that is not a
			// byte[] throws on the cast below.
			if (Data.GetType().IsArray)
			{

				object NewObject = CreateComObject(ClassID);
				ParameterArray.Add(ReadMethodDispID);
				cd.ArgCount = 1;
				cd.NamedArgCount = 0;
				cd.ArgTypes = new object[cd.ArgCount];
				cd.ArgTypes[0] = 12;
				Stream st = new MemoryStream();
				BinaryWriter bw = new BinaryWriter(st);
				// BinaryWriter.Write(byte[]) writes the raw bytes with no length prefix, and the
				// stream must be rewound before the read method sees them.
				bw.Write((byte[])Data);
				st.Seek(0, SeekOrigin.Begin);
				InvokeByDispID(NewObject, ReadMethodDispID, cd, new object[] { st });
				// The result is the created object itself, not the return value of the read
				// method.
				new_ReadAutoObject = NewObject;
			}
			else
			{
				new_ReadAutoObject = null;
			}

			return new_ReadAutoObject;
		}

		/// <summary>
		/// Like ReadAutoObject, but the class created is a factory, and the return value of its
		/// DispId method is the result.
		/// </summary>
		public static object ReadAutoObjectByFactory(Guid FactoryClassID, object Data, int ReadMethodDispID)
		{
			object new_ReadAutoObjectByFactory = null;
			object Factory = null;
			ArrayList ParameterArray = new ArrayList();
			CallDesc cd = new CallDesc();
			if (Data.GetType().IsArray)
			{

				Factory = CreateComObject(FactoryClassID);
				ParameterArray.Add(ReadMethodDispID);
				cd.CallType = 1;
				cd.ArgCount = 1;
				cd.NamedArgCount = 0;
				cd.ArgTypes = new object[cd.ArgCount];
				cd.ArgTypes[0] = 12;

				Stream st = new MemoryStream();
				BinaryWriter bw = new BinaryWriter(st);
				bw.Write((byte[])Data);
				st.Seek(0, SeekOrigin.Begin);
				new_ReadAutoObjectByFactory = InvokeByDispID(Factory, ReadMethodDispID, cd, new object[] { st });
			}
			else
			{
				new_ReadAutoObjectByFactory = null;
			}
			return new_ReadAutoObjectByFactory;

		}
		/// <summary>
		/// Stands for COM's class creation: creates the class of the program whose class ID
		/// (Type.GUID) is the one asked for, or gives null where none is.
		/// </summary>
		private static object CreateComObject(Guid FactoryClassID)
		{
			// Searches every loaded assembly and returns the first match it finds, so the assembly
			// load order decides which class is chosen if two share a GUID.
			foreach (System.Reflection.Assembly Assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				foreach (Type ClassType in Assembly.GetTypes())
				{
					// Interfaces, structs and abstract classes are skipped because Activator
					// cannot create them here.
					if (ClassType.GUID == FactoryClassID && ClassType.IsClass && !ClassType.IsAbstract)
					{
						// Needs a public parameterless constructor on the matched class.
						return Activator.CreateInstance(ClassType);
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Stands for COM's dispatch call: calls the method of AObject that carries
		/// [DispId(DispID)] and takes cd.ArgCount arguments, with the first cd.ArgCount of Args.
		/// </summary>
		private static object InvokeByDispID(object AObject, int DispID, CallDesc cd, object[] Args)
		{
			// GetMethods lists only public methods; the first one whose DispId and parameter count
			// both match is called.
			foreach (System.Reflection.MethodInfo Method in AObject.GetType().GetMethods())
			{
				System.Runtime.InteropServices.DispIdAttribute Id = (System.Runtime.InteropServices.DispIdAttribute)Attribute.GetCustomAttribute(Method, typeof(System.Runtime.InteropServices.DispIdAttribute));
				if (Id != null && Id.Value == DispID && Method.GetParameters().Length == cd.ArgCount)
				{
					// The range copies only the leading arguments: with ArgCount 2 and a
					// six-element Args, elements 0 and 1 are passed.
					return Method.Invoke(AObject, Args[..cd.ArgCount]);
				}
			}
			// Raised with E_INTERFACEUNIMPL_MSG when no public method matches both the DispId and
			// the argument count.
			throw new Exception(IEED.E_INTERFACEUNIMPL_MSG);
		}

		/// <summary>
		/// Rebuilds a Condition from bytes through ConditionFactory; it pairs with WriteCondition.
		/// </summary>
		public static TALDANEX.Entities.ConditionEntity.Condition ReadCondition(object Data)
		{

			TALDANEX.Entities.ConditionEntity.Condition new_ReadCondition = null;

			if (Data.GetType().IsArray)
			{
				Stream st;
				st = new MemoryStream();
				BinaryWriter bw = new BinaryWriter(st);
				bw.Write((byte[])Data);
				st.Seek(0, SeekOrigin.Begin);
				new_ReadCondition = TALDANEX.Entities.ConditionEntity.ConditionFactory.LoadCondition(st);
			}
			else
			{
				new_ReadCondition = null;
			}

			return new_ReadCondition;


		}

		/// <summary>
		/// Creates the entity class by GUID and lets it load itself from the bytes; it pairs with
		/// WriteEntity.
		/// </summary>
		public static TALDANEX.Entities.BaseEntityClass.EntityObject ReadEntity(Guid ClassID, object Data)
		{
			TALDANEX.Entities.BaseEntityClass.EntityObject new_ReadEntity = null;
			if (Data.GetType().IsArray)
			{
				// The cast requires the class found for ClassID to derive from EntityObject.
				new_ReadEntity = (TALDANEX.Entities.BaseEntityClass.EntityObject)CreateComObject(ClassID);
				MemoryStream ms = new MemoryStream();
				BinaryWriter bw = new BinaryWriter(ms);
				bw.Write((byte[])Data);
				ms.Seek(0, SeekOrigin.Begin);
				new_ReadEntity.LoadFromStream(ms);
			}
			else
			{
				new_ReadEntity = null;
			}

			return new_ReadEntity;

		}
		/// <summary>
		/// Rebuilds a Geometry from bytes, using a new GeometryFactory for each call; it pairs with
		/// WriteGeometry.
		/// </summary>
		public static TALDANEX.Entities.Geometries.Geometry ReadGeometry(object Data)
		{

			TALDANEX.Entities.Geometries.Geometry new_ReadGeometry = null;
			if (Data.GetType().IsArray)
			{
				MemoryStream ms;
				TALDANEX.Entities.Geometries.GeometryFactory F = new Entities.Geometries.GeometryFactory();
				ms = new MemoryStream();
				BinaryWriter bw = new BinaryWriter(ms);
				bw.Write((byte[])Data);
				ms.Seek(0, SeekOrigin.Begin);
				new_ReadGeometry = F.LoadGeometry(ms);
			}
			else
			{
				new_ReadGeometry = null;
			}
			return new_ReadGeometry;


		}
		/// <summary>
		/// Rebuilds a Style from bytes through StyleFactory; it pairs with WriteStyle.
		/// </summary>
		public static TALDANEX.Entities.Styles.Style ReadStyle(object Data)
		{
			TALDANEX.Entities.Styles.Style new_ReadStyle = null;
			if (Data.GetType().IsArray)
			{
				MemoryStream ms;
				ms = new MemoryStream();
				BinaryWriter bw = new BinaryWriter(ms);
				bw.Write((byte[])Data);
				ms.Seek(0, SeekOrigin.Begin);
				new_ReadStyle = TALDANEX.Entities.Styles.StyleFactory.LoadStyle(ms);
			}
			else
			{
				new_ReadStyle = null;
			}
			return new_ReadStyle;

		}

		/// <summary>
		/// Calls the object's own DispId write method with an empty MemoryStream and returns what
		/// it wrote; null input gives null.
		/// </summary>
		public static object WriteAutoObject(object AObject, int WriteMethodDispID)
		{
			object new_WriteAutoObject = null;
			ArrayList ParameterArray = new ArrayList();
			CallDesc cd = new CallDesc();
			if (!(AObject == null))
			{
				ParameterArray.Add(WriteMethodDispID);
				cd.CallType = 1;
				cd.ArgCount = 1;
				cd.NamedArgCount = 0;
				cd.ArgTypes = new object[cd.ArgCount];
				cd.ArgTypes[0] = 12;
				MemoryStream st = new MemoryStream();
				InvokeByDispID(AObject, WriteMethodDispID, cd, new object[] { st });
				// ToArray returns all written bytes whatever the stream position, so no rewind is
				// needed.
				new_WriteAutoObject = st.ToArray();
			}
			else
			{
				new_WriteAutoObject = null;
			}

			return new_WriteAutoObject;
		}

		/// <summary>
		/// Creates a factory by GUID and has it write AObject into a MemoryStream; the written
		/// bytes are the result, and null input gives null.
		/// </summary>
		public static object WriteAutoObjectByFactory(Guid FactoryClassID, object AObject, int WriteMethodDispID, DefaultRule.WriteParamOrder ParamOrder)
		{

			object new_WriteAutoObjectByFactory = null;
			object[] Parameters = new object[6];
			MemoryStream ms = new MemoryStream();
			object Factory;
			int[] ParameterArray = new int[5];

			CallDesc cd = new CallDesc();

			if (!(AObject == null))
			{
				Factory = CreateComObject(FactoryClassID);
				ParameterArray[0] = WriteMethodDispID;
				cd.CallType = 1;
				cd.ArgCount = 2;
				cd.NamedArgCount = 0;
				cd.ArgTypes = new object[cd.ArgCount];
				cd.ArgTypes[0] = typeof(object);
				cd.ArgTypes[1] = typeof(object);
				// wpoStreamFirst passes (stream, object); wpoObjectFirst passes (object, stream),
				// so the order must match the signature of the factory method.
				if (ParamOrder == WriteParamOrder.wpoStreamFirst)
				{
					Parameters[0] = ms;
					Parameters[1] = AObject;
				}
				else
				{
					Parameters[0] = AObject;
					Parameters[1] = ms;
				}
				// Only the first two of the six parameter slots are passed, because ArgCount is 2.
				InvokeByDispID(Factory, WriteMethodDispID, cd, Parameters);
				new_WriteAutoObjectByFactory = ms.ToArray();
			}
			else
			{
				new_WriteAutoObjectByFactory = null;
			}

			return new_WriteAutoObjectByFactory;
		}

		public enum WriteParamOrder
		{
			wpoStreamFirst = 0,
			wpoObjectFirst = 1
		}
		/// <summary>
		/// Null input gives null; otherwise the condition's bytes come back for ReadCondition.
		/// </summary>
		public static object WriteCondition(Entities.ConditionEntity.Condition AObject)
		{

			object new_WriteCondition = null;
			MemoryStream ms = new MemoryStream();

			if (AObject == null)
			{
				new_WriteCondition = null;
			}
			else
			{

				TALDANEX.Entities.ConditionEntity.ConditionFactory.SaveCondition(ms, AObject);
				new_WriteCondition = ms.ToArray();
			}

			return new_WriteCondition;


		}

		/// <summary>
		/// The entity serializes itself through its own SaveToStream.
		/// </summary>
		public static object WriteEntity(Entities.BaseEntityClass.EntityObject AObject)
		{
			object new_WriteEntity = null;
			if (AObject == null)
			{
				new_WriteEntity = null;
			}
			else
			{
				MemoryStream ms = new MemoryStream();
				AObject.SaveToStream(ms);
				new_WriteEntity = ms.ToArray();
			}

			return new_WriteEntity;


		}

		/// <summary>
		/// Null input gives null; otherwise GeometryFactory writes the bytes that ReadGeometry
		/// reads back.
		/// </summary>
		public static object WriteGeometry(TALDANEX.Entities.Geometries.Geometry AObject)
		{

			object new_WriteGeometry = null;
			if (AObject == null)
			{
				new_WriteGeometry = null;
			}
			else
			{

				MemoryStream ms = new MemoryStream();
				Entities.Geometries.GeometryFactory fty = new Entities.Geometries.GeometryFactory();
				fty.SaveGeometry(ms, AObject);
				new_WriteGeometry = ms.ToArray();
			}

			return new_WriteGeometry;

		}

		/// <summary>
		/// Unlike the other write helpers, this one is an instance method, so it needs a
		/// DefaultRule to call it.
		/// </summary>
		public object WriteStyle(Entities.Styles.Style AObject)
		{

			MemoryStream ms = new MemoryStream();
			if (AObject == null)
			{
				return null;
			}
			else
			{
				TALDANEX.Entities.Styles.StyleFactory.SaveStyle(ms, AObject);
				return ms.ToArray();
			}
		}

		public override void GetValues(TALDANEX.Entities.BaseEntityClass.GetValuesModeEnum aMode, ref object[] Names, ref object[] Values)
		{
			throw new Exception("未知错误");
		}

		public override void SetValues(TALDANEX.Entities.BaseEntityClass.GetValuesModeEnum aMode, object[] Names, object[] Values)
		{
			throw new Exception("未知错误");
		}
		
	}
}
