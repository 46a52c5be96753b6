/*
 * Shows a level-start briefing popup. On Start it snaps itself to its anchors, starts a looping
 * flicker animation, and enables the briefing camera at the current level's FollowObject position
 * plus Offset. It then types out the level's title, message and hint. The text appears one
 * character at a time through self-chaining coroutines that use m1_n and m2_n as indexes. Exit
 * switches back to the gameplay camera and UI, sets GameManager flags and puts the level's
 * AIController into attacking mode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Message_Popup : MonoBehaviour {

	/// <summary>
	/// Cached by Set_Transform, which must run before Pop_Animation because that coroutine writes
	/// to RT.
	/// </summary>
	RectTransform RT;
	public Text Title,Message1,Message2;
	/// <summary>
	/// Typing positions start at 0 and are never reset, so a second DisplayMessage call would
	/// continue from the old index.
	/// </summary>
	int m1_n, m2_n;
	public Image Img;
	public GameObject POPUP,CameratobeOFF,CameratobeON;
	public GameObject GameplayUI;
	public GameObject StartCameraUI;

	// Use this for initialization
	void Start () {

		Set_Transform();
		StartCoroutine(Pop_Animation());
		CameratobeOFF.GetComponent <Camera> ().enabled=true;
		GameplayUI.SetActive (false);
		StartCameraUI.SetActive (true);
		// The camera copies the target's position plus Offset, and its rotation, once only; it
		// does not follow the target afterwards.
		CameratobeOFF.transform.position = GameManager.Instance.startmanager [GameManager.Instance.getCurrentLevel ()].FollowObject.transform.position + GameManager.Instance.startmanager [GameManager.Instance.getCurrentLevel ()].Offset;
		CameratobeOFF.transform.eulerAngles = GameManager.Instance.startmanager [GameManager.Instance.getCurrentLevel ()].FollowObject.transform.eulerAngles;
		string T = GameManager.Instance.startmanager [GameManager.Instance.getCurrentLevel ()].Title;
		string M = GameManager.Instance.startmanager [GameManager.Instance.getCurrentLevel ()].Message;
		string Hint = GameManager.Instance.startmanager [GameManager.Instance.getCurrentLevel ()].Hint;
		DisplayMessage (T,M,Hint);
	}
	


	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Zero offsets put the rect's edges exactly on its anchors.
	/// </summary>
	void Set_Transform ()
	{
		RT = this.gameObject.GetComponent <RectTransform> ();
		RT.offsetMin=new Vector2(0,0);
		RT.offsetMax=new Vector2(0,0);

	}


	/// <summary>
	/// A null title keeps the current text. A null M1 also skips M2, because the second message
	/// starts only when the first finishes. Each message gets wrapped in quotes, so Go is typed as
	/// four characters.
	/// </summary>
	public void DisplayMessage (string T,string M1,string M2)
	{
		if (T != null) {
			Title.text = T;
		}
		if (M1 != null) {
			M1 = "\"" + M1 + "\"";
			StartCoroutine (DisplayMessage1_StepbyStep (M1,M2));

		}
	
	}



	/// <summary>
	/// Each call waits 0.02 s, appends the character at m1_n, then starts a new coroutine for the
	/// next index. For example, "Go" with its quotes covers indexes 0 to 3 in about 0.08 s. Because
	/// of the quotes, even an empty string still has an index 0.
	/// </summary>
	IEnumerator DisplayMessage1_StepbyStep (string m1,string m2)
	{
		yield return new WaitForSeconds (0.02f);
		Message1.text = Message1.text + m1 [m1_n];
		if (m1_n < m1.Length - 1) {
			m1_n++;
			StartCoroutine (DisplayMessage1_StepbyStep (m1,m2));
		} else if (m2 != null) {
			m2 = "\"" + m2 + "\"";
			StartCoroutine (DisplayMessage2_StepbyStep (m2)); }
	
	}

	IEnumerator DisplayMessage2_StepbyStep (string M)
	{
		yield return new WaitForSeconds (0.02f);
		Message2.text = Message2.text + M [m2_n];
		if (m2_n < M.Length - 1) {
			m2_n++;
			StartCoroutine (DisplayMessage2_StepbyStep (M));
		}
	
	}

	public void Exit ()
	{
		Debug.Log ("Exit the game");
		CameratobeOFF.GetComponent <Camera> ().enabled=false;
		CameratobeON.GetComponent <Camera> ().enabled=true;
		GameplayUI.SetActive (true);
		StartCameraUI.SetActive (false);
		GameManager.Instance.isStartRunning = true;
		// Turning the AIController off and back on around the type change makes Unity call its
		// OnDisable and OnEnable, if it has them, with Attacking already set.
		GameManager.Instance.startmanager [GameManager.Instance.getCurrentLevel ()].ObjectToEnable.GetComponent <AIController> ().enabled = false;
		GameManager.Instance.startmanager [GameManager.Instance.getCurrentLevel ()].ObjectToEnable.GetComponent <AIController> ().enemytype = AIController.EnemyType.Attacking;
		GameManager.Instance.startmanager [GameManager.Instance.getCurrentLevel ()].ObjectToEnable.GetComponent <AIController> ().enabled = true;
		GameManager.Instance.StartHostageTime = true;

	}

	IEnumerator Pop_Animation ()
	{
		// Each step waits a random 0.01–0.15 s, sets a random alpha of 0.9–1 and shifts one edge
		// by 0.25 to make a jitter.
		yield return new WaitForSeconds (UnityEngine.Random.Range (0.01f, 0.15f));
		POPUP.GetComponent<Image> ().color = new Color (1, 1, 1, UnityEngine.Random.Range(0.9f,1f));
		RT.offsetMax = new Vector2 (0, 0);
		RT.offsetMin = new Vector2 (0.25f, 0);
		
		yield return new WaitForSeconds (UnityEngine.Random.Range (0.01f, 0.15f));
		POPUP.GetComponent<Image> ().color = new Color (1, 1, 1, UnityEngine.Random.Range(0.9f,1f));
		RT.offsetMin  = new Vector2(0,0.25f);
		
		yield return new WaitForSeconds (UnityEngine.Random.Range (0.01f, 0.15f));
		POPUP.GetComponent<Image> ().color = new Color (1, 1, 1, UnityEngine.Random.Range(0.9f,1f));
		RT.offsetMin    = new Vector2(0,0);
		RT.offsetMax = new Vector2 (0.25f, 0);

		yield return new WaitForSeconds (UnityEngine.Random.Range (0.01f, 0.15f));
		POPUP.GetComponent<Image> ().color = new Color (1, 1, 1, UnityEngine.Random.Range(0.9f,1f));
		RT.offsetMax    = new Vector2(0, 0.25f);
		// Restarts itself, so the flicker loops for as long as this component runs coroutines.
		StartCoroutine(Pop_Animation());
		
	}
}
