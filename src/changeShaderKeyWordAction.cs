/*
 * Turns a global shader keyword on or off on a begin message: SWITCH inverts its current state,
 * CONDICTION follows enableCondiction, and VALUE applies value.
 */
using UnityEngine;


public class changeShaderKeyWordAction : ActionBase
{
	public enum SetType
	{
		SWITCH,VALUE,CONDICTION
	}
	public SetType type;
	public string keyword;
	public Condiction enableCondiction;
	public bool value = false;

	public override void OnMsg (string msg) {
		if (canDoAction (msg)) {
			bool f = true;
			if (type == SetType.SWITCH) {
				f = !Shader.IsKeywordEnabled (keyword);
			} else if (type == SetType.CONDICTION) {
				f = enableCondiction.IsTrue ();
			} else {
				// In VALUE mode, value is replaced after use; with swap it becomes the keyword's
				// prior state, so the next message restores that state.
				bool f1 = false;
				if (swap) {
					f1 = Shader.IsKeywordEnabled (keyword);
				} else {
					f1 = value;
				}
				f = value;
				value = f1;
			}
			if (f) {
				Shader.EnableKeyword (keyword);
			} else {
				Shader.DisableKeyword (keyword);
			}
		}
	}
}
