/*
 * Moves obj from its position at the begin message to the fixed Target vector, in local or world
 * space according to local; the start is captured before base.OnMsg runs.
 */
using UnityEngine;


public class MoveAction :SetTimerAction
{

	public Transform obj;
	private Vector3 origin;
	public Vector3 Target;

	public bool local=true;
	public MoveAction(){
		
	}
	public void  Awake() {
		if (this.obj == null) {
			this.obj = this.transform;
		}

	}

	public override void OnMsg (string msg) {
		if (canDoAction (msg)) {
			if (local) {
				this.origin = this.obj.localPosition;
			} else {
				this.origin = this.obj.position;
			}
		}
		base.OnMsg (msg);

	}


	protected override void DoUpdate() {
		float f = 0.0000001f;
		if (local) {
			// At countDown equal to time the result is the origin; at 0 it is Target, and time 0
			// gives Target directly.
			this.obj.localPosition=this.origin * (countDown / (this.time+f)) + this.Target * ((time - countDown+f) /(time+f));
		} else {
			this.obj.position=this.origin * (countDown / (this.time+f)) + this.Target * ((time - countDown+f) /(time+f));
		}
	}

}
