/*
 * A Val that can also be written; this base setVal discards the value.
 */
using UnityEngine;


public class Var : Val
{
	public virtual void setVal(float f)
	{

	}
}
