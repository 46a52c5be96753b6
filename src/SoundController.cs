/*
 * Plays the win, game-over and button-click clips as one-shots through a single AudioSource.
 * Callers reach it through Instance, which looks up a SoundController in the scene on first use
 * and caches it.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {
	#region Singleton

	protected static SoundController _instance = null;

	public static SoundController Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(SoundController)) as SoundController;
			}
			return _instance;
		}
	}
	#endregion

	public AudioSource Source;
	public AudioClip GameWin;
	public AudioClip GameOver;
	public AudioClip ButtonClick;

	public void GameWinSound() {
		Source.PlayOneShot(GameWin);
	}

	public void GameOverSound() {
		Source.PlayOneShot(GameOver);
	}

	public void ButtonClickSound() {
		Source.PlayOneShot(ButtonClick);
	}
}
