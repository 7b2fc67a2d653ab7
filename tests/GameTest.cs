using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the game through the example's host and scenes, with fresh prefs, capturing what it prints.</summary>
public abstract class GameTest : IDisposable
{
	protected readonly StringWriter Output = new StringWriter();
	private readonly TextWriter console = Console.Out;

	protected GameTest()
	{
		PlayerPrefs.DeleteAll();
		Console.SetOut(Output);
	}

	/// <summary>The game may not throw, nor meet a line the host cannot carry out.</summary>
	public void Dispose()
	{
		Console.SetOut(console);
		Assert.DoesNotContain("Exception", Output.ToString());
		Assert.DoesNotContain("error: ", Output.ToString());
	}

	protected static void Boot(int scene = 0)
	{
		PlayerLoop.SceneBuilder = Scenes.Build;
		PlayerLoop.Boot(scene);
		Host.Run("wait 0.1");
	}

	/// <summary>Starts a mission scene with the truck selected, as the menu leaves it.</summary>
	protected static void Mission(int level = 1, int truck = 1)
	{
		PlayerPrefs.SetInt("Truck" + truck + "isSelected", 1);
		Boot(level);
	}

	protected static void Run(params string[] lines)
	{
		foreach (string line in lines)
			Host.Run(line);
	}

	/// <summary>Runs frames, in real time, until the condition holds or ten seconds have passed.</summary>
	protected static void Until(Func<bool> done)
	{
		for (int i = 0; i < 200 && !done(); i++)
		{
			System.Threading.Thread.Sleep(50);
			PlayerLoop.Frame(Host.FrameTime);
		}
	}

	protected static T Get<T>(string name) => PlayerLoop.Objects.Where(o => o.name == name).Select(o => o.GetComponent<T>()).First(c => c != null);
	protected static string Text(string name) => Get<Text>(name).text;
	protected int Count(string printed) => Output.ToString().Split(printed).Length - 1;
}
