/*
 * Checks the path and trigger helper behaviours by feeding host lines and waiting frames, then
 * reads their flags, waypoints and position, and checks ad loading and the Chartboost interstitial
 * by counting the lines the game prints into the captured output.
 */
using System.IO;
using System.Linq;
using ChartboostSDK;
using UnityEngine;
using Xunit;

public class EditorAndAdsTests : GameTest
{
	[Fact]
	public void CarPathRefreshesReversesAndRenamesItsWaypoints()
	{
		Mission();
		var path = Get<CarPath>("Path");
		// Frames are run so the path can fill its list: four waypoints here, then five once a new
		// child is parented under the path, with the new one last.
		Run("Path DrawAndRefreshList true", "wait 0.04");
		Assert.Equal(4, path.Waypoints.Count);
		var added = new GameObject("New").transform;
		added.SetParent(path.transform);
		Run("wait 0.04");
		Assert.Equal(5, path.Waypoints.Count);
		Assert.Same(added, path.Waypoints[4]);
		// After both steps the two flags read false again; the added waypoint, last before, is now
		// first and every name runs Way-0 to Way-4, so the renaming follows the reversed order.
		Run("Path reverse true", "Path CorrectWayNames true");
		Assert.False(path.reverse || path.CorrectWayNames);
		Assert.Equal(new[] { "Way-0", "Way-1", "Way-2", "Way-3", "Way-4" }, path.Waypoints.Select(w => w.name));
		Assert.Same(added, path.Waypoints[0]);
		Assert.Equal(5, path.Waypoints.Count);
	}

	[Fact]
	public void MultiScriptShowsZonesOnlyOnTriggersAndDeletesPrefs()
	{
		Mission();
		var triggers = Get<MultiScript>("Triggers");
		Run("Triggers brakeZones.Show true");
		Assert.True(triggers.brakeZones.Show);
		// Once the object's tag is Untagged, setting Show to true leaves it false.
		Run("Triggers tag Untagged", "Triggers brakeZones.Show true");
		Assert.False(triggers.brakeZones.Show);
		// The flag clears itself, the Truck1isSelected pref that Mission set reads 0 again and no
		// PlayerPrefs.txt file is left.
		Run("Triggers playerPrefs.DeletePrefs true");
		Assert.False(triggers.playerPrefs.DeletePrefs);
		Assert.Equal(0, PlayerPrefs.GetInt("Truck1isSelected"));
		Assert.False(File.Exists("PlayerPrefs.txt"));
	}

	[Fact]
	public void MultiScriptSnapsOntoTheFirstBoxBelowOrWaits()
	{
		Mission();
		var triggers = Get<MultiScript>("Triggers");
		// Dropped from height 10 above a box, the object lands at y 1.6 and clears isStart; at (0,
		// 10, 300) nothing lies below, so it stays put and isStart stays true.
		Run("Triggers position 60 10 -30", "Triggers reclineFloor.isStart true");
		Assert.Equal(new Vector3(60, 1.6f, -30), triggers.transform.position);
		Assert.False(triggers.reclineFloor.isStart);
		Run("Triggers position 0 10 300", "Triggers reclineFloor.isStart true");
		Assert.Equal(new Vector3(0, 10, 300), triggers.transform.position);
		Assert.True(triggers.reclineFloor.isStart);
	}

	[Fact]
	public void AdsLoadInTheMenuAndTheMissionsInterstitialLoads()
	{
		Boot();
		// Counts are taken over everything printed since the test began, so the mission adds a
		// second interstitial load but no second banner line.
		Assert.Equal(1, Count("Banner ad loaded at Top"));
		Assert.Equal(1, Count("Interstitial ad loaded"));
		Mission();
		Assert.NotNull(Get<ADSManager>("ParkArea"));
		Assert.Equal(2, Count("Interstitial ad loaded"));
		Assert.Equal(1, Count("Banner ad loaded"));
	}

	[Fact]
	public void ChartMenuShowsTheFirstCachedInterstitialOnlyWhileEnabled()
	{
		// Booted without Boot's extra frames, so the menu component is disabled before any frame
		// can run its Start or Update.
		PlayerLoop.SceneBuilder = Scenes.Build;
		PlayerLoop.Boot(0);
		var chart = Get<ChartMenu>("MainMenu");
		chart.enabled = false;
		Run("wait 0.1");
		// A caching while disabled shows nothing; enabling and running frames shows it once, and a
		// later caching shows nothing more.
		Chartboost.cacheInterstitial(CBLocation.Default);
		Assert.Equal(0, Count("Chartboost interstitial shown"));
		chart.enabled = true;
		Run("wait 0.1");
		Assert.Equal(1, Count("Chartboost interstitial shown"));
		Chartboost.cacheInterstitial(CBLocation.Default);
		Assert.Equal(1, Count("Chartboost interstitial shown"));
	}
}
