/*
 * Forces a garbage collection on a begin message, then sends FinishMsg to this object.
 */
using System;
using UnityEngine;

public class GC : ActionBase
{
	public override void OnMsg (string msg) {
		if (canDoAction (msg)) {
			System.GC.Collect ();
			this.gameObject.SendMessage("OnMsg",this.FinishMsg,SendMessageOptions.DontRequireReceiver);
		}

	}
}
