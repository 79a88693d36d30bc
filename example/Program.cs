using System;
using System.IO;
using TALDANEX.Entities.FeatureClassExtInfo;
using TALDANEX.Entities.Styles;

// Builds a rule set, saves it to a file, loads it into a new set and prints each rule.
DefaultRules rules = new DefaultRules();
rules.MetaClassName = "Roads";

DefaultRule main = new DefaultRule();
main.ObjectID = "1";
main.ToolTip = "主干道";
main.MinScale = 0;
main.MaxScale = 50000;
main.ByScale = true;
main.Style = new Style();
main.HighLightStyle = new Style();
main.SetAttrByName("Lanes", 4);
rules.Append(main);

DefaultRule plain = new DefaultRule();
plain.ObjectID = "2";
plain.ToolTip = "小路";
rules.Append(plain);

string path = Path.Combine(Path.GetTempPath(), "rules.bin");
using (FileStream file = File.Create(path))
{
	rules.SaveToStream(file);
}

DefaultRules loaded = new DefaultRules();
using (FileStream file = File.OpenRead(path))
{
	loaded.LoadFromStream(file);
}

Console.WriteLine("Rule set " + loaded.MetaClassName + ", " + loaded.Count + " rules");
for (int i = 0; i < loaded.Count; i++)
{
	Console.WriteLine("Rule " + i + ":");
	foreach (string name in new[] { "ObjectID", "ToolTip", "MinScale", "MaxScale", "ByScale", "Style", "HighLightStyle", "Lanes" })
	{
		Console.WriteLine("  " + name + " = " + (loaded[i].GetAttrByName(name) ?? "(none)"));
	}
}

// A mistake that the code checks for: an index of a wrong type.
try
{
	Console.WriteLine(loaded[2.5]);
}
catch (Exception e)
{
	Console.WriteLine("Index 2.5: " + e.Message);
}
