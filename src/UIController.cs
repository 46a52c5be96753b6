/*
 * Drives the in-level HUD and the result, pause and loading panels, reading live values from
 * GameManager and per-level data indexed by its current level. Update refreshes ammo, health and
 * kills each frame, mirrors any pending scene load onto the loading bar, and hands the view to a
 * second camera once the game is over. The win, fail and pause methods swap the gameplay panel for
 * their own; the win path also adds stored rewards to running PlayerPrefs totals. The
 * scene-loading methods restore time scale before starting an async load.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UIController : MonoBehaviour {
#region Singleton

    protected static UIController _instance = null;
    
	
	/// <summary>
	/// Searches the scene on first access and caches the result; it stays null if no UIController
	/// exists.
	/// </summary>
	public static UIController Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(UIController)) as UIController;
			}
			return _instance;
		}
	}
	#endregion

	public Camera MainCamera ;
	public Camera GameOverCamera ;
	
	public GameObject CamStartPoint;
	public Image HealthBar;
	public Text KillCount;
	public Text LevelNum;
	public Text XP;
	public Text BulletCount;
	public Text Timer;
	/// <summary>
	/// Divisor for the health bar fill; it holds the inspector value until Start overwrites it
	/// after its one-second wait.
	/// </summary>
	public float MaxHealth; 
	public GameObject Gameplay;

	public GameObject GameComplete;
	public Text Target;
	public Text Headshot;
	public Text Rewards;
	public Text Score;

	public GameObject GameFail;
	public Text FailTarget;
	public Text FailHeadshot;
	public Text FailRewards;
	public Text FailTip;

	public GameObject GamePause;
	public Text PauseObjective;
	public Text PauseHint;

	public GameObject LoadingScreen;
	public Image LoadingBar;
	/// <summary>
	/// Null until a load method runs; Update copies its progress into LoadingBar.
	/// </summary>
	AsyncOperation progress;
	// Use this for initialization
	IEnumerator Start () {
		KillCount.text = GameManager.Instance.CurrentKillCount +"/"+GameManager.Instance.levelManager[GameManager.Instance.getCurrentLevel()].EnemyCount;
	    LevelNum.text =( GameManager.Instance.getCurrentLevel()+1).ToString();
		XP.text = PlayerPrefs.GetInt("curr_xp").ToString ()+ "/"+ PlayerPrefs.GetInt("XP_Needed").ToString();
		// Health is read only after this delay, so Update divides by the inspector MaxHealth
		// during the first second.
		yield return  new WaitForSeconds(1);
		MaxHealth = GameManager.Instance.GetPlayerHealth();
		Debug.Log("MaxHealth = " + MaxHealth);

		// Seeded only when absent, so the win counter carries over between levels and sessions.
		if(!PlayerPrefs.HasKey("AdCounter"))
		{
			PlayerPrefs.SetInt("AdCounter",1);
		}
	}

	public float CamSpeed = 15f;
	// Update is called once per frame
	void Update () {
		BulletCount.text = GameManager.Instance.GetBulletLeft().ToString() +"/"+ GameManager.Instance.GetBulletPerClip().ToString();
		HealthBar.fillAmount = GameManager.Instance.GetPlayerHealth() / MaxHealth;
		KillCount.text = GameManager.Instance.CurrentKillCount +"/"+GameManager.Instance.levelManager[GameManager.Instance.getCurrentLevel()].EnemyCount;

		if(progress != null && progress.progress > 0)
		{
			LoadingBar.fillAmount = progress.progress;
		}

		// On the first frame of game over the second camera is still disabled, so it is enabled
		// and placed at CamStartPoint. Later frames take the else branch, moving CamSpeed units
		// per second toward FollowObject (15 × 0.02 s = 0.3 units per frame). The else branch also
		// runs during play while that camera is disabled.
		if( GameOverCamera.isActiveAndEnabled == false &&   GameManager.Instance.isGameOver == true )
		{
			GameOverCamera.enabled = true;
			MainCamera.enabled = false;
			GameOverCamera.transform.position = CamStartPoint.transform.position;

		}
		else
		{
			GameOverCamera.transform.position = Vector3.MoveTowards(GameOverCamera.transform.position, GameManager.Instance.startmanager[GameManager.Instance.getCurrentLevel()].FollowObject.transform.position, Time.deltaTime * CamSpeed);
			GameOverCamera.transform.LookAt(GameManager.Instance.startmanager[GameManager.Instance.getCurrentLevel()].FollowObject.transform.position);
		}

		Timer.text = GameManager.Instance.StartTime.ToString() + ":" + GameManager.Instance.levelManager[GameManager.Instance.getCurrentLevel()].TimerCount.ToString();
	}

	public void GameWinUI()
	{
		Gameplay.SetActive(false);
		GameComplete.SetActive(true);
		Target.text = GameManager.Instance.levelManager[GameManager.Instance.getCurrentLevel()].EnemyCount.ToString();
		Headshot.text = GameManager.Instance.CurrentKillCount.ToString();
		Rewards.text = PlayerPrefs.GetInt("XpRewards").ToString();
		Score.text = PlayerPrefs.GetInt("CashRewards").ToString();

		// Rewards already stored in PlayerPrefs are added to the running totals; the Score text
		// shows the cash reward.
		PlayerPrefs.SetInt("total_gold",PlayerPrefs.GetInt("total_gold")+PlayerPrefs.GetInt("GoldRewards"));
		PlayerPrefs.SetInt("total_cash",PlayerPrefs.GetInt("total_cash")+PlayerPrefs.GetInt("CashRewards"));
		PlayerPrefs.SetInt("curr_xp",PlayerPrefs.GetInt("curr_xp")+PlayerPrefs.GetInt("XpRewards"));
		// Adds 100 per level index, so index 0 adds nothing and index 2 adds 200.
		PlayerPrefs.SetInt("player_score", PlayerPrefs.GetInt("player_score")+ GameManager.Instance.getCurrentLevel()*100);
		SoundController.Instance.GameWinSound();

		// The counter starts at 1, reaches 2 after one win and 3 after the next, which shows a
		// video and resets it, so a video follows every second win.
		PlayerPrefs.SetInt("AdCounter",PlayerPrefs.GetInt("AdCounter")+ 1);
		if(PlayerPrefs.GetInt("AdCounter") > 2)
		{
			IntegrationManager.Instance.ShowUnity_SkipableVideo();
			PlayerPrefs.SetInt("AdCounter",1);
		}
	}

	public void GameFailUI()
	{
		Gameplay.SetActive(false);
		GameFail.SetActive(true);
		FailTarget.text = GameManager.Instance.levelManager[GameManager.Instance.getCurrentLevel()].EnemyCount.ToString();
		FailHeadshot.text = GameManager.Instance.CurrentKillCount.ToString();
		FailRewards.text = PlayerPrefs.GetInt("PlayerGameScore").ToString ();
	
			FailTip.text = "You need to kill all enemies Quickly.";

		// A video is shown on every fail, unlike the counted win path.
		IntegrationManager.Instance.ShowUnity_SkipableVideo ();
		SoundController.Instance.GameOverSound();
	}

	public void GamePauseUI()
	{
		Gameplay.SetActive(false);
		GamePause.SetActive(true);
		// Freezes time-scaled gameplay until Resume or a load method sets it back to 1.
		Time.timeScale = 0;

		PauseObjective.text = GameManager.Instance.startmanager[GameManager.Instance.getCurrentLevel()].Message.ToString();
		PauseHint.text =GameManager.Instance.startmanager[GameManager.Instance.getCurrentLevel()].Hint.ToString();
		IntegrationManager.Instance.ShowUnity_SkipableVideo ();
	}


	public void Resume()
	{
		Time.timeScale = 1;
		Gameplay.SetActive(true);
		SoundController.Instance.ButtonClickSound();
		GamePause.SetActive(false);
	}

	public void Restart()
	{
		// Restores time scale first, since this can be reached from the paused panel. It loads the
		// same scene as MainMenu.
		Time.timeScale = 1;
		LoadingScreen.SetActive(true);
		SoundController.Instance.ButtonClickSound();
		progress =	Application.LoadLevelAsync("MainMenuNight");
		IntegrationManager.Instance.ShowAdmobInterstetials ();
	}

	public void  RePlay()
	{
		Time.timeScale = 1;
		LoadingScreen.SetActive(true);
		SoundController.Instance.ButtonClickSound();
		// Reloads whichever scene is currently open, by name.
		progress =	Application.LoadLevelAsync(Application.loadedLevelName);
		IntegrationManager.Instance.ShowAdmobInterstetials ();
	}
	
	public void MainMenu()
	{
		Time.timeScale = 1;
		LoadingScreen.SetActive(true);
		SoundController.Instance.ButtonClickSound();
		progress = Application.LoadLevelAsync("MainMenuNight");
		IntegrationManager.Instance.ShowAdmobInterstetials ();
		
	}
}
