using System;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// Polls for up to ten seconds of real time until the registration flag pref reads 1.
	/// </summary>
	private static void WaitUntilRegistered() => Until(() => PlayerPrefs.GetInt("kullaniciKaydedildi") == 1);

	[Theory]
	[InlineData("tr-TR", "TR", "TrButton", "Garaj")]
	[InlineData("de-DE", "EN", "EngButton", "Garage")]
	public void FirstLaunchTakesTheDeviceLanguageElseEnglish(string culture, string language, string button, string garage)
	{
		// The culture is changed only around Boot, so the first launch reads it while later tests
		// see the culture as it was.
		var before = CultureInfo.CurrentUICulture;
		CultureInfo.CurrentUICulture = new CultureInfo(culture);
		try
		{
			Boot();
		}
		finally
		{
			CultureInfo.CurrentUICulture = before;
		}
		Assert.Equal(language, PlayerPrefs.GetString("selectedLang"));
		Assert.Equal(Color.green, Get<Image>(button).color);
		Assert.Equal(Color.white, Get<Image>(button == "TrButton" ? "EngButton" : "TrButton").color);
		Assert.Equal(garage, Text("GARAGE"));
		// Summed so that one assertion covers the three first-launch prefs; 3 is reached when each
		// of them is 1.
		Assert.Equal(3, PlayerPrefs.GetInt("Level1") + PlayerPrefs.GetInt("Truck1Purc") + PlayerPrefs.GetInt("Truck1isSelected"));
		Assert.Equal(1, PlayerPrefs.GetInt("FirstEnter"));
	}

	[Fact]
	public void RegistrationIsRetriedUntilTheServerAnswersOnceThenItReceivesTheMissionCount()
	{
		var probes = new[] { new TcpListener(IPAddress.Loopback, 0), new TcpListener(IPAddress.Loopback, 0) };
		foreach (var probe in probes)
			probe.Start();
		int closed = ((IPEndPoint)probes[0].LocalEndpoint).Port, port = ((IPEndPoint)probes[1].LocalEndpoint).Port;
		foreach (var probe in probes)
			probe.Stop();
		var server = GameServer.Start(port);
		var proxy = HttpClient.DefaultProxy;
		// DefaultProxy is process-wide, so every request the game sends now goes to a port that
		// refuses it and the registration fails.
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + closed);
		try
		{
			// The 2 s sleep lets the failing request finish in real time, and one more frame lets
			// the game see that it failed.
			Boot();
			System.Threading.Thread.Sleep(2000);
			Run("wait 0.1");
			// With the proxy pointing at the server, the next boot registers and the server hands
			// out id 1.
			HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
			Boot();
			WaitUntilRegistered();
			Assert.Equal("1", PlayerPrefs.GetString("id"));
			// Setting Level2 makes the next boot send a level update; the wait looks for the
			// server's own log line, which lands in Output because GameTest redirected Console.
			PlayerPrefs.SetInt("Level2", 1);
			Boot();
			Until(() => Output.ToString().Contains("action=LevelUpdate&id=1&Level=2 -> 200 2"));
			// Clearing the flag makes the next boot register again, and the server answers id 2.
			PlayerPrefs.SetInt("kullaniciKaydedildi", 0);
			Boot();
			WaitUntilRegistered();
		}
		finally
		{
			// Restored even when an assertion fails, since the proxy and the listener outlive this
			// test.
			HttpClient.DefaultProxy = proxy;
			server.Stop();
		}
		Assert.Equal("2", PlayerPrefs.GetString("id"));
		Assert.Contains("action=LevelUpdate&id=1&Level=2 -> 200 2", Output.ToString());
		// Exactly two registrations reached the server: the attempt through the closed port never
		// got there.
		Assert.Equal(2, Count("action=Giris -> 200"));
	}

	[Fact]
	public void LevelButtonsShowWhichMissionsAreUnlocked()
	{
		PlayerPrefs.SetInt("Level2", 1);
		PlayerPrefs.SetInt("Level3", 1);
		Boot();
		// Level1 comes from the first launch, so three missions count as completed; Level3 shows
		// unlocked with a white label and Level4 shows locked with a gray one.
		Assert.Equal("unlock", Get<Image>("Level3").sprite.name);
		Assert.Equal("lock", Get<Image>("Level4").sprite.name);
		Assert.Equal(Color.white, Get<Image>("Level3").transform.GetChild(0).GetComponent<Text>().color);
		Assert.Equal(Color.gray, Get<Image>("Level4").transform.GetChild(0).GetComponent<Text>().color);
		Assert.Equal("3", Text("CompletedMissionsT"));
	}

	[Fact]
	public void PanelsFadeInAndOut()
	{
		Boot();
		foreach (var (panel, button) in new[] { ("Missions", "MissionsButton"), ("Settings", "SettingsButton"), ("earnMoneyMenu", "FreeMoneyButton"), ("GarageFreeMoneyMenu", "GarageFreeMoneyButton") })
		{
			// Each button fades its panel in to alpha 1 within 0.5 s; the back button's name comes
			// from the open button's, e.g. MissionsButton gives MissionsBackButton, and after its
			// fade the panel is inactive.
			Run("MainMenu " + button, "wait 0.5");
			Assert.True(Get<CanvasGroup>(panel).gameObject.activeSelf);
			Assert.Equal(1, Get<CanvasGroup>(panel).alpha, 3);
			Run("MainMenu " + button.Replace("Button", "BackButton"), "wait 0.5");
			Assert.False(Get<CanvasGroup>(panel).gameObject.activeSelf);
		}
	}

	[Fact]
	public void GarageStepsThroughTheTrucksWhileTheCameraGlides()
	{
		Boot();
		// A Right press right after opening the garage still leaves truck 1, reading Selected,
		// with the camera at CameraPosition1 once the glide ends.
		Run("MainMenu GarageButton", "MainMenu DirectionButtons Right");
		Assert.Equal("Selected", Text("BuyButtonText"));
		Run("wait 1");
		Assert.False(Get<CanvasGroup>("Menu").gameObject.activeSelf);
		Assert.True(Get<CanvasGroup>("Garage").gameObject.activeSelf);
		Assert.Equal(Get<Transform>("CameraPosition1").position, Get<Transform>("Camera").position);
		Run("MainMenu DirectionButtons Right", "wait 1");
		Assert.Equal("Buy", Text("BuyButtonText"));
		Assert.Equal("$1000", Text("PriceT"));
		Assert.Equal(Get<Transform>("CameraPosition2").position, Get<Transform>("Camera").position);
		// Four more presses from truck 2 end on the $10000 truck; one Left then reaches
		// CameraPosition4 at $5000, so the last Right made no move.
		for (int i = 0; i < 4; i++)
			Run("MainMenu DirectionButtons Right", "wait 1");
		Assert.Equal("$10000", Text("PriceT"));
		Run("MainMenu DirectionButtons Left", "wait 1");
		Assert.Equal("$5000", Text("PriceT"));
		Assert.Equal(Get<Transform>("CameraPosition4").position, Get<Transform>("Camera").position);
		// Leaving the garage and opening it again brings the view back to truck 1.
		Run("MainMenu DirectionButtons Left", "MainMenu GarageBackButton", "MainMenu GarageButton", "wait 1");
		Assert.Equal(Get<Transform>("CameraPosition1").position, Get<Transform>("Camera").position);
		Assert.Equal("Selected", Text("BuyButtonText"));
	}

	[Fact]
	public void TrucksAreBoughtWithEnoughMoneyAndSelectedOneAtATime()
	{
		Boot();
		// Truck 2 costs $1000, so with no money the purchase is refused and no Truck2Purc pref is
		// set.
		Run("MainMenu GarageButton", "wait 1", "MainMenu DirectionButtons Right", "wait 1", "MainMenu BuySelectedButton");
		Assert.Equal("Not enough money!", Text("GarageStatus"));
		Assert.Equal(0, PlayerPrefs.GetInt("Truck2Purc"));
		// 1500 minus the $1000 price leaves $500, shown on both money texts; buying alone keeps
		// truck 1 selected.
		MoneySystem.MoneyAddRemove(1500);
		Run("MainMenu BuySelectedButton");
		Assert.Equal("Purchased", Text("GarageStatus"));
		Assert.Equal("$500", Text("MainMoneyT1"));
		Assert.Equal("$500", Text("MainMoneyT2"));
		Assert.Equal(1, PlayerPrefs.GetInt("Truck1isSelected"));
		// A second press on the bought truck selects it and clears the selection of truck 1.
		Run("MainMenu BuySelectedButton");
		Assert.Equal("Selected", Text("BuyButtonText"));
		Assert.Equal(0, PlayerPrefs.GetInt("Truck1isSelected"));
		Assert.Equal(1, PlayerPrefs.GetInt("Truck2isSelected"));
		// The garage status text clears itself within 3.6 s.
		Run("wait 3.6");
		Assert.Equal("", Text("GarageStatus"));
	}

	[Theory]
	[InlineData(1, 1, "")]
	[InlineData(7, 2, "truck 2 or a better one")]
	[InlineData(13, 3, "truck 3 or a better one")]
	[InlineData(19, 4, "truck 4 or a better one")]
	[InlineData(25, 5, "truck 5")]
	public void MissionsOpenOnlyWithATruckOfTheirBandOwnedAndSelected(int level, int truck, string message)
	{
		Boot();
		// The level after the unlocked one is still locked at first, and the game prints Kapalı
		// for it.
		Run("MainMenu ClickLevel " + (level + 1));
		Assert.Contains("Kapalı", Output.ToString());
		PlayerPrefs.SetInt("Level" + level, 1);
		// Missions come in bands of six, e.g. level 13 needs truck 3; first it must be bought,
		// then selected, before the click loads the level.
		if (level > 6)
		{
			Run("MainMenu ClickLevel " + level);
			Assert.Equal("You must buy " + message + " for these missions!", Text("MissionsStatus"));
			PlayerPrefs.SetInt("Truck" + truck + "Purc", 1);
			Run("MainMenu ClickLevel " + level);
			Assert.Equal("You must select " + message + " in the garage!", Text("MissionsStatus"));
			PlayerPrefs.SetInt("Truck" + truck + "isSelected", 1);
		}
		Assert.Equal(0, Application.loadedLevel);
		Run("MainMenu ClickLevel " + level);
		Assert.Equal(level, Application.loadedLevel);
		Assert.Contains("loaded level " + level, Output.ToString());
	}

	[Fact]
	public void LanguagesAreSavedHighlightedAndApplied()
	{
		Boot();
		// Each language must save its code, turn only its own button green and translate the BACK4
		// text.
		foreach (var (code, button, back) in new[] { ("TR", "TrButton", "Geri"), ("FR", "FrButton", "Retour"), ("RU", "RusButton", "Назад"), ("EN", "EngButton", "Back") })
		{
			Run("MainMenu ClickLanguage " + code);
			Assert.Equal(code, PlayerPrefs.GetString("selectedLang"));
			Assert.Equal(Color.green, Get<Image>(button).color);
			Assert.Equal(back, Text("BACK4"));
			foreach (var other in new[] { "TrButton", "FrButton", "RusButton", "EngButton" })
				Assert.Equal(other == button ? Color.green : Color.white, Get<Image>(other).color);
		}
	}

	[Fact]
	public void FreeMoneyPaysTheShareOnceAndCountsVideos()
	{
		// The video count is static and outlives scene loads and earlier tests, so it is reset
		// before booting.
		MainMenuManager.CountOfWatchVideo = 0;
		Boot();
		// Two shares pay $500 once and open the share page once.
		Run("MainMenu ShareFacebookButton", "wait 0.1", "MainMenu ShareFacebookButton", "wait 0.1");
		Assert.Equal("$500", Text("MainMoneyT1"));
		Assert.Equal(1, Count("OpenURL https://www.facebook.com"));
		// Six watches leave the button white; the seventh turns it orange, and the video earnings
		// take the money from $500 to $750.
		for (int i = 0; i < 6; i++)
			Run("MainMenu watchVideoButton");
		Assert.Equal(Color.white, Get<Image>("WatchVideoButton").color);
		Run("MainMenu watchVideoButton", "MainMenu AddVideoEarnings", "MainMenu MoreGamesButton");
		Assert.Equal(new Color(1, 0.5f, 0), Get<Image>("WatchVideoButton").color);
		Assert.Equal("$750", Text("MainMoneyT2"));
		Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Cyratra", Output.ToString());
	}
}
