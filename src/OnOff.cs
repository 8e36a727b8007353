/*
 * Flips a BoolVar on each begin message; if none is set, Awake takes the one on this object.
 */
using UnityEngine;


public class OnOff : ActionBase
{
	public BoolVar var;

	public void Awake() {
		if (this.var == null) {
			this.var=GetComponent<BoolVar>();
		}
	}

	public override void OnMsg (string msg)
	{
		if (this.canDoAction (msg)) {
			
			var.value = !var.value;
		}
	}
}
