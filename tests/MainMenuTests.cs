using UnityEngine;
using Xunit;

public class MainMenuTests : Host
{
	[Fact] // job 1
	public void MenuOpensOnFirstLaunch () {
		PlayerPrefs.SetInt (GameConstants.removeAds, 1);
		var menu = Scenes.MainMenu ();
		menu.removeAdsBtn.SetActive (true);
		Engine.Run (0.04f);
		Assert.Equal (1, PlayerPrefs.GetInt (GameConstants.unlockedLevels));
		Assert.Equal (0, PlayerPrefs.GetInt (GameConstants.currency, -1));
		Assert.False (menu.removeAdsBtn.activeSelf);
		Assert.True (menu.cars[0].activeSelf);
		PlayerPrefs.SetInt (GameConstants.currency, 500);
		Engine.Run (0.02f);
		Assert.Equal ("500", menu.playerCurrency.text);
	}
}
