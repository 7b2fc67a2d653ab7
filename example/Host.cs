// The start: does the host's (Unity's) part. It registers the scene builder, loads scene 0, runs
// frames of 0.02 s and turns each typed line into a click, press or edit, then runs one frame.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Host.RealTime = true;
		Host.Start();
		string line;
		while ((line = Console.ReadLine()) != null)
			Host.Run(line);
	}
}

public static class Host
{
	public const float FrameTime = 0.02f;
	private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

	/// <summary>Paces the frames in real time, so that the game's web requests complete as they would on a device.</summary>
	public static bool RealTime;

	private static void Frame()
	{
		if (RealTime)
			System.Threading.Thread.Sleep(TimeSpan.FromSeconds(FrameTime));
		PlayerLoop.Frame(FrameTime);
	}

	public static void Start()
	{
		PlayerLoop.SceneBuilder = Scenes.Build;
		PlayerLoop.Boot(0);
		Frame();
	}

	/// <summary>Carries out one line: "OBJECT MEMBER [VALUE]", "wait SECONDS" or "print OBJECT MEMBER".</summary>
	public static void Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			if (words.Length == 2 && words[0] == "wait")
			{
				for (int i = (int)Math.Round(float.Parse(words[1], Invariant) / FrameTime); i > 1; i--)
					Frame();
			}
			else if (words.Length == 3 && words[0] == "print")
			{
				var (target, member) = Resolve(words[1], words[2], true);
				Console.WriteLine(Convert.ToString(Value(member, target), Invariant) ?? "null");
			}
			else if (words.Length >= 2)
			{
				var (target, member) = Resolve(words[0], words[1], false);
				string[] value = words.Skip(2).ToArray();
				if (member is MethodInfo m)
					m.Invoke(target, m.GetParameters().Select(p => Parse(value, p.ParameterType)).ToArray());
				else if (member is FieldInfo f)
					f.SetValue(target, Parse(value, f.FieldType));
				else if (member is PropertyInfo p)
					p.SetValue(target, Parse(value, p.PropertyType));
			}
		}
		catch (Exception e)
		{
			Console.WriteLine("error: " + (e.InnerException ?? e).Message);
		}
		Frame();
	}

	/// <summary>
	/// The first active object of that name with a component holding the member; a dotted path
	/// reaches nested fields, and may start with a component's type name. Printing falls back on
	/// inactive objects.
	/// </summary>
	private static (object, MemberInfo) Resolve(string objectName, string path, bool anyState)
	{
		string[] parts = path.Split('.');
		foreach (var go in PlayerLoop.Objects.Where(o => o.name == objectName && (anyState || o.activeInHierarchy)).OrderBy(o => !o.activeInHierarchy))
		{
			foreach (var component in go.GetComponents<Component>())
			{
				object target = component;
				int first = parts.Length > 1 && parts[0] == component.GetType().Name ? 1 : 0;
				for (int i = first; i < parts.Length - 1 && target != null; i++)
					target = Value(Member(target.GetType(), parts[i]), target);
				MemberInfo member = target == null ? null : Member(target.GetType(), parts[parts.Length - 1]);
				if (member != null)
					return (target, member);
			}
		}
		throw new ArgumentException("no active " + objectName + " with " + path);
	}

	private static MemberInfo Member(Type type, string name) =>
		type.GetMember(name, BindingFlags.Public | BindingFlags.Instance)
			.FirstOrDefault(m => m is FieldInfo || m is PropertyInfo || (m is MethodInfo mi && mi.GetParameters().Length <= 1));

	private static object Value(MemberInfo member, object target) => member switch
	{
		FieldInfo f => f.GetValue(target),
		PropertyInfo p => p.GetValue(target),
		_ => null
	};

	private static object Parse(string[] value, Type type)
	{
		if (type == typeof(Vector3))
			return new Vector3(float.Parse(value[0], Invariant), float.Parse(value[1], Invariant), float.Parse(value[2], Invariant));
		if (type.IsEnum)
			return Enum.Parse(type, value[0]);
		return Convert.ChangeType(string.Join(" ", value), type, Invariant);
	}
}
