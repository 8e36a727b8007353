/*
 * Plays music on a begin message and stops it on StopAction; if no source is set, Awake takes one
 * from this object or a parent.
 */
using System;
using UnityEngine;

public class AudioAction : ActionBase
{
	public AudioSource music;
	public string StopAction = "stop";


	public void Awake() {
		if (this.music == null) {
			this.music= GetComponentInParent<AudioSource>();
		}

	}

	public override void OnMsg (string msg)
	{

		if (canDoAction (msg)) {
			music.Play ();
		}
		if (msg.Equals(StopAction)) {
			music.Stop ();
		}

	}
}
