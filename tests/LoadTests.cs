/*
 * Checks scene loading: the main menu starts Level1, and objects marked to persist survive a load.
 */
using UnityEngine;
using Xunit;

public class LoadTests : World
{
	[Fact]
	public void MainMenuStartLoadsLevel1()
	{
		Make("Menu", Vector3.zero).AddComponent<MainMenu>();
		// Once the Level1 builder is registered, one menu frame is enough to load the level and
		// log the terrain bounds.
		Engine.scenes["Level1"] = BuildLevel;
		Engine.Frame(0.1f);
		Assert.NotNull(controller);
		Assert.Contains("DCWController Bounds = Center: (0.0, -0.5, 0.0)", Log);
		Assert.Contains("Loading complete", Log);
	}

	[Fact]
	public void DontDestroyOnLoadKeepsItsObjectAcrossALoad()
	{
		GameObject kept = Make("Kept", Vector3.zero), other = Make("Other", Vector3.zero);
		kept.AddComponent<DontDestroyOnLoad>();
		Engine.scenes["Level1"] = () => { };
		Engine.Frame(0.1f);
		// The scene is empty, so after the load only the kept object remains from the earlier
		// objects.
		Application.LoadLevelAsync("Level1");
		Assert.Contains(kept, Engine.objects);
		Assert.DoesNotContain(other, Engine.objects);
	}
}
