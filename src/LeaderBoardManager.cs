/*
 * Connects a UI panel to game-service sign-in, leaderboards and achievements through the
 * UM_GameServiceManager singleton and GameCenterManager events. When hasServices is set, OnEnable
 * subscribes to connection, authentication and score events, and their handlers update the player
 * name or show native iOS popups. Each UI action runs only when the service is connected;
 * otherwise it calls Connect, and the action is not repeated after the connection succeeds. Update
 * polls the connection every frame to show a status label and the player's small photo.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaderBoardManager : MonoBehaviour {

	public string LeaderBoard = "leaderboard_high_score";
	/// <summary>
	/// This is the only value SubmitScore sends, and nothing in this class changes it from 100.
	/// </summary>
	int hiScore = 100;
	public bool isAvatarLoaded;
	public Texture2D defaultIcon;
	public Image PlayerIcon;
	public Text PlayerName;
	/// <summary>
	/// Gates the event subscriptions in OnEnable and every UI action except SubmitAchievement,
	/// which calls the service regardless.
	/// </summary>
	public bool hasServices;


	void OnEnable() {
		if (hasServices) {
			UM_GameServiceManager.OnPlayerConnected += OnPlayerConnected;
			UM_GameServiceManager.OnPlayerDisconnected += OnPlayerDisconnected;
			GameCenterManager.OnAuthFinished += OnAuthFinished;
			GameCenterManager.OnScoreSubmitted += OnScoreSubmitted;
		}
	}

	/// <summary>
	/// Removes the handlers even if they were never added; removing an absent handler from a C#
	/// event does nothing.
	/// </summary>
	void OnDisable() {
		UM_GameServiceManager.OnPlayerConnected -= OnPlayerConnected;
		UM_GameServiceManager.OnPlayerDisconnected -= OnPlayerDisconnected;
		GameCenterManager.OnAuthFinished -= OnAuthFinished;
		GameCenterManager.OnScoreSubmitted -= OnScoreSubmitted;
	}


	/// <summary>
	/// Player can still be null here, and then the label is left as it was. While hasServices is
	/// set, Update replaces this text on the next frame.
	/// </summary>
	private void OnPlayerConnected() {
		if ( SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.Player != null) {
			PlayerName.text = SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.Player.Name;	
		}
	}

	private void OnPlayerDisconnected() {
		PlayerName.text = string.Empty;
	}

	public void Share(){
		IntegrationManager.Instance.Share ();
	}


	void SubmitScore() {
		SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.SubmitScore(LeaderBoard, hiScore);
	}


	/// <summary>
	/// Profile button entry point; it only forwards to ShowLeaderBoardUI.
	/// </summary>
	public void ProfileAction() {
		if(hasServices){
			ShowLeaderBoardUI ();
		}	
	}

	/// <summary>
	/// When not connected, this only starts a connection; the achievements screen does not open
	/// afterwards.
	/// </summary>
	public void ShowAchievementUI() {
		if(hasServices){
		if (SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
			SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.ShowAchievementsUI ();	
		} else {
			SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.Connect();
		}
		}
	}

	public void ResetAchievements() {
		if(hasServices){
		if (SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
			SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.ResetAchievements ();	
		} else {
			SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.Connect();
		}
		}
	}

	/// <summary>
	/// For incremental achievements, incValue is added to the progress; otherwise the achievement
	/// unlocks at once and incValue is ignored.
	/// </summary>
	public void SubmitAchievement (string ACH_ID,bool isInceamentalACH,float incValue){
		if (isInceamentalACH) {
			// for incremental
			SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.IncrementAchievement(ACH_ID, incValue);

		} else {
			SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.UnlockAchievement(ACH_ID);
		}
	}

	public void ShowLeaderBoardUI() {
		if(hasServices){
		if (SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
				// The score is submitted first so that the board opened next already includes
				// hiScore.
				SubmitScore ();
				SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.ShowLeaderBoardUI (LeaderBoard);	
			} else {
				SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.Connect ();
			}
		}
	}
	

	/// <summary>
	/// On failure this does nothing. On success it reads the current player's all-time global entry
	/// and shows its score and rank.
	/// </summary>
	void OnScoreSubmitted(GK_LeaderboardResult result) {
		if(result.IsSucceeded) {
			GK_Score score = result.Leaderboard.GetCurrentPlayerScore(GK_TimeSpan.ALL_TIME, GK_CollectionType.GLOBAL);
			IOSNativePopUpManager.showMessage("Leaderboard " + score.LongScore, "Score: " + score.LongScore  + "\nRank:" + score.Rank);
		}
	}


	void OnAuthFinished(SA.Common.Models.Result res) {
		if(res.IsSucceeded) {
			// After a successful sign-in, this shows the player id and alias and requests this
			// leaderboard's data.
			IOSNativePopUpManager.showMessage("Player Authed ", "ID: " + GameCenterManager.Player.Id + "\nAlias: " + GameCenterManager.Player.Alias);
			GameCenterManager.LoadLeaderboardInfo (LeaderBoard);
		} else {
			IOSNativePopUpManager.showMessage("Game Center ", "Player authentication failed");
		}
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Runs every frame while hasServices is set. Once SmallPhoto exists, a sprite is built from
		// it when the icon doesn't show that photo yet. Until then, isAvatarLoaded stops the load
		// request from repeating.
		if(hasServices){
		if (SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
			if(SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.Player.SmallPhoto != null) {
					
					Texture2D icon = SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.Player.SmallPhoto;
					// A new sprite is built only when the photo texture changes, not every frame.
					// It is centred and uses 100 pixels per unit.
					if (PlayerIcon.overrideSprite == null || PlayerIcon.overrideSprite.texture != icon)
						PlayerIcon.overrideSprite = Sprite.Create(icon , new Rect(0, 0, icon.width, icon.height), new Vector2(0.5f, 0.5f), 100);
					
				} else if (!isAvatarLoaded) {
					// The flag is public and is not reset here, so another load request happens
					// only if something else clears it.
					this.isAvatarLoaded = true;
					SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.Player.LoadSmallPhoto();
				}
				// This runs on every connected frame and overwrites the name written by
				// OnPlayerConnected.
				PlayerName.text = "Connected";
			}else{
				PlayerName.text = "Disconnected";
			}

		}
	
	}
}
