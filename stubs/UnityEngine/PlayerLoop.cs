// Stand-in for the Unity engine's player loop: scene loading through one registered scene
// builder, the message order (Awake, OnEnable, Start, Update, OnDisable, OnDrawGizmos),
// coroutines and trigger events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		/// <summary>Builds scene N as Unity would load it from its scene file.</summary>
		public static Action<int> SceneBuilder;

		private static readonly List<GameObject> objects = new List<GameObject>();
		private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		private static readonly List<Coroutine> routines = new List<Coroutine>();
		private static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
		private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		private static bool building;
		private static int pendingLevel = -1;
		private static long frame;

		public static IReadOnlyList<GameObject> Objects => objects;

		/// <summary>Starts the game afresh on scene N, as launching the app does.</summary>
		public static void Boot(int scene)
		{
			Time.timeScale = 1;
			Time.time = 0;
			Time.deltaTime = 0;
			Load(scene);
		}

		internal static void RequestLoad(int level) => pendingLevel = level;

		/// <summary>
		/// Unloading sends OnDisable to the old scene's behaviours but never OnDestroy, unlike
		/// Unity, which also sends OnDestroy to each behaviour of the scene it unloads.
		/// </summary>
		private static void Load(int level)
		{
			pendingLevel = -1;
			foreach (var b in behaviours.ToList())
				if (b.awoken && b.isActiveAndEnabled)
					Send(b, "OnDisable");
			objects.Clear();
			behaviours.Clear();
			routines.Clear();
			contacts.Clear();
			Application.loadedLevel = level;
			building = true;
			try
			{
				SceneBuilder(level);
			}
			finally
			{
				building = false;
			}
			var fresh = behaviours.Where(b => b.gameObject.activeInHierarchy).ToList();
			foreach (var b in fresh)
			{
				b.awoken = true;
				Send(b, "Awake");
			}
			foreach (var b in fresh)
				if (b.enabled)
					Send(b, "OnEnable");
		}

		/// <summary>Runs one frame of the given length in seconds.</summary>
		public static void Frame(float seconds)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (var b in behaviours.ToList())
			{
				if (b.awoken && !b.started && b.isActiveAndEnabled)
				{
					b.started = true;
					Send(b, "Start");
				}
			}
			Triggers();
			foreach (var b in behaviours.ToList())
				if (b.started && b.isActiveAndEnabled)
					Send(b, "Update");
			foreach (var r in routines.ToList())
			{
				bool ready = r.www != null ? r.www.isDone : Time.time >= r.until;
				if (r.frame < frame && ready && routines.Contains(r))
					Step(r);
			}
			// OnDrawGizmos is sent every frame here to behaviours on active objects, unlike Unity,
			// which calls it only while drawing the editor's Scene view and never in a built
			// player.
			foreach (var b in behaviours.ToList())
				if (b.gameObject.activeInHierarchy)
					Send(b, "OnDrawGizmos");
			if (pendingLevel >= 0)
				Load(pendingLevel);
		}

		internal static void Register(GameObject go) => objects.Add(go);

		internal static void Added(Component component)
		{
			if (!(component is MonoBehaviour b))
				return;
			behaviours.Add(b);
			if (!building && b.gameObject.activeInHierarchy)
			{
				b.awoken = true;
				Send(b, "Awake");
				Send(b, "OnEnable");
			}
		}

		internal static void ActivationChanged(GameObject go, bool wasActive)
		{
			if (building || wasActive == go.activeInHierarchy)
				return;
			var affected = behaviours.Where(b => IsWithin(b.transform, go.transform)).ToList();
			if (wasActive)
			{
				routines.RemoveAll(r => affected.Contains(r.owner));
				foreach (var b in affected)
					if (b.awoken && b.enabled)
						Send(b, "OnDisable");
				return;
			}
			foreach (var b in affected.Where(b => !b.awoken))
			{
				b.awoken = true;
				Send(b, "Awake");
			}
			foreach (var b in affected)
				if (b.enabled)
					Send(b, "OnEnable");
		}

		private static bool IsWithin(Transform t, Transform root)
		{
			for (; t != null; t = t.parent)
				if (t == root)
					return true;
			return false;
		}

		internal static MethodInfo Find(Type type, string name, int parameters)
		{
			if (methods.TryGetValue((type, name, parameters), out var found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
			return methods[(type, name, parameters)] = found;
		}

		/// <summary>Calls a message method on a behaviour, logging what it throws as Unity does.</summary>
		internal static void Send(Behaviour b, string message, params object[] args)
		{
			if (!(b is MonoBehaviour))
				return;
			var method = Find(b.GetType(), message, args.Length);
			if (method == null)
				return;
			try
			{
				method.Invoke(b, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var r = new Coroutine { owner = owner, routine = routine };
			Step(r);
			return r;
		}

		private static void Step(Coroutine r)
		{
			routines.Remove(r);
			bool more;
			try
			{
				more = r.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				return;
			}
			if (!more)
				return;
			r.frame = frame;
			r.www = r.routine.Current as WWW;
			r.until = Time.time + (r.routine.Current is WaitForSeconds w ? w.seconds : 0);
			routines.Add(r);
		}

		/// <summary>Sends OnTriggerEnter and OnTriggerExit to both objects when two boxes begin or stop overlapping.</summary>
		private static void Triggers()
		{
			// Any two overlapping boxes of active objects count here, whatever their layers,
			// trigger flags or Rigidbodies, and OnTriggerStay is never sent; Unity sends trigger
			// messages only when one of the pair is a trigger and one has a Rigidbody, and sends
			// OnTriggerStay each physics step while they stay overlapped.
			var boxes = Boxes.ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
					if (boxes[i].Overlaps(boxes[j]))
						now.Add((boxes[i], boxes[j]));
			foreach (var pair in now.Where(p => !contacts.Contains(p)).ToList())
				Contact(pair, "OnTriggerEnter");
			foreach (var pair in contacts.Where(p => !now.Contains(p)).ToList())
				if (pair.Item1.gameObject.activeInHierarchy && pair.Item2.gameObject.activeInHierarchy)
					Contact(pair, "OnTriggerExit");
			contacts.Clear();
			contacts.UnionWith(now);
		}

		private static void Contact((Collider, Collider) pair, string message)
		{
			foreach (var b in pair.Item1.gameObject.components.OfType<MonoBehaviour>().ToList())
				Send(b, message, pair.Item2);
			foreach (var b in pair.Item2.gameObject.components.OfType<MonoBehaviour>().ToList())
				Send(b, message, pair.Item1);
		}

		/// <summary>The colliders of active objects that act as boxes: all but WheelColliders.</summary>
		internal static IEnumerable<Collider> Boxes =>
			objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).Where(c => !(c is WheelCollider));
	}
}
