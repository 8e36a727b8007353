/*
 * Toggles the "language" preference: "chinese" becomes "english", and anything else, including
 * unset, becomes "chinese"; then sends FinishMsg to this object.
 */
using System;
using System.Text;
using UnityEngine;

public class switchLangageAction :ActionBase
{
	public switchLangageAction(){
		
	}
	public override void OnMsg(string msg)
	{
		if (canDoAction(msg)) {
			if (PlayerPrefs.GetString ("language").Equals ("chinese")) {
				PlayerPrefs.SetString ("language", "english");
			} else {
				PlayerPrefs.SetString ("language", "chinese");
			}
			this.gameObject.SendMessage("OnMsg",this.FinishMsg,SendMessageOptions.DontRequireReceiver);
		}
	}


}
