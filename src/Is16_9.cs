/*
 * True when height divided by width is within 0.01 of 0.5625, for example width 1920 and height
 * 1080.
 */
using UnityEngine;


public class Is16_9 : Condiction
{

	public override bool IsTrue () {
		return Mathf.Abs (Screen.height*1f/Screen.width - 0.5625f)<0.01f;
	}
}
