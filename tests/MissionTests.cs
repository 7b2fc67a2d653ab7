/*
 * Boots mission scenes with a chosen level and truck and checks which truck is active, the horn,
 * the pause menu, finishing by parking the trailer, corner zones, the arrow and pointer motion,
 * and which level the Next button loads.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionTests : GameTest
{
	/// <summary>
	/// Reads the object's own active flag, not whether its parents are active too.
	/// </summary>
	private static bool Active(string name) => Get<Transform>(name).gameObject.activeSelf;

	[Fact]
	public void StartActivatesTheSelectedTruckForCameraAndHorn()
	{
		PlayerPrefs.SetString("selectedLang", "FR");
		Mission(3, 3);
		// Out of the five trucks only the selected Truck3 is active, and the camera and the horn
		// both use it.
		for (int t = 1; t <= 5; t++)
			Assert.Equal(t == 3, Active("Truck" + t));
		Assert.Same(Get<Transform>("Truck3"), Get<RCCCarCamera>("Camera").playerCar);
		Assert.Same(Get<Transform>("Truck3").GetChild(0).GetComponent<AudioSource>(), Get<GameManager>("GameManager").HornAudioSorce);
		Assert.Equal("En pause", Text("PAUSED"));
		Assert.Equal("Menu principal", Text("MAIN_MENU2"));
	}

	[Fact]
	public void HornPlaysWhileHeldAndFadesOutWhenReleased()
	{
		Mission(1);
		var horn = Get<GameManager>("GameManager").HornAudioSorce;
		Run("HornButton pressing true");
		Assert.True(horn.isPlaying && horn.loop);
		Assert.Equal(1, horn.volume);
		// Right after release the horn is still playing at a lowered volume; 0.5 s later it has
		// stopped, with its volume back at 1 for the next press.
		Run("HornButton pressing false", "wait 0.04");
		Assert.True(horn.isPlaying);
		Assert.InRange(horn.volume, 0.1f, 0.95f);
		Run("wait 0.5");
		Assert.False(horn.isPlaying);
		Assert.Equal(1, horn.volume);
	}

	[Fact]
	public void PauseFreezesTheTimerAndItsButtonsResumeRestartOrLeave()
	{
		Mission(2);
		Run("GameManager PauseB open");
		Assert.False(Active("PlayerUI"));
		Assert.True(Active("Pause"));
		// After 3 s spent paused, TimeT still reads 0, and moving the truck to the park spot opens
		// the finish panel.
		Run("wait 3", "GameManager PauseB resume", "Truck1 position 0 0 60");
		Assert.True(Active("Pause") == false && Active("FinishPanel"));
		Assert.Equal("0", Text("TimeT"));
		Run("GameManager PauseB restart");
		// Restart loads level 2 again, the second such load counting Mission's, and leaves
		// timeScale at 1.
		Assert.Equal(2, Count("loaded level 2"));
		Assert.Equal(1, Time.timeScale);
		Run("GameManager PauseB menu");
		Assert.Equal(0, Application.loadedLevel);
		Mission(2);
		Run("GameManager MainMenuButton");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void ParkingTheTrailerCompletesTheMissionAndPaysOnlyTheFirstTime()
	{
		PlayerPrefs.SetString("selectedLang", "EN");
		Mission(4);
		Run("Truck1 position 0 0 60");
		Assert.True(Active("FinishPanel"));
		Assert.False(Active("PlayerUI"));
		// The first finish of level 4 pays $400 into MainMoney, unlocks Level5 and shows one
		// interstitial.
		Assert.Equal("$400", Text("EarningsT"));
		Assert.Equal(400, PlayerPrefs.GetInt("MainMoney"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level5"));
		Assert.Equal(1, Count("Interstitial ad shown"));
		// Finishing the same mission again pays $0 and leaves the money at 400.
		Mission(4);
		Run("Truck1 position 0 0 60");
		Assert.Equal("$0", Text("EarningsT"));
		Assert.Equal("You can't earn money from a mission you have already completed.", Text("FinishStatus"));
		Assert.Equal(400, PlayerPrefs.GetInt("MainMoney"));
	}

	[Fact]
	public void ThreeCornersInTheirZonesDoNotFinish()
	{
		Mission(1);
		// The rear-right corner marker is moved so that only three corners reach their zones:
		// three detect, but the mission does not finish.
		Get<Transform>("CornerRR").localPosition = new Vector3(1.5f, 1, -20);
		Run("Truck1 position 0 0 60", "wait 0.2");
		Assert.Equal(3, Get<ParkArea>("ParkArea").Triggers.Count(t => t.isDetect));
		Assert.False(Active("FinishPanel"));
	}

	[Fact]
	public void ArrowBobsAndPointerFacesTheTarget()
	{
		Mission(1);
		var heights = new List<float>();
		// 80 frames of 0.02 s sample 1.6 s of bobbing; the peak lies between 4 and 4.2 and the
		// lowest point after it lies between -0.3 and -0.15.
		for (int i = 0; i < 80; i++)
		{
			Run("wait 0.02");
			heights.Add(Get<Transform>("Arrow").position.y);
		}
		Assert.InRange(heights.Max(), 4, 4.2f);
		Assert.InRange(heights.Skip(heights.IndexOf(heights.Max())).Min(), -0.3f, -0.15f);
		var pointer = Get<TargetSystem>("Pointer").transform;
		// A dot product near 1 between the pointer's forward and the unit direction to the park
		// spot means it faces the target.
		Assert.InRange(Vector3.Dot(pointer.forward, (Scenes.ParkSpot - pointer.position).normalized), 0.9999f, 1.0001f);
	}

	[Theory]
	[InlineData(5, 1, 6)]
	[InlineData(6, 1, 0)]
	[InlineData(6, 2, 7)]
	[InlineData(12, 2, 0)]
	[InlineData(18, 3, 0)]
	[InlineData(18, 4, 19)]
	[InlineData(24, 4, 0)]
	[InlineData(24, 5, 25)]
	[InlineData(29, 5, 30)]
	[InlineData(30, 5, 0)]
	public void NextOpensTheFollowingMissionOnlyWithATruckOfItsBand(int level, int truck, int next)
	{
		// Next loads the following level only if the selected truck suits that level's band: level
		// 6 with truck 1 gives 0, since 7 needs truck 2, while 18 with truck 4 gives 19; from
		// level 30 there is no next level and 0 is loaded.
		Mission(level, truck);
		Run("GameManager NextButton");
		Assert.Equal(next, Application.loadedLevel);
	}
}
