using System;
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

		Assert.IsType<Style>(DefaultRule.ReadStyle(rule.WriteStyle(new Style())));
		Assert.IsType<Geometry>(DefaultRule.ReadGeometry(DefaultRule.WriteGeometry(new Geometry())));
		Assert.IsType<Condition>(DefaultRule.ReadCondition(DefaultRule.WriteCondition(new Condition())));

		DefaultRule loaded = Assert.IsType<DefaultRule>(DefaultRule.ReadEntity(typeof(DefaultRule).GUID, DefaultRule.WriteEntity(rule)));
		Assert.Equal("9", loaded.ObjectID);
		Assert.Equal("提示", loaded.ToolTip);
		Assert.Equal(2.5, loaded.MaxScale);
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
