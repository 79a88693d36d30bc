using System;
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
		rules.Insert(1, b);
		// A rule already in the set is not inserted twice.
		rules.Insert(0, c);
		Assert.Equal(3, rules.Count);
		Assert.Same(a, rules[0]);
		Assert.Same(b, rules[1]);
		Assert.Same(c, rules["c"]);

		rules.Delete("a");
		Assert.Same(b, rules[0]);
		rules.Delete(1);
		Assert.Equal(1, rules.Count);
		Assert.Same(b, rules["b"]);
		rules.Clear();
		Assert.Equal(0, rules.Count);
	}

	[Fact]
	public void IndexOfAnotherTypeIsRefused()
	{
		DefaultRules rules = new DefaultRules();
		rules.Append(NewRule("a"));
		Exception e = Assert.Throws<Exception>(() => rules[1.0]);
		Assert.Equal(IEED.E_ERRORINDEXTYPE_MSG, e.Message);
	}
}
