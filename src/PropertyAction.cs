/*
 * On a begin message, parses value as an int, float or string and uses reflection to assign it to
 * a public field or property named propertyName on every MonoBehaviour of gameObject.
 */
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
			object v = type == SetType.INT ? int.Parse (value) : type == SetType.FLOAT ? float.Parse (value) : (object)value;
			foreach (MonoBehaviour b in gameObject.GetComponents<MonoBehaviour>()) {
				var field = b.GetType ().GetField (propertyName);
				var property = b.GetType ().GetProperty (propertyName);
				// A field takes precedence over a property of the same name; behaviours with
				// neither are skipped.
				if (field != null) {
					field.SetValue (b, v);
				} else if (property != null) {
					property.SetValue (b, v);
				}
			}
		}
	}
}
