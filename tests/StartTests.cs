/*
 * Follows the game's opening: the StartScene's load panel, start screen and skip button, then the
 * map panel and its button in Main. Unlocks are checked through UIMapPanelController and the
 * "scene_unlock_" keys in PlayerPrefs, and pausing through Time.timeScale.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void TheLoadScreenGivesWayAndTheMapUnlocksItsFirstDestinationAfterTheStartScreen()
	{
		Start("StartScene", 4);
		Assert.Null(GameObject.Find("LoadPanel"));
		Assert.NotNull(DataManager.Instance);
		Assert.NotNull(UIManager.Instance);
		Assert.True(StartSceneController.Instance.IsOpen());

		Host.Tap("StartScreen");
		Run(4);

		Assert.True(StartSceneController.Instance.IsDone);
		Assert.True(UIMapPanelController.Instance.IsMapActive);
		Assert.True(UIMapPanelController.Instance.Get("StartScene").IsUnlocked);
		// Ending the start screen is expected to store 1 under the VehicleSelector unlock key.
		Assert.Equal(1, PlayerPrefs.GetInt("scene_unlock_VehicleSelector", 0));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TheSkipButtonEndsTheSceneAndShowsTheMap()
	{
		Start("StartScene", 4);

		Host.Tap("SkipButton");
		Run(3);

		// The map unlocks its destination, then gives way to the start screen, which is still open.
		Assert.False(StartSceneController.Instance.IsDone);
		Assert.True(UIMapPanelController.Instance.Get("StartScene").IsUnlocked);
		Assert.Equal(1, Played(SoundEffectID.Yay));
	}

	[Fact]
	public void TheMapButtonPausesTheGameAndClosingTheMapUnpausesIt()
	{
		// The VehicleSelector unlock is stored before the level starts. The last test starts
		// without it and expects no map button.
		PlayerPrefs.SetInt("scene_unlock_VehicleSelector", 1);
		Start("Main", 3);

		Host.Tap("MapButton");
		Run(2);
		// Opening the map pauses the game at a time scale of 0; closing it restores 1.
		Assert.Equal(0, Time.timeScale);
		Assert.True(UIMapPanelController.Instance.IsMapActive);

		Host.Tap("MapButton");
		Run(2);
		Assert.Equal(1, Time.timeScale);
		Assert.False(UIMapPanelController.Instance.IsMapActive);
	}

	[Fact]
	public void WithoutTheMapButtonUnlockedTheMapButtonStaysHidden()
	{
		Start("Main", 3);

		Assert.Null(Host.Find("MapButton"));
	}
}
