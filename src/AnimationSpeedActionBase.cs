/*
 * On a begin message, records the current speed and then sets every AnimationState to
 * AnimationSpeed; on StopAction, when the condition holds, writes the recorded speed back to every
 * state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class AnimationSpeedActionBase : ActionBase
{
	public float AnimationSpeed;
	private float AnimationSpeedsaved;
	public string StopAction = "stop";

	protected virtual Animation getAnimation()
	{
		return null;
	}

	public override void OnMsg(string msg)
	{
		if (canDoAction(msg) && getAnimation()!=null) {

			IEnumerator it = getAnimation ().GetEnumerator ();
			while (it.MoveNext()) {
				AnimationState animationState = (AnimationState)it.Current;
				// Only the last state's speed is kept after this loop, so that single value is
				// what gets restored to all states.
				AnimationSpeedsaved = animationState.speed;
			}

			it = getAnimation ().GetEnumerator ();
			while (it.MoveNext()) {
				AnimationState animationState = (AnimationState)it.Current;
				animationState.speed= AnimationSpeed;
			}

		}
		// Unlike the begin path, this path checks only the condition, not isBeginMsg.
		if (msg.Equals(StopAction) && canDoAction () && getAnimation()!=null) {
			IEnumerator it = getAnimation ().GetEnumerator ();
			while (it.MoveNext()) {
				AnimationState animationState = (AnimationState)it.Current;
				animationState.speed= AnimationSpeedsaved;
			}

		}
	}
}
