using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void AnalyticsGetsTheScreensAndTheLevelStart()
	{
		Saw("[GameAnalytics] design screenName:MainMenu");
		Do("click MainMenu.toLevelSelection", "click LevelSelection.toGamePlay");
		Saw("[GameAnalytics] design screenName:LevelSelection");
		Saw("[GameAnalytics] design screenName:GamePlay");
		Saw("[GameAnalytics] progression Start GamePlay:Level 1");
	}
}
