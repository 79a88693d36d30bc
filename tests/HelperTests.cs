/*
 * Checks the helpers on DefaultRule that turn styles, geometries, conditions, whole rules and
 * automation objects into data and back. Each test writes a value, reads it back and compares it.
 * The failing cases are null objects, data that is not an array, and a method number with no
 * matching method. AutoPoint and its factory give the automation helpers a type with a GUID and
 * save and load methods numbered by DispId, so a test picks a method by its number.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using TALDANEX.Entities.ConditionEntity;
using TALDANEX.Entities.FeatureClassExtInfo;
using TALDANEX.Entities.Geometries;
using TALDANEX.Entities.Styles;
using Xunit;

public class ByteArrayHelperTests
{
	[Fact]
	public void WriteThenReadGiveBackTheObject()
	{
		DefaultRule rule = new DefaultRule();
		rule.ObjectID = "9";
		rule.ToolTip = "提示";
		rule.MaxScale = 2.5;
		rule.SetAttrByName("Lanes", 2);

		// Style, geometry and condition carry no fields, so only the type that comes back is
		// checked.
		Assert.IsType<Style>(DefaultRule.ReadStyle(rule.WriteStyle(new Style())));
		Assert.IsType<Geometry>(DefaultRule.ReadGeometry(DefaultRule.WriteGeometry(new Geometry())));
		Assert.IsType<Condition>(DefaultRule.ReadCondition(DefaultRule.WriteCondition(new Condition())));

		DefaultRule loaded = Assert.IsType<DefaultRule>(DefaultRule.ReadEntity(typeof(DefaultRule).GUID, DefaultRule.WriteEntity(rule)));
		Assert.Equal("9", loaded.ObjectID);
		Assert.Equal("提示", loaded.ToolTip);
		Assert.Equal(2.5, loaded.MaxScale);
		// Lanes must come back as the int 2, not as the text "2".
		Assert.Equal(2, loaded.GetAttrByName("Lanes"));
	}

	[Fact]
	public void NullAndDataThatIsNotAnArrayGiveNull()
	{
		Assert.Null(new DefaultRule().WriteStyle(null));
		Assert.Null(DefaultRule.WriteGeometry(null));
		Assert.Null(DefaultRule.WriteCondition(null));
		Assert.Null(DefaultRule.WriteEntity(null));
		Assert.Null(DefaultRule.ReadStyle(1));
		Assert.Null(DefaultRule.ReadGeometry("data"));
		Assert.Null(DefaultRule.ReadCondition(true));
		Assert.Null(DefaultRule.ReadEntity(typeof(DefaultRule).GUID, 1));
		// Another factory's bytes are refused by their version number.
		Exception e = Assert.Throws<Exception>(() => DefaultRule.ReadStyle(DefaultRule.WriteCondition(new Condition())));
		Assert.Equal(IEED.E_UNKNOWN_MSG, e.Message);
	}
}

[Guid("5E1D7C2A-3B64-4F0E-9A51-0C7B2D8E4F11")]
public class AutoPoint
{
	public int X;

	[DispId(1)]
	public void Save(Stream s) { new BinaryWriter(s).Write(X); }

	[DispId(2)]
	public void Load(Stream s) { X = new BinaryReader(s).ReadInt32(); }
}

[Guid("7A3F9B10-64C2-4D8E-B1A5-2E9C0F6D3B22")]
public class AutoPointFactory
{
	[DispId(1)]
	public void SaveStreamFirst(Stream s, AutoPoint p) { p.Save(s); }

	[DispId(2)]
	public void SaveObjectFirst(AutoPoint p, Stream s) { p.Save(s); }

	[DispId(3)]
	public AutoPoint Load(Stream s) { AutoPoint p = new AutoPoint(); p.Load(s); return p; }
}

public class AutomationHelperTests
{
	[Fact]
	public void ObjectsAndFactoriesSaveAndLoad()
	{
		Guid point = typeof(AutoPoint).GUID, factory = typeof(AutoPointFactory).GUID;
		// DispId 1 is AutoPoint.Save and DispId 2 is its Load, so 41 goes out through Save and
		// comes back through Load.
		object data = DefaultRule.WriteAutoObject(new AutoPoint { X = 41 }, 1);
		Assert.Equal(41, Assert.IsType<AutoPoint>(DefaultRule.ReadAutoObject(point, data, 2)).X);

		// The factory's save method is picked by DispId together with its parameter order: 1 takes
		// the stream first and 2 takes the object first. Both are read back through DispId 3.
		data = DefaultRule.WriteAutoObjectByFactory(factory, new AutoPoint { X = 42 }, 1, DefaultRule.WriteParamOrder.wpoStreamFirst);
		Assert.Equal(42, Assert.IsType<AutoPoint>(DefaultRule.ReadAutoObjectByFactory(factory, data, 3)).X);
		data = DefaultRule.WriteAutoObjectByFactory(factory, new AutoPoint { X = 43 }, 2, DefaultRule.WriteParamOrder.wpoObjectFirst);
		Assert.Equal(43, Assert.IsType<AutoPoint>(DefaultRule.ReadAutoObjectByFactory(factory, data, 3)).X);

		// No method has DispId 9, and writing with it fails with the unimplemented-interface
		// message.
		Exception e = Assert.Throws<Exception>(() => DefaultRule.WriteAutoObject(new AutoPoint(), 9));
		Assert.Equal(IEED.E_INTERFACEUNIMPL_MSG, e.Message);
	}
}
