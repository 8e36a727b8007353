/*
 * Quits the application when a begin message passes.
 */
using UnityEngine;


public class ExitAction : ActionBase
{
	public ExitAction(){
		
	}
	public override void OnMsg (string msg) {
		if (canDoAction (msg)) {
			Application.Quit ();
		}
	}


}
