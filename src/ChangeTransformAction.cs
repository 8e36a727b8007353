/*
 * Moves, rescales and/or rotates obj toward target. OnMsg snapshots the starting pose on a begin
 * message, and DoUpdate blends from that snapshot to target's pose by countDown relative to time.
 * StopAction restores the snapshot for each enabled channel. The local flag picks local or world
 * position and rotation; scale is always local.
 */
using System;
using UnityEngine;


public class ChangeTransformAction :SetTimerAction
{

	public Transform obj;
	public Transform target;
	public bool changePosition;
	public bool changeSale;
	public bool changeRotation;

	private Vector3 position;
	private Vector3 localScale;
	private Quaternion rotation;


	public bool local=false;


	public void  Awake() {
		if (this.obj == null) {
			this.obj = this.transform;
		}

	}

	public override void OnMsg (string msg) {
		if (canDoAction (msg)) {
		
			if (local) {
				this.position = obj.localPosition;
				this.rotation =obj.localRotation;
			} else {
				this.position = obj.position;
				this.rotation =obj.rotation;
			}
			// Scale is snapshotted in local space in both modes because Transform's world scale
			// cannot be set.
			this.localScale = obj.localScale;
		}
		if (msg.Equals(StopAction)) {
			if (local) {
				if (this.changePosition) {
					this.obj.localPosition = this.position;
				}
				if (this.changeRotation) {
					this.obj.localRotation = this.rotation;
				}
			} else {
				
				if (this.changePosition) {
					this.obj.position = this.position;
				}
				if (this.changeRotation) {
					this.obj.rotation = this.rotation;
				}
			}

			if (this.changeSale) {
				this.obj.localScale = this.localScale;
			}

		}
		base.OnMsg (msg);

	}


	protected override void DoUpdate() {
		float f = 0.0000001f;
		if (this.changePosition){
			if (local) {
				// Linear blend: with time 2 and countDown 0.5 the weights are about 0.25 origin
				// and 0.75 target. The tiny f keeps a time of 0 from dividing by zero, and time 0
				// with countDown 0 yields exactly the target.
				obj.localPosition=this.position*(countDown/(this.time+f))+this.target.localPosition*((time-countDown+f)/(time+f));
			} else {
				obj.position=this.position*(countDown/(this.time+f))+this.target.position*((time-countDown+f)/(time+f));
			}
		}
		if (this.changeSale){
			this.obj.localScale = this.localScale * (countDown / (this.time + f)) + this.target.localScale * ((time - countDown + f) / (time + f));
		}
		if (this.changeRotation) {
			if (local) {
				// Rotation uses Slerp with the same weight as position, so the three channels stay
				// in step.
				obj.localRotation = Quaternion.Slerp (this.rotation, target.localRotation, (time - countDown + f) / (time + f));
			} else {
				obj.rotation = Quaternion.Slerp (this.rotation, target.rotation, (time - countDown + f) / (time + f));
			}
		}
	}

}
