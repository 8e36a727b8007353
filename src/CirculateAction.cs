/*
 * Orbits obj about center's up axis, making one full turn per time seconds; StopAction restores
 * the pose saved when the begin message arrived.
 */
using System;
using UnityEngine;


public class CirculateAction : SetTimerAction
{

	public Transform center;

	public Transform obj;
	private Vector3 position;
	private Vector3 localScale;
	private Quaternion rotation;

	public override void OnMsg (string msg) {
		base.OnMsg (msg);

		if (canDoAction (msg)) {
			this.position = obj.position;
			this.rotation =obj.rotation;
			this.localScale = obj.localScale;
		}
		if (msg.Equals(StopAction)) {
			this.obj.position = this.position;
			this.obj.rotation = this.rotation;
			this.obj.localScale = this.localScale;
		}
	}


	protected override void DoUpdate(){
		// A time of 0 skips rotation; a time of 4 turns obj 90 degrees per second.
		if (this.time != 0) {
			this.obj.RotateAround (this.center.position, center.up, Time.deltaTime / this.time * 360);
		}
	}

}
