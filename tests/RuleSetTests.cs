/*
 * Tests DefaultRules as an ordered set. It inserts, deletes and looks up rules by position or by
 * ObjectID, refuses an index of another type, and saves and loads the set, keeping its name and
 * its rules in their order.
 */
using System;
using System.IO;
using TALDANEX.Entities.FeatureClassExtInfo;
using Xunit;

public class RuleSetTests
{
	static DefaultRule NewRule(string id)
	{
		DefaultRule rule = new DefaultRule();
		rule.ObjectID = id;
		return rule;
	}

	[Fact]
	public void EditByPositionAndObjectID()
	{
		DefaultRules rules = new DefaultRules();
		DefaultRule a = NewRule("a"), b = NewRule("b"), c = NewRule("c");
		rules.Append(a);
		rules.Append(c);
		// Inserting at 1 puts b between a and c, giving a, b, c.
		rules.Insert(1, b);
		// A rule already in the set is not inserted twice.
		rules.Insert(0, c);
		Assert.Equal(3, rules.Count);
		Assert.Same(a, rules[0]);
		Assert.Same(b, rules[1]);
		Assert.Same(c, rules["c"]);

		rules.Delete("a");
		Assert.Same(b, rules[0]);
		// After a is deleted by ID, position 1 holds c, so only b is left.
		rules.Delete(1);
		Assert.Equal(1, rules.Count);
		// A rule whose ID is not set yet doesn't stop a lookup by ID.
		rules.Append(new DefaultRule());
		Assert.Same(b, rules["b"]);
		rules.Clear();
		Assert.Equal(0, rules.Count);
	}

	[Fact]
	public void IndexOfAnotherTypeIsRefused()
	{
		DefaultRules rules = new DefaultRules();
		rules.Append(NewRule("a"));
		// A double is refused as an index even when it holds a whole number.
		Exception e = Assert.Throws<Exception>(() => rules[1.0]);
		Assert.Equal(IEED.E_ERRORINDEXTYPE_MSG, e.Message);
	}
}

public class RuleSetStreamTests
{
	[Fact]
	public void SaveAndLoadGiveBackEveryRuleInOrder()
	{
		DefaultRules rules = new DefaultRules();
		rules.MetaClassName = "道路";
		// The IDs go in out of order so the last check shows that loading keeps append order and
		// does not sort.
		foreach (string id in new[] { "3", "1", "2" })
		{
			DefaultRule rule = new DefaultRule();
			rule.ObjectID = id;
			rule.SetAttrByName("Label", "r" + id);
			rules.Append(rule);
		}
		MemoryStream ms = new MemoryStream();
		rules.SaveToStream(ms);
		ms.Position = 0;

		DefaultRules loaded = new DefaultRules();
		loaded.LoadFromStream(ms);
		Assert.Equal("道路", loaded.MetaClassName);
		Assert.Equal(3, loaded.Count);
		Assert.Equal("r1", loaded["1"].GetAttrByName("Label"));
		Assert.Equal(new[] { "3", "1", "2" }, new[] { loaded[0].ObjectID, loaded[1].ObjectID, loaded[2].ObjectID });
	}
}
