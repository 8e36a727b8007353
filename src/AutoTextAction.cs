/*
 * Shows englishText or chineseText on a TextMesh, GUIText or UI Text according to the "language"
 * PlayerPrefs entry; only the value "english" selects English.
 */
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class AutoTextAction : ActionBase
{

	public string chineseText=string.Empty;
	public string englishText=string.Empty;
	public bool AutoText=true;
	public void Awake() {
		// An unset chineseText is read from the existing text; later checks overwrite earlier
		// ones, so Text beats GUIText, which beats TextMesh.
		if (this.chineseText.Equals (string.Empty)) {
			if (this.GetComponent<TextMesh>() != null) {
				this.chineseText = this.GetComponent<TextMesh> ().text;
			} 
			if (this.GetComponent<GUIText>() != null) {
				this.chineseText = this.GetComponent<GUIText> ().text;
			} 
			if (this.GetComponent<Text> () != null) {
				this.chineseText = this.GetComponent<Text> ().text;
			}

		}

		if (this.englishText.Equals (string.Empty)) {
			// Requires a parent transform, whose name becomes the English fallback.
			this.englishText = this.transform.parent.name;
		}
		// ActionBase.Update sends "Update" every frame, which now matches BeginAction, so the text
		// is refreshed every frame.
		if (AutoText) {
			AutoPlay=true;
			BeginAction="Update";
		}

	}
	public override void OnMsg (string msg)
	{
		if (this.canDoAction (msg)) {
			// Writing checks TextMesh first, so only one component is updated.
			if (this.GetComponent<TextMesh>()!=null) {
				if (PlayerPrefs.GetString ("language").Equals ("english")) {
					this.GetComponent<TextMesh> ().text = this.englishText;
				} else {
					this.GetComponent<TextMesh> ().text = this.chineseText;
				}
			} else if (this.GetComponent<GUIText>()!=null) {
				if (PlayerPrefs.GetString ("language").Equals ("english")) {
					this.GetComponent<GUIText> ().text = this.englishText;
				} else {
					this.GetComponent<GUIText> ().text = this.chineseText;
				}
			} else if (this.GetComponent<Text>()!=null) {
				if (PlayerPrefs.GetString ("language").Equals ("english")) {
					this.GetComponent<Text> ().text = this.englishText;
				} else {
					this.GetComponent<Text> ().text = this.chineseText;
				}
			}
		}
	}

}
