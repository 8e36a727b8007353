/*
 * Holder components that each expose one reference, so several objects can share it; the Ref
 * actions resolve their targets through these holders at call time.
 */
using UnityEngine;


public class AnimationClipRef :MonoBehaviour
{
	public AnimationClip reference;
}


public class GameObjectRef :MonoBehaviour
{
	public GameObject reference;
}

public class MatterailRef :MonoBehaviour
{
	public Material reference;
}




public class SetActivceRef :SetActiveActionBase
{
	public GameObjectRef target;
	protected override GameObject getTarget()
	{
		// Reads the reference on every call, so changing the holder redirects later messages.
		return target.reference;
	}
}


public class SetAnimationRef :AnimationActionBase
{
	public GameObjectRef animationRef;
	public AnimationClipRef animationclip;
	protected override Animation getAnimation ()
	{
		// The Animation component is fetched from the referenced object on every call, so it
		// follows whatever object the holder points at.
		return animationRef.reference.GetComponent<Animation>();
	}

	protected override AnimationClip getAnimationclip ()
	{
		return this.animationclip.reference;
	}
}



public class SetAnimationSpeedRef :AnimationSpeedActionBase
{
	public GameObjectRef animationRef;

	protected override Animation getAnimation ()
	{
		return animationRef.reference.GetComponent<Animation>();
	}
}

public class TextureRef :MonoBehaviour
{
	public Texture reference;
}
