/*
 * Reacts to BeginAction only, not BeginMsgs: shows a and hides b when the condition holds,
 * otherwise the reverse.
 */
using System;
using UnityEngine;


public class ActiveOptionAction : ActionBase
{
	public GameObject a;
	public GameObject b;

	public override void OnMsg (string msg) {
		if (msg.Equals (this.BeginAction)) {
			if (this.canDoAction ()) {

				this.a.SetActive(true);
				this.b.SetActive(false);

			}
			else
			{
				
				this.b.SetActive(true);
				this.a.SetActive(false);
			}
		}
	}
}
