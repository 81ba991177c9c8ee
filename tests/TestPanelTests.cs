/*
 * Checks that the test panel shows its default texts and, after Save and then Load, the saved
 * values.
 */
using UnityEngine.UI;
using Xunit;

public class TestPanelTests : GameTest
{
	[Fact]
	public void TestPanelShowsDefaultsThenTheSavedValues()
	{
		Load(SceneNames.Main);
		Assert.Equal("ID: 0", Find<Text>("TestDataText").text);
		Assert.Equal("ID: N/A", Find<Text>("TestDataText2").text);

		Click("TestPanel", "TestScript.Save");
		Click("TestPanel", "TestScript.Load");
		Assert.Equal("ID: 5412", Find<Text>("TestDataText").text);
		Assert.Equal("ID: May laman ako!", Find<Text>("TestDataText2").text);
	}
}
