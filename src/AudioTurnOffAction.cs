/*
 * Inverse of AudioAction: begin messages stop the music and StopAction plays it.
 */
using System;
using UnityEngine;


public class AudioTurnOffAction : AudioAction
{
	public override void OnMsg (string msg) {
		if (canDoAction (msg)) {
			music.Stop ();
		}
		if (msg.Equals(StopAction)) {
			music.Play ();
		}
	}
}
