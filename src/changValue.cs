/*
 * Tweens left from its value at the begin message toward right's value, or toward defaultV when
 * right is unset; StopAction writes the saved value back.
 */
using System;
using UnityEngine;

public class changValue : SetTimerAction
{

	public Var left;
	public Val right;
	public float defaultV;
	private float origin;

	public void  Awake() {
		if (this.left == null) {
			this.left = GetComponent<Var>();
		}

	}


	public override void OnMsg (string msg) {
		if (canDoAction (msg)) {
			origin = left.getVal ();
		}
		if (msg.Equals(StopAction)) {
			this.left.setVal(origin);
		}
		base.OnMsg (msg);

	}


	protected override void DoUpdate() {
		float f = 0.0000001f;
		// right is read again every frame, so a changing right is followed.
		this.left.setVal(this.origin * (countDown / (this.time+f)) + (this.right?this.right.getVal():this.defaultV) *((time - countDown+f) /(time+f)));
	}

}
