using Xunit;

public class ModuleLoadTests
{
	[Fact]
	public void ParsesBracketedAndPlainSystemTags()
	{
		string shared = "[" + GADDefs.SystemTagTypeNames[(int)UnrealEd.ContentBrowser.ESystemTagType.SharedCollection] + "]Props";
		Assert.Equal(UnrealEd.ContentBrowser.ESystemTagType.SharedCollection, Module1.ParseSystemTagType(shared));
		Assert.Equal(UnrealEd.ContentBrowser.ESystemTagType.Invalid, Module1.ParseSystemTagType("Props"));
	}
}
