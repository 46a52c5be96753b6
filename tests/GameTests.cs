using System;
using System.Linq;
using SA.Common.Pattern;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
	/// <summary>
	/// xUnit builds a new instance for every test, so each test begins from Play.Fresh().
	/// </summary>
	public GameTests() => Play.Fresh();

	static GameManager Game() => GameManager.Instance;

	static UIController UI() => UIController.Instance;

	static UM_GameServiceManager Services() => Singleton<UM_GameServiceManager>.Instance;

	[Fact]
	public void SignInShowsThePlayerTheAvatarAndTheStatus()
	{
		var board = Play.Find<LeaderBoardManager>();
		// The name and avatar are in place two frames after the scene starts.
		Play.Frames(2);
		Assert.Equal("Connected", board.PlayerName.text);
		Assert.Equal(64, board.PlayerIcon.overrideSprite.texture.width);
		var sprite = board.PlayerIcon.overrideSprite;
		// The avatar is set once, so later frames must keep the same sprite object.
		Play.Frames(1);
		Assert.Same(sprite, board.PlayerIcon.overrideSprite);
		Services().Disconnect();
		// Disconnect clears the name at once, and the "Disconnected" status follows a frame later.
		Assert.Equal("", board.PlayerName.text);
		Play.Frames(1);
		Assert.Equal("Disconnected", board.PlayerName.text);
		// Only this scene's manager answers: the ones of earlier scenes let go of the events.
		Assert.Single(Play.Log(Services().Connect).Split('\n'), l => l == "[popup] Player Authed : ID: G:Sniper42 | Alias: Sniper42");
		Assert.Equal("Sniper42", board.PlayerName.text);
	}

	[Fact]
	public void LeaderboardSubmitsTheScoreOpensTheBoardAndKeepsAchievements()
	{
		var board = Play.Find<LeaderBoardManager>();
		var log = Play.Log(board.ProfileAction);
		Assert.Contains("[popup] Leaderboard 100: Score: 100 | Rank:1", log);
		Assert.Contains("Leaderboard leaderboard_high_score: 1. Sniper42 100", log);
		board.SubmitAchievement("first_kill", false, 0f);
		board.SubmitAchievement("sharpshooter", true, 2.5f);
		log = Play.Log(board.ShowAchievementUI);
		Assert.Contains("first_kill: unlocked", log);
		Assert.Contains("sharpshooter: 2.5 steps", log);
		Assert.Contains("Achievements: none", Play.Log(() => { board.ResetAchievements(); board.ShowAchievementUI(); }));
		IntegrationManager.Instance.ShareType = IntegrationManager.typeOfSharing.Twitter_text;
		Assert.Contains("Share on Twitter", Play.Log(board.Share));
	}

	[Fact]
	public void LeaderboardWhileSignedOutOnlyConnects()
	{
		Services().Disconnect();
		// While signed out, opening the board only starts a sign-in and never shows the board.
		var log = Play.Log(Play.Find<LeaderBoardManager>().ShowLeaderBoardUI);
		Assert.Contains("signed in as", log);
		Assert.DoesNotContain("Leaderboard leaderboard_high_score", log);
	}

	[Fact]
	public void BriefingPlacesTheCameraTypesTheTextsAndExitStartsTheLevel()
	{
		var briefing = Play.Find<Message_Popup>();
		Play.Frames(4);
		// The arguments are swapped on purpose, so the partly typed text must be a prefix of the
		// full message.
		Assert.StartsWith(briefing.Message1.text, "\"Rescue the hostages\"");
		// Four frames in, the typewriter has shown only one or two characters.
		Assert.InRange(briefing.Message1.text.Length, 1, 2);
		Play.Frames(120);
		Assert.Equal("Level 1", briefing.Title.text);
		Assert.Equal("\"Rescue the hostages\"", briefing.Message1.text);
		Assert.Equal("\"Aim for the head\"", briefing.Message2.text);
		Assert.Equal(new Vector3(5f, 3f, 22f), briefing.CameratobeOFF.transform.position);
		Assert.InRange(briefing.POPUP.GetComponent<Image>().color.a, 0.9f, 1f);
		Assert.False(briefing.GameplayUI.activeSelf);
		briefing.Exit();
		// Exit turns the first start manager's enemy to attacking.
		Assert.Equal(AIController.EnemyType.Attacking, Game().startmanager[0].ObjectToEnable.GetComponent<AIController>().enemytype);
		Assert.True(Game().StartHostageTime && Game().isStartRunning && briefing.GameplayUI.activeSelf && !briefing.StartCameraUI.activeSelf);
		Assert.False(briefing.CameratobeOFF.GetComponent<Camera>().enabled);
		// At 60 frames a second, 61 frames is just over one second of play.
		Play.Frames(61);
		Assert.Equal("1:60", UI().Timer.text);
	}

	[Fact]
	public void HudShowsKillsLevelXpBulletsAndHealth()
	{
		Game().CurrentKillCount = 1;
		Game().BulletLeft = 12;
		Game().PlayerHealth = 50f;
		Play.Frames(1);
		// The expected texts follow the order kills, level, XP, bullets, timer.
		Assert.Equal(new[] { "1/3", "1", PlayerPrefs.GetInt("curr_xp") + "/0", "12/30", "0:60" }, new[] { UI().KillCount, UI().LevelNum, UI().XP, UI().BulletCount, UI().Timer }.Select(t => t.text));
		Assert.Equal(0.5f, UI().HealthBar.fillAmount);
	}

	[Fact]
	public void GameOverSwitchesToTheGameOverCamera()
	{
		var camera = UI().GameOverCamera.transform;
		var start = camera.position;
		Play.Frames(1);
		// Before game over the camera moves 0.25 units a frame, checked to three decimals.
		Assert.Equal(0.25f, (float)Math.Sqrt(Math.Pow(camera.position.x - start.x, 2) + Math.Pow(camera.position.y - start.y, 2) + Math.Pow(camera.position.z - start.z, 2)), 3);
		Assert.False(UI().GameOverCamera.enabled);
		Game().isGameOver = true;
		Play.Frames(1);
		Assert.True(UI().GameOverCamera.enabled && !UI().MainCamera.enabled);
		// Game over snaps the camera back to CamStartPoint.
		Assert.Equal(UI().CamStartPoint.transform.position, camera.position);
	}

	[Fact]
	public void WinningShowsTheResultsAndCreditsTheRewards()
	{
		int cash = PlayerPrefs.GetInt("total_cash"), xp = PlayerPrefs.GetInt("curr_xp");
		Game().CurrentKillCount = 3;
		Assert.Contains("AudioSource plays win", Play.Log(() => Play.Frames(2)));
		Assert.True(UI().GameComplete.activeSelf && !UI().Gameplay.activeSelf);
		// Score 500 goes to total_cash and Rewards 150 goes to curr_xp, as the next two asserts
		// check.
		Assert.Equal(new[] { "3", "3", "150", "500" }, new[] { UI().Target, UI().Headshot, UI().Rewards, UI().Score }.Select(t => t.text));
		Assert.Equal(cash + 500, PlayerPrefs.GetInt("total_cash"));
		Assert.Equal(xp + 150, PlayerPrefs.GetInt("curr_xp"));
	}

	[Fact]
	public void EverySecondWinPlaysAnAd()
	{
		// AdCounter is seeded a second after the level starts.
		Play.Frames(70);
		int ads = 0;
		for (int win = 0; win < 2; win++)
		{
			// The second win runs in a freshly loaded scene, and exactly one of the two wins plays
			// an ad.
			if (win > 0) Play.Fresh();
			Game().CurrentKillCount = 3;
			ads += Play.Log(() => Play.Frames(1)).Split("plays the default video").Length - 1;
		}
		Assert.Equal(1, ads);
	}

	[Fact]
	public void RunningOutOfTimeFillsTheFailPanel()
	{
		// A two-second timer runs out within 130 frames, which is just over two seconds at 60
		// frames a second.
		Game().levelManager[0].TimerCount = 2;
		Play.Find<Message_Popup>().Exit();
		var log = Play.Log(() => Play.Frames(130));
		Assert.Contains("AudioSource plays game_over", log);
		Assert.Contains("plays the default video", log);
		Assert.True(UI().GameFail.activeSelf && Game().isGameOver);
		Assert.Equal(new[] { "3", "0", PlayerPrefs.GetInt("PlayerGameScore").ToString(), "You need to kill all enemies Quickly." }, new[] { UI().FailTarget, UI().FailHeadshot, UI().FailRewards, UI().FailTip }.Select(t => t.text));
		// Failing leaves the win panel's Target text empty.
		Assert.Equal("", UI().Target.text);
	}

	[Fact]
	public void PauseStopsGameTimeAndResumeRestartsIt()
	{
		Play.Find<Message_Popup>().Exit();
		UI().GamePauseUI();
		Assert.Equal(new[] { "Rescue the hostages", "Aim for the head" }, new[] { UI().PauseObjective.text, UI().PauseHint.text });
		// While paused, 70 frames add nothing to StartTime, and after Resume the same wait adds
		// one.
		Play.Frames(70);
		Assert.Equal(0, Game().StartTime);
		Assert.Contains("AudioSource plays click", Play.Log(UI().Resume));
		Assert.True(UI().Gameplay.activeSelf && !UI().GamePause.activeSelf);
		Play.Frames(70);
		Assert.Equal(1, Game().StartTime);
	}

	[Fact]
	public void RestartReplayAndMainMenuLoadTheirScenes()
	{
		// RePlay reloads the current scene, while Restart and MainMenu both go to MainMenuNight.
		foreach (var (click, scene) in new (Action<UIController>, string)[] { (ui => ui.RePlay(), Application.loadedLevelName), (ui => ui.Restart(), "MainMenuNight"), (ui => ui.MainMenu(), "MainMenuNight") })
		{
			// The controller is fetched on each pass because every load replaces it, as the
			// NotSame check shows.
			var ui = UI();
			Assert.Contains("Admob shows interstitial", Play.Log(() => click(ui)));
			Assert.True(ui.LoadingScreen.activeSelf);
			Play.Frames(2);
			// The bar reads a quarter two frames after the click, and the scene loads two frames
			// later.
			Assert.Equal(0.25f, ui.LoadingBar.fillAmount);
			Play.Frames(2);
			Assert.Equal(scene, Application.loadedLevelName);
			Assert.NotSame(ui, UI());
		}
	}

	[Fact]
	public void SplashOnlyForParticlesOverMaxEnergyAndGoneAfterHalfASecond()
	{
		// Only the two particles above max energy spawn a splash, at x 1 and x 2.
		Assert.Equal(new[] { 1f, 2f }, EngineHost.Scene.Where(g => g.name == "SplashDrop(Clone)").Select(g => g.transform.position.x));
		// At 60 frames a second, 31 frames is just past half a second.
		Play.Frames(31);
		Assert.DoesNotContain(EngineHost.Scene, g => g.name == "SplashDrop(Clone)");
	}

	[Fact]
	public void HoveringLabelFollowsItsTargetClampedToTheScreen()
	{
		var label = Play.Find<hovering_text>();
		Assert.Equal(0.597f, label.transform.position.x, 3);
		Assert.Equal(0.673f, label.transform.position.y, 3);
		Assert.Equal(392.5f, label.GetComponent<GUITexture>().pixelInset.y, 3);
		Assert.Equal(356.5f, label.Child.GetComponent<GUITexture>().pixelInset.y, 3);
		label.target.position = new Vector3(100f, -100f, 10f);
		Play.Frames(1);
		// A far-off target is clamped to a 0.05 margin from each screen edge, and z is kept.
		Assert.Equal(new Vector3(0.95f, 0.05f, 10f), label.transform.position);
		label.clampToScreen = false;
		Play.Frames(1);
		Assert.True(label.transform.position.x > 1f);
	}
}
