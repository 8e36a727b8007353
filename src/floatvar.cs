using UnityEngine;


/// <summary>
/// A Var backed by a float field whose initial value is 1.
/// </summary>
public class FloatVar : Var
{

	public float val=1;

	public override float getVal()
	{
		return this.val;
	}

	public override void setVal(float f)
	{

		this.val =f;

	}

}
