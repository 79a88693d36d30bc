/*
 * Tests DefaultRule's attributes by name and its stream format. Built-in attributes are set and
 * read under mixed cases of their names, while other names go to custom properties and must match
 * exactly. Setting CustomProperties from another rule copies that rule's set in place of its own.
 * The stream tests save and load a rule twice and check that loading reads exactly what was saved.
 * They also check that a bare rule's stream clears an earlier load and that a changed version
 * number is refused.
 */
using System;
using System.IO;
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

		// Each built-in name is read back under a different case from the one it was set with.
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
		// Other's Color is dropped, and a later change to rule's Width does not reach other, so
		// the set is copied, not shared.
		other.SetAttrByName("CustomProperties", rule.GetAttrByName("CustomProperties"));
		Assert.Equal(3, other.GetAttrByName("Width"));
		Assert.Null(other.GetAttrByName("Color"));
		rule.SetAttrByName("Width", 4);
		Assert.Equal(3, other.GetAttrByName("Width"));
	}
}

public class RuleStreamTests
{
	static DefaultRule RoundTrip(DefaultRule rule)
	{
		MemoryStream ms = new MemoryStream();
		rule.SaveToStream(ms);
		ms.Position = 0;
		DefaultRule loaded = new DefaultRule();
		loaded.LoadFromStream(ms);
		// Loading must stop exactly where the saved data ends, or whatever follows in a shared
		// stream would be read from the wrong place.
		Assert.Equal(ms.Length, ms.Position);
		return loaded;
	}

	[Fact]
	public void SaveAndLoadGiveBackEveryField()
	{
		DefaultRule rule = new DefaultRule();
		rule.ObjectID = "12";
		rule.MetaClassName = "河流";
		rule.FeatureClassID = "fc";
		rule.IsEntirety = (EntiretyTypeEnum)1;
		rule.Style = new Style();
		rule.HighLightStyle = new Style();
		rule.ToolTip = "tip";
		rule.MinScale = 0.25;
		rule.MaxScale = 1e6;
		rule.ByScale = true;
		rule.SetAttrByName("Name", "主干道");
		rule.SetAttrByName("Lanes", 4);
		rule.SetAttrByName("Width", 7.5);
		rule.SetAttrByName("Lit", false);

		// Loaded once, then saved and loaded again.
		DefaultRule loaded = RoundTrip(RoundTrip(rule));
		foreach (string name in new[] { "ObjectID", "MetaClassName", "FeatureClassID", "IsEntirety", "ToolTip", "MinScale", "MaxScale", "ByScale", "Name", "Lanes", "Width", "Lit" })
		{
			Assert.Equal(rule.GetAttrByName(name), loaded.GetAttrByName(name));
		}
		// Style has no equality of its own, so a loaded style is only checked for being present.
		Assert.NotNull(loaded.Style);
		Assert.NotNull(loaded.HighLightStyle);

		DefaultRule bare = new DefaultRule();
		// Loading a stream saved from a rule with nothing set, over a rule that already holds
		// values, must clear its styles and custom properties. An ID that was never set comes back
		// as an empty string.
		loaded.LoadFromStream(SaveToNewStream(bare));
		Assert.Null(loaded.Style);
		Assert.Null(loaded.HighLightStyle);
		Assert.Null(loaded.GetAttrByName("Name"));
		Assert.Equal("", loaded.ObjectID);
	}

	static MemoryStream SaveToNewStream(DefaultRule rule)
	{
		MemoryStream ms = new MemoryStream();
		rule.SaveToStream(ms);
		ms.Position = 0;
		return ms;
	}

	[Fact]
	public void AnotherVersionIsRefused()
	{
		DefaultRule rule = new DefaultRule();
		rule.ObjectID = "1";
		MemoryStream ms = SaveToNewStream(rule);
		ms.WriteByte(0); // over the version number's first byte
		ms.Position = 0;
		Exception e = Assert.Throws<Exception>(() => rule.LoadFromStream(ms));
		Assert.Equal(IEED.E_UNKNOWN_MSG, e.Message);
		// The failed load leaves the rule's earlier ID in place.
		Assert.Equal("1", rule.ObjectID);
	}
}
