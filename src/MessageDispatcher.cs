/*
 * Forwards every message to OnMsg on target, which defaults to the first child; no begin or
 * condition checks are applied.
 */
using UnityEngine;
using System.Reflection.Emit;

public class MessageDispatcher :ActionBase
{
	




	public GameObject target;


	public void  Awake() {
		if (this.target == null) {
			this.target= transform.GetChild(0).gameObject;
		}
	}

	public override void OnMsg (string msg)
	{
		this.target.SendMessage ("OnMsg", msg, SendMessageOptions.DontRequireReceiver);
	}
}
