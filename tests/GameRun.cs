// Starts the game as the host does (its scene list, the stand-in's frame loop), each run with its own PlayerPrefs file.
using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameRun : IDisposable
{
	public readonly string PrefsFile = Path.GetTempFileName();
	readonly StringWriter output = new StringWriter();

	public GameRun()
	{
		File.Delete(PrefsFile);
	}

	// A new start of the program: the game's statics as at launch, the engine emptied, PlayerPrefs read anew.
	public GameRun Start(string scene = GlobalSettings.SCENE_MENU_A, bool lite = false)
	{
		EngineHost.Reset();
		// A static constructor runs once a process, so the fields are cleared and it is called again as a method.
		foreach (Type type in typeof(GlobalSettings).Assembly.GetTypes()) {
			if (type.IsGenericTypeDefinition)
				continue;
			foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral && !f.IsInitOnly)
					f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			if (type.TypeInitializer != null) {
				DynamicMethod init = new DynamicMethod("init", null, Type.EmptyTypes, type.Module, true);
				ILGenerator il = init.GetILGenerator();
				il.Emit(OpCodes.Call, type.TypeInitializer);
				il.Emit(OpCodes.Ret);
				init.Invoke(null, null);
			}
		}
		EngineHost.Out = output;
		EngineHost.PrefsFile = PrefsFile;
		GlobalSettings.liteMode = lite;
		Program.Start(scene);
		return this;
	}

	// Runs host commands (one a line, as typed into the host) and returns what they printed.
	public string Do(params string[] commands)
	{
		output.GetStringBuilder().Clear();
		foreach (string c in commands)
			Program.Run(c.Split(' ', StringSplitOptions.RemoveEmptyEntries));
		return output.ToString();
	}

	public void Dispose()
	{
		EngineHost.Shutdown();
		File.Delete(PrefsFile);
	}
}
