using System;
using UnityEngine;

/// <summary>
/// Holds the levels, the kill count and the hostage timer. The player and weapon code writes
/// PlayerHealth, BulletLeft and BulletPerClip; the scene sets CurrentLevel.
/// </summary>
public class GameManager : MonoBehaviour {
	#region Singleton

	protected static GameManager _instance = null;

	public static GameManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(GameManager)) as GameManager;
			}
			return _instance;
		}
	}
	#endregion

	/// <summary>
	/// One entry per level: what the intro camera follows, the enemy that starts attacking, and
	/// the briefing.
	/// </summary>
	[Serializable]
	public class StartManager
	{
		public GameObject FollowObject;
		public GameObject ObjectToEnable;
		public Vector3 Offset;
		public string Title;
		public string Message;
		public string Hint;
	}

	/// <summary>
	/// One entry per level: the enemies to kill, and the hostage timer in seconds.
	/// </summary>
	[Serializable]
	public class LevelManager
	{
		public int EnemyCount;
		public int TimerCount;
	}

	public StartManager[] startmanager;
	public LevelManager[] levelManager;
	public int CurrentLevel;
	public int CurrentKillCount;
	public bool isGameOver;
	public bool isStartRunning;
	public bool StartHostageTime;
	public int StartTime;
	public float PlayerHealth = 100f;
	public int BulletLeft;
	public int BulletPerClip;
	float hostageTime;

	public int getCurrentLevel() {
		return CurrentLevel;
	}

	public float GetPlayerHealth() {
		return PlayerHealth;
	}

	public int GetBulletLeft() {
		return BulletLeft;
	}

	public int GetBulletPerClip() {
		return BulletPerClip;
	}

	// The level is won when every enemy is killed, and lost when the hostage timer runs out first.
	void Update () {
		if (isGameOver) {
			return;
		}
		if (CurrentKillCount >= levelManager[CurrentLevel].EnemyCount) {
			isGameOver = true;
			UIController.Instance.GameWinUI();
		} else if (StartHostageTime) {
			hostageTime += Time.deltaTime;
			StartTime = (int)hostageTime;
			if (StartTime >= levelManager[CurrentLevel].TimerCount) {
				isGameOver = true;
				UIController.Instance.GameFailUI();
			}
		}
	}
}
