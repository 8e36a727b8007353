/*
 * Condition that returns a stored flag, which OnOff toggles.
 */
using UnityEngine;


public class BoolVar : Condiction
{
	public bool value=true;
	public override bool IsTrue ()
	{
		return value;
	}
}
