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
		base.OnMsg (msg);

		if (canDoAction (msg)) {
			obj.sprite = sprite = target.sprite;
			fillAmount = obj.fillAmount;
		}
		if (msg.Equals(StopAction)) {
			obj.fillAmount = fillAmount;
			target.sprite = sprite;
		}
	}


	protected override void DoUpdate() {
		float f = 0.0000001f;
		// Fill moves linearly from obj's starting fill to target's fill as countDown falls from
		// time to 0.
		obj.fillAmount =fillAmount*(countDown/(this.time+f))+target.fillAmount*((time-countDown+f)/(time+f));
	}

}
