using UnityEngine;
using System.Reflection.Emit;


public class PropertyAction : ActionBase
{
	public enum SetType{
		STRING,INT,FLOAT
	} 

	public GameObject gameObject;
	public SetType type;
	public string propertyName;
	public string value;



	public override void OnMsg(string msg)
	{
		if (canDoAction (msg)) {
			foreach (MonoBehaviour b in gameObject.GetComponents<MonoBehaviour>()) {
				int a = 0;
			}
		}
	}
}
