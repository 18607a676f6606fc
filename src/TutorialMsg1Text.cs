/*
 * Shows the localized tutorial_msg_1 string in this object's Text, refreshing it on each language
 * change and unsubscribing on destroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialMsg1Text : MonoBehaviour {

	void Start () {
		Localization.Instance.OnChangeLang += UpdateText;
		UpdateText();

	    if (GUIManager.IS_IPAD)
	    {
	        RectTransform rect = gameObject.GetComponent<RectTransform>();
            // On iPad the label moves 65 units down in local space, applied once at Start.
            rect.localPosition = new Vector3(rect.localPosition.x, rect.localPosition.y - 65f, rect.localPosition.z);
	    }
	}

	public void OnDestroy(){
		Localization.Instance.OnChangeLang -= UpdateText;
	}

	private void UpdateText(){
		GetComponent<Text> ().text = Localization.GetText ("tutorial_msg_1", Language.NULL);
	}
}
