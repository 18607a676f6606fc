/*
 * Keeps this object's Text set to the localized tutorial_msg_5 string across language changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialMsg5Text : MonoBehaviour {

	void Start () {
		Localization.Instance.OnChangeLang += UpdateText;
		// Fills the text now rather than waiting for a change.
		UpdateText();
	}

	public void OnDestroy(){
		Localization.Instance.OnChangeLang -= UpdateText;
	}

	private void UpdateText(){
		GetComponent<Text> ().text = Localization.GetText ("tutorial_msg_5", Language.NULL);
	}
}
