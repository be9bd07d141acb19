using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts as a fresh start of the game would: the engine reset, every static of the game and its
// stand-ins back to its first value, and (unless a test asks for a new player) the tutorial already done.
public abstract class GameTest
{
	protected GameTest() : this(true) {}

	protected GameTest(bool tutorialDone)
	{
		Driver.Reset();
		foreach (var assembly in new[] { typeof(Global).Assembly, typeof(Unibiller).Assembly, typeof(Scenes).Assembly })
			foreach (var type in assembly.GetTypes())
			{
				if (type.IsGenericTypeDefinition) continue;
				foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!field.IsLiteral && !field.IsInitOnly)
						field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
				if (type.TypeInitializer != null) RerunStaticConstructor(type);
			}
		if (tutorialDone) TutorialManager.SetCompleted();
	}

	protected sealed class NewPlayer : GameTest { public NewPlayer() : base(false) {} }
	sealed class Restarted : GameTest {}

	// Quits and starts the game again: the prefs go through their file, every static back to its first value.
	protected static void Restart()
	{
		string old = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS"), file = Path.GetTempFileName();
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", file);
		try
		{
			PlayerPrefs.Save();
			new Restarted();
		}
		finally
		{
			Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", old);
			File.Delete(file);
		}
		Global.Init();
	}

	// The runtime runs a static constructor once; a call from emitted code runs it again (Debug builds keep the new values).
	static void RerunStaticConstructor(Type type)
	{
		var method = new DynamicMethod("cctor", null, null, type, true);
		var il = method.GetILGenerator();
		il.Emit(OpCodes.Call, type.TypeInitializer);
		il.Emit(OpCodes.Ret);
		((Action)method.CreateDelegate(typeof(Action)))();
	}
}
