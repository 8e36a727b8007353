/*
 * Gives AnimationSpeedActionBase an Animation; if it is unset, Awake takes one from this object or
 * a parent.
 */
using UnityEngine;

public class AnimationSpeedAction :AnimationSpeedActionBase
{
	public new Animation animation;

	protected override Animation getAnimation ()
	{
		return this.animation;
	}


	public void  Awake() {
		if (this.animation == null) {
			this.animation = GetComponentInParent<Animation> ();
		}

	}

}
