/*
 * Plays a clip on an Animation when a begin message passes, and stops it on StopAction or
 * OnTimeOut; subclasses supply the Animation and clip through the two virtual getters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class AnimationActionBase : TimeRelateAction
{
	public bool stopBeforePlay;
	public float maxTime = 1E+08f;

	protected virtual Animation getAnimation()
	{
		return null;
	}


	protected virtual AnimationClip getAnimationclip()
	{
		return null;
	}



	protected override float GetTime ()
	{
		if (getAnimation () != null && getAnimationclip () != null) {
			// Looping clips have no end, so their duration is maxTime.
			if (getAnimationclip ().wrapMode == WrapMode.Loop) {
				return maxTime;
			} else {
				// For example, a 2.5 s clip gives 2.5 unless maxTime is smaller.
				return Mathf.Min (maxTime, getAnimation ().GetClip (getAnimationclip ().name).length);
			}
		} else {
			return 0;
		}
	}

	public override void OnMsg (string msg)
	{
		if (canDoAction (msg)) {
			// A null clip turns the begin message into a plain stop.
			if (null == getAnimationclip ()) {
				getAnimation ().Stop ();
			} else {
				if (stopBeforePlay) {
					getAnimation ().Stop ();
				}
				getAnimation ().Play (getAnimationclip ().name);
			}
		}
		if (msg.Equals (this.StopAction)) {
			this.getAnimation ().Stop ();
		}
		base.OnMsg (msg);
	}


	protected override void OnTimeOut ()
	{
		getAnimation ().Stop ();
	}

	public override float getTimeScale ()
	{
		float speed = 1.0f;
		// Yields the speed of the last enumerated state, or 1 when there are no states.
		IEnumerator it = getAnimation ().GetEnumerator ();
		while (it.MoveNext()) {
			AnimationState animationState = (AnimationState)it.Current;
			speed = animationState.speed;
		}
		return speed;
	}
}
