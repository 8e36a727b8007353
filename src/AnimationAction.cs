/*
 * Gives AnimationActionBase an Animation and clip from inspector fields; if the Animation is
 * unset, Awake takes the nearest one on this object or a parent.
 */
using UnityEngine;

public class AnimationAction : AnimationActionBase
{
	public new Animation animation;
	public AnimationClip animationclip;

	protected override Animation getAnimation ()
	{
		return this.animation;
	}

	protected override AnimationClip getAnimationclip ()
	{
		return this.animationclip;
	}

	public void Awake() {
		if (this.animation == null) {
			this.animation = GetComponentInParent<Animation> ();
		}

	}
}
