/*
 * On a begin message, swaps obj's sprite for target's and saves the old sprite and fill; DoUpdate
 * then blends fillAmount toward target's, and StopAction restores both.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CopyImageAction : SetTimerAction
{

	public Image obj;

	public Image target;


	private float fillAmount;
	private Sprite sprite;

	public override void OnMsg (string msg) {
		if (canDoAction (msg)) {
			sprite = obj.sprite;
			obj.sprite = target.sprite;
			fillAmount = obj.fillAmount;
		}
		if (msg.Equals(StopAction)) {
			obj.fillAmount = fillAmount;
			obj.sprite = sprite;
		}
		base.OnMsg (msg);
	}


	protected override void DoUpdate() {
		float f = 0.0000001f;
		// At countDown equal to time the fill is the saved value; at 0 it is target.fillAmount.
		obj.fillAmount =fillAmount*(countDown/(this.time+f))+target.fillAmount*((time-countDown+f)/(time+f));
	}

}
