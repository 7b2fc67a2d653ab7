// Stand-in for the Unity engine's UI and audio components: plain values, nothing is drawn or heard.
namespace UnityEngine
{
	/// <summary>A blank placeholder for the game's art.</summary>
	public class Sprite : Object { }

	public class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1;
	}

	public class AudioSource : Behaviour
	{
		public float volume { get; set; } = 1;
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
	}

	public class Image : Behaviour
	{
		public Color color { get; set; } = Color.white;
		public Sprite sprite { get; set; }
	}
}
