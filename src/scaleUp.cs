/*
 * Scales obj from its scale at the begin message to multiple times that scale, blending by
 * countDown relative to time.
 */
using UnityEngine;

public class scaleUp : SetTimerAction
{

	public Transform obj;
	private Vector3 origin;
	private Vector3 Target;
	public float multiple=1;


	public void  Awake() {
		if (this.obj == null) {
			this.obj = this.transform;
		}

	}

	public override void OnMsg (string msg) {
		if (canDoAction (msg)) {
			this.origin = this.obj.localScale;
			this.Target = origin * this.multiple;
			// With swap, multiple is inverted after use, so a 2 becomes 0.5 and the next run
			// shrinks back.
			if (swap) {
				multiple = 1.0f / multiple;
			}
		}
		base.OnMsg (msg);

	}


	protected override void DoUpdate() {
		float f = 0.0000001f;
		this.obj.localScale=this.origin * (countDown / (this.time+f)) + this.Target * ((time - countDown+f) /(time+f));
	}

}
