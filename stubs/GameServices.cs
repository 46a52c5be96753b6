// Stand-in for the mobile plugin's game services (UM_GameServiceManager) and Game Center
// (GameCenterManager, GK_*, IOSNativePopUpManager): signs in the account that the host names,
// keeps the best score of each board and each achievement's progress, and writes what it shows.
using System;
using System.Collections.Generic;
using SA.Common.Models;
using SA.Common.Pattern;
using UnityEngine;

public enum UM_ConnectionState { DISCONNECTED, CONNECTED }

public enum GK_TimeSpan { ALL_TIME }

public enum GK_CollectionType { GLOBAL }

public class UM_Player
{
	public string Name;
	public Texture2D SmallPhoto;

	/// <summary>The account's photo: a blank placeholder texture.</summary>
	public void LoadSmallPhoto() => SmallPhoto = new Texture2D(64, 64, TextureFormat.RGB24, false);
}

public class GK_Player
{
	public string Id, Alias;
}

public class GK_Score
{
	public long LongScore;
	public int Rank;
}

public class GK_Leaderboard
{
	internal GK_Score playerScore;
	public GK_Score GetCurrentPlayerScore(GK_TimeSpan timeSpan, GK_CollectionType collection) => playerScore;
}

public class GK_LeaderboardResult : Result
{
	public GK_LeaderboardResult(GK_Leaderboard leaderboard) : base(true) { Leaderboard = leaderboard; }
	public GK_Leaderboard Leaderboard { get; }
}

public class UM_GameServiceManager : Singleton<UM_GameServiceManager>
{
	/// <summary>The account that signs in; the host names it.</summary>
	public static string AccountName = "Player";
	public static event Action OnPlayerConnected, OnPlayerDisconnected;
	public UM_ConnectionState ConnectionSate { get; private set; } = UM_ConnectionState.DISCONNECTED;
	public UM_Player Player { get; private set; }
	readonly Dictionary<string, long> best = new Dictionary<string, long>();
	readonly Dictionary<string, float> steps = new Dictionary<string, float>();
	readonly HashSet<string> unlocked = new HashSet<string>();

	public void Connect()
	{
		ConnectionSate = UM_ConnectionState.CONNECTED;
		Player = new UM_Player { Name = AccountName };
		GameCenterManager.Player = new GK_Player { Id = "G:" + AccountName, Alias = AccountName };
		Console.WriteLine("Game services: signed in as " + AccountName);
		OnPlayerConnected?.Invoke();
		GameCenterManager.OnAuthFinished?.Invoke(new Result(true));
	}

	/// <summary>The player signs out.</summary>
	public void Disconnect()
	{
		ConnectionSate = UM_ConnectionState.DISCONNECTED;
		OnPlayerDisconnected?.Invoke();
	}

	public void SubmitScore(string leaderboardId, long score)
	{
		best[leaderboardId] = Math.Max(score, best.GetValueOrDefault(leaderboardId));
		// This stub always reports rank 1 and only this player's best score; a real leaderboard
		// ranks the player among others.
		var board = new GK_Leaderboard { playerScore = new GK_Score { LongScore = best[leaderboardId], Rank = 1 } };
		GameCenterManager.OnScoreSubmitted?.Invoke(new GK_LeaderboardResult(board));
	}

	public void ShowLeaderBoardUI(string leaderboardId) => Console.WriteLine($"Leaderboard {leaderboardId}: 1. {Player.Name} {best.GetValueOrDefault(leaderboardId)}");

	public void UnlockAchievement(string id) => unlocked.Add(id);

	public void IncrementAchievement(string id, float value) => steps[id] = steps.GetValueOrDefault(id) + value;

	public void ResetAchievements()
	{
		steps.Clear();
		unlocked.Clear();
		Console.WriteLine("Achievements reset");
	}

	public void ShowAchievementsUI()
	{
		Console.WriteLine("Achievements:" + (steps.Count + unlocked.Count == 0 ? " none" : ""));
		foreach (var id in unlocked) Console.WriteLine($"  {id}: unlocked");
		foreach (var s in steps) Console.WriteLine($"  {s.Key}: {s.Value} steps");
	}
}

public static class GameCenterManager
{
	public static Action<Result> OnAuthFinished;
	public static Action<GK_LeaderboardResult> OnScoreSubmitted;
	public static GK_Player Player;

	public static void LoadLeaderboardInfo(string leaderboardId) => Console.WriteLine("Game Center leaderboard " + leaderboardId);
}

public static class IOSNativePopUpManager
{
	/// <summary>
	/// This writes the message to the console; the real popup manager opens a native dialog.
	/// </summary>
	public static void showMessage(string title, string message) => Console.WriteLine($"[popup] {title}: {message.Replace("\n", " | ")}");
}
