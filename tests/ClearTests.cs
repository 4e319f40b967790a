using UnityEngine;
using Xunit;

public class ClearTests
{
	// A one-character level at that index: the male walks one cube east onto the goal.
	static GameManager Row(int level, float A = 0.1f, float B = 100, float C = 100, bool walk = true, params int[] saved)
	{
		Scene.Fresh(level);
		Scene.Save(saved);
		GameManager game = Scene.Level(1);
		game.A = A;
		game.B = B;
		game.C = C;
		Scene.CubeAt(0, 0);
		game.goal = Scene.CubeAt(1, 0).gameObject;
		game.goal.AddComponent<Goal>();
		Scene.Player("male 1", 0, 0);
		Scene.Run(2);
		if (walk)
			Scene.Press("right", 40);
		return game;
	}

	[Fact]
	public void ReachingTheGoalClearsSavesTheRatedStarsUnlocksTheNextAndRevealsThem()
	{
		GameManager game = Row(2, saved: 1);
		Assert.True(game.clear.activeSelf);
		Assert.False(game.fail.activeSelf);
		Assert.Equal(Scene.sound.win, Scene.sound.audio.lastOneShot);
		Assert.True(game.ResultGroup.activeSelf);
		Assert.Equal(2, game.stars);
		Assert.Equal("2", Scene.Saved("stars", 0));
		Assert.Equal("0", Scene.Saved("stars", 1));
		Assert.Equal(game.starF, game.star1.texture);
		Scene.Run(150);
		Assert.Equal(new[] { game.starT, game.starT, game.starF }, new[] { game.star1.texture, game.star2.texture, game.star3.texture });
		Assert.Equal(Scene.sound.star2, Scene.sound.audio.lastOneShot);
	}

	[Fact]
	public void ClearingTheLastDesertLevelNeverLowersItsStars()
	{
		int[] saved = new int[72];
		saved[71] = 3;
		GameManager.sery = 1;
		GameManager game = Row(73, 0.1f, 0.1f, 100, true, saved);
		Assert.True(game.ResultGroup.activeSelf);
		Assert.Equal(1, game.stars);
		Assert.Equal("3", Scene.Saved("stars", 71));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void MeetingOnOneCubeClearsATwoCharacterLevel()
	{
		Scene.Fresh(2);
		GameManager game = Scene.Level(2);
		game.A = game.B = game.C = 100;
		Scene.CubeAt(0, 0);
		Scene.CubeAt(1, 0);
		Character male = Scene.Player("male 1", 0, 0);
		Character female = Scene.Player("female 1", 1, 0);
		Scene.Run(30);
		Scene.Press("right", 5);
		Assert.True(game.meet);
		Assert.Equal(-999f, male.transform.position.x);
		Assert.Equal(-1000f, female.transform.position.x);
		Assert.Equal(-999.5f, GameObject.Find("PSHeart").transform.position.x);
		Assert.Equal(Scene.sound.kiss, Scene.sound.audio.lastOneShot);
		Assert.Equal(-999.5f, game.secondCam.transform.position.x, 1);
		Assert.Equal("3", Scene.Saved("stars", 0));
		Assert.True(male.animation.IsPlaying("Victory"));
	}

	[Fact]
	public void PauseStopsTimeAndMovesAndItsKeysResumeRestartOrLeave()
	{
		GameManager game = Row(2, walk: false);
		Scene.Press("q", 1);
		Assert.True(game.GUIGroup.activeSelf);
		float time = GameManager.currentTime;
		Scene.Press("right");
		Assert.Equal(time, GameManager.currentTime);
		Assert.Equal(0f, GameObject.Find("male 1").transform.position.x);
		Scene.Press("w", 1);
		Assert.False(game.returnPause());
		Assert.False(game.GUIGroup.activeSelf);

		Scene.Tap(game.pause);
		Assert.True(AdBannerObserver.shown);
		Cube.cubeID = 5;
		Scene.Press("r", 1);
		Assert.Equal(0, Cube.cubeID);
		Assert.Null(GameObject.Find("male 1"));
		Assert.Equal(2, Application.loadedLevel);

		Row(2, walk: false);
		Scene.Press("q", 1);
		Scene.Press("e", 1);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void ResultButtonsLoadTheNextLevelTheSelectorAfterASeriesTheSameLevelOrTheMenu()
	{
		GameManager game = Row(2);
		Scene.Tap(game.Rnext);
		Assert.Equal(3, Application.loadedLevel);
		game = Row(37);
		Scene.Tap(game.Rnext);
		Assert.Equal(1, Application.loadedLevel);
		game = Row(5);
		Scene.Tap(game.Rretry);
		Assert.Equal(5, Application.loadedLevel);
		Assert.Null(GameObject.Find("male 1"));
		game = Row(5);
		Scene.Tap(game.Rmenu);
		Assert.Equal(1, Application.loadedLevel);
	}

	static Result ResultScreen(bool failed)
	{
		Scene.Fresh(5);
		GameManager.targetFail = failed;
		Scene.Camera().menuLevel = 1;
		Result result = Scene.Obj("Result").AddComponent<Result>();
		result.star1 = Scene.Gui("star1", 0.3f, 0.6f);
		result.star2 = Scene.Gui("star2", 0.5f, 0.6f);
		result.star3 = Scene.Gui("star3", 0.7f, 0.6f);
		result.Rmenu = Scene.Gui("Rmenu", 0.3f, 0.2f);
		result.Rretry = Scene.Gui("Rretry", 0.5f, 0.2f);
		result.Rnext = Scene.Gui("Rnext", 0.7f, 0.2f);
		result.starT = new Texture("starT");
		result.starF = new Texture("starF");
		result.A = 4;
		result.B = 6;
		result.C = 8;
		GameManager.lastTime = 5;
		Scene.Run(1);
		return result;
	}

	[Fact]
	public void TheTemplateResultScreenRatesTheTimeAndItsButtonsLoadTheNextLevelTheSameLevelOrTheMenu()
	{
		Result result = ResultScreen(false);
		Assert.Equal(new[] { result.starT, result.starT, result.starF }, new[] { result.star1.texture, result.star2.texture, result.star3.texture });
		Assert.True(result.Rnext.enabled);
		Scene.Tap(result.Rnext);
		Assert.Equal(6, Application.loadedLevel);

		result = ResultScreen(true);
		Assert.False(result.Rnext.enabled);
		Scene.Tap(result.Rretry);
		Assert.Equal(5, Application.loadedLevel);
		Assert.Null(GameObject.Find("Result"));
		Assert.False(GameManager.targetFail);

		result = ResultScreen(true);
		Scene.Tap(result.Rmenu);
		Assert.Equal(1, Application.loadedLevel);
	}
}
