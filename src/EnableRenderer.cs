/*
 * Sets a Renderer's enabled flag to enable on a begin message, remembering the previous state, and
 * restores that state on StopAction.
 */
using System;
using UnityEngine;


public class EnableRenderer :ActionBase
{

	public Renderer renderer;
	private bool saveActived;
	public bool enable=true;
	public string StopAction = "stop";


	public override void OnMsg (string msg)
	{
		// An unassigned renderer is looked up on every message; if none is found, the message is
		// only logged.
		if (this.renderer == null) {
			this.renderer = GetComponent<Renderer> ();
		}
		if (this.renderer != null) {
			if (this.canDoAction (msg)) {
				saveActived = this.renderer.enabled;
				this.renderer.enabled = this.enable;
				Debug.Log ("renderer.enabled=enable;" + this.enable.ToString ());
			}
			if (msg.Equals (StopAction)) {
				this.renderer.enabled = this.saveActived;
			}
		} else {
			Debug.Log ("xxxx");
		}
	}

}
