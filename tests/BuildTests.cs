/*
 * Drives the Build level. Each test starts the level, feeds drags or frames through Host and
 * EngineHost, then checks three things: the build-step data found in the scene, the sound lines
 * the engine logs, and the coin balance. Steps and PartOf look their objects up again on every
 * call, so they reflect the scene after the last frame that ran.
 */
using UnityEngine;
using Xunit;

public class BuildTests : GameTest
{
	static BuildStepData[] Steps { get { return Find<StructureData>().Steps; } }

	/// <summary>
	/// Reads the part a button holds from its private "structurePartController" field, looked up by
	/// that exact name.
	/// </summary>
	static object PartOf(string button) { return SceneBuilder.Get(Host.Find(button).GetComponent<UIStructurePartController>(), "structurePartController"); }

	[Fact]
	public void DraggingEachPartOntoItsGhostBuildsTheStepsAndTheBuildPaysOutAndEnds()
	{
		Start("Build", 3);

		Host.Drag("PartButton#1", "Floor", 0.5f);
		Host.Drag("PartButton#2", "WallLeft", 0.5f);
		Host.Drag("PartButton#3", "WallRight", 0.5f);
		Assert.True(Steps[0].IsDone);
		// The check uses == rather than Assert.Null, so an entry that is a destroyed Unity object
		// still counts as null.
		Assert.All(Steps[0].Parts, ghost => Assert.True(ghost == null));
		Assert.Equal(3, Played(SoundEffectID.BuildAssemble));
		Run(3);
		Assert.True(Coins >= 6);
		Assert.Equal(2, Played(SoundEffectID.BuildRotate));

		Host.Drag("PartButton#4", "Roof", 0.5f);
		Host.Drag("PartButton#5", "Chimney", 0.5f);
		Assert.True(Steps[1].IsDone);
		int beforePayout = Coins;
		Run(6);

		Assert.Equal(2, Played(SoundEffectID.Yay));
		Assert.True(BuildSceneController.Instance.IsDone);
		// This is a lower bound, so other coins paid during the six seconds do not fail the test;
		// the gain required is 2 × 5 = 10.
		Assert.True(Coins >= beforePayout + 2 * 5);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ADropAwayFromEverySpotSendsTheButtonBackAndAssemblesNothing()
	{
		Start("Build", 3);

		Host.Drag("PartButton#1", "HandStart", 0.5f);

		Assert.Equal(1, Played(SoundEffectID.BuildDragWrong));
		Assert.Equal(0, Played(SoundEffectID.BuildAssemble));
		Assert.DoesNotContain(Steps[0].AssemblyParts, p => p.IsAssembled);
		Assert.False(Host.Find("PartButton#1").GetComponent<UIStructurePartController>().IsPressed);
	}

	[Fact]
	public void APartDroppedOnTheSpotOfASimilarPartTakesItAndTheButtonsSwapParts()
	{
		Start("Build", 3);
		BuildStepData step = Steps[0];

		// Button 3 dropped on WallLeft fills spot 1. Button 2 is then expected to hold the part
		// for spot 2, which its drop on WallRight below completes.
		Host.Drag("PartButton#3", "WallLeft", 0.5f);

		Assert.True(step.AssemblyParts[1].IsAssembled);
		Assert.False(step.AssemblyParts[2].IsAssembled);
		Assert.True(step.Parts[1] == null);
		Assert.NotNull(step.Parts[2]);
		Assert.Same(step.AssemblyParts[2], PartOf("PartButton#2"));

		Host.Drag("PartButton#2", "WallRight", 0.5f);
		Assert.True(step.AssemblyParts[2].IsAssembled);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void TheTutorialHandShowsOnlyWhenShowTutorialIsSet(bool showTutorial)
	{
		EngineHost.StartLevel("Build");
		// The flag is set after the level starts but before any frame runs, so it is already in
		// place when the scene's startup code runs in those frames.
		BuildSceneController.Instance.showTutorial = showTutorial;
		Run(7);

		Assert.Equal(showTutorial, GameObject.Find("TutorialHand") != null);
	}

	[Fact]
	public void ABuildLoadedWithoutTheDataSceneLoadsItOnce()
	{
		Application.LoadLevel("Build");
		Run(1);

		// The level is loaded directly rather than through StartLevel. The engine logs each
		// additive load as one line, so a single matching line means exactly one load.
		Assert.Single(EngineHost.Lines.FindAll(l => l == "level Data (additive)"));
	}

	[Fact]
	public void CleaningUpThePartButtonsWhileTheyAreStillAppearingRemovesThemAll()
	{
		EngineHost.StartLevel("Build");
		// Frames are stepped until the first part button exists, up to 600 frames, so CleanUp runs
		// while the rest may still be appearing.
		for (int i = 0; i < 600 && Host.Find("PartButton") == null; i++) EngineHost.Frame();

		UIStructurePartsPanelController.Instance.CleanUp();
		Run(1);

		Assert.Null(Host.Find("PartButton"));
		Assert.Empty(EngineHost.Errors);
	}
}
