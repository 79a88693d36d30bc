using System;
using TALDANEX.Entities.BaseEntityClass;
using TALDANEX.Entities.FeatureClassExtInfo;
using TALDANEX.Entities.Styles;
using Xunit;

public class RuleTests
{
	[Fact]
	public void AttributesByName()
	{
		DefaultRule rule = new DefaultRule();
		Style style = new Style();
		rule.SetAttrByName("objectid", "7");
		rule.SetAttrByName("METACLASSNAME", "Roads");
		rule.SetAttrByName("FeatureClassID", "fc1");
		rule.SetAttrByName("Style", style);
		rule.SetAttrByName("highlightstyle", style);
		rule.SetAttrByName("ToolTip", "道路");
		rule.SetAttrByName("MinScale", 100.0);
		rule.SetAttrByName("maxscale", 5000.5);
		rule.SetAttrByName("ByScale", true);
		rule.SetAttrByName("IsEntirety", (EntiretyTypeEnum)2);
		rule.SetAttrByName("Width", 3);

		Assert.Equal("7", rule.GetAttrByName("ObjectID"));
		Assert.Equal("Roads", rule.GetAttrByName("metaclassname"));
		Assert.Equal("fc1", rule.GetAttrByName("FEATURECLASSID"));
		Assert.Same(style, rule.GetAttrByName("style"));
		Assert.Same(style, rule.GetAttrByName("HighLightStyle"));
		Assert.Equal("道路", rule.GetAttrByName("tooltip"));
		Assert.Equal(100.0, rule.GetAttrByName("MINSCALE"));
		Assert.Equal(5000.5, rule.GetAttrByName("MaxScale"));
		Assert.Equal(true, rule.GetAttrByName("byscale"));
		Assert.Equal((EntiretyTypeEnum)2, rule.GetAttrByName("isentirety"));
		Assert.Equal(3, rule.GetAttrByName("Width"));
		// Custom property names are matched exactly as given.
		Assert.Null(rule.GetAttrByName("WIDTH"));

		DefaultRule other = new DefaultRule();
		other.SetAttrByName("Color", "red");
		other.SetAttrByName("CustomProperties", rule.GetAttrByName("CustomProperties"));
		Assert.Equal(3, other.GetAttrByName("Width"));
		Assert.Null(other.GetAttrByName("Color"));
		rule.SetAttrByName("Width", 4);
		Assert.Equal(3, other.GetAttrByName("Width"));
	}
}
