using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The popup prefab's component: a title, a message and one button that carries out its action.
/// </summary>
public class PopUp : MonoBehaviour {

	public Text Title;
	public Text Message;
	public Text ButtonLabel;
	string action;

	public void setPopUp(string title, string message, string buttonLabel, string buttonAction) {
		Title.text = title;
		Message.text = message;
		ButtonLabel.text = buttonLabel;
		action = buttonAction;
	}

	// "ok" closes the popup.
	public void OnButtonClick() {
		if (action == "ok") {
			Destroy(gameObject);
		}
	}
}
