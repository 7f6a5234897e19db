using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays a scene of the example's as a user would: presses, touches and frames.
/// </summary>
public class JobTests {

	public JobTests () {
		SecuredPlayerPrefs.DeleteAll();
		Time.timeScale = 1;
	}

	static void Start (string scene) {
		Scenes.Load(scene);
		Scenes.Step();
	}

	[Theory]
	[InlineData("Loading3", "Track3Scene")]
	[InlineData("LoadingMain", "Main")]
	public void ContinueLoadsTheLevelOrMain (string scene, string loaded) {
		Start(scene);
		Scenes.Step("Continue");
		Assert.Equal(loaded, Scenes.current);
	}
}
