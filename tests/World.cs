using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty world on an 800x480 screen, with the log captured.
/// </summary>
public abstract class World : IDisposable
{
	readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected World()
	{
		Engine.Reset();
		Screen.width = 800;
		Screen.height = 480;
		Console.SetOut(log);
	}

	public void Dispose() => Console.SetOut(console);

	protected string Log => log.ToString();

	protected static GameObject Make(string name, Vector3 position, string tag = "Untagged")
	{
		GameObject made = new GameObject();
		made.name = name;
		made.tag = tag;
		made.transform.position = position;
		return made;
	}
}
