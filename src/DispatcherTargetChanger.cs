/*
 * Redirects a MessageDispatcher on a begin message: sends "stop" to the old target, points the
 * dispatcher at target, then sends "begin".
 */
using UnityEngine;


public class DispatcherTargetChanger :ActionBase
{

	public MessageDispatcher mesageDispatcher;
	public GameObject target;



	public void  Awake() {
		if (this.mesageDispatcher == null) {
			this.mesageDispatcher= GetComponentInParent<MessageDispatcher>();
		}
		if (this.target == null) {
			// The default target is the first child, so at least one child must exist.
			this.target= transform.GetChild(0).gameObject;
		}
	}

	public override void OnMsg (string msg) {
		if (canDoAction (msg)) {
			mesageDispatcher.OnMsg ("stop");
			mesageDispatcher.target=this.target;
			mesageDispatcher.OnMsg ("begin");
		}
	}
}
