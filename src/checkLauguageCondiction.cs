using System;
using System.Text;
using UnityEngine;


/// <summary>
/// True when the stored "language" preference exactly equals language.
/// </summary>
public class checkLauguageCondiction : Condiction
{
	public string language;
	public override bool IsTrue ()
	{
		return PlayerPrefs.GetString ("language").Equals (language);
	}
}
