/*
 * On a begin message, writes value to the PlayerPrefs key Attributename as a string, int or float,
 * then sends FinishMsg to this object.
 */
using System.Text;
using UnityEngine;


public class playerPrefsAction : ActionBase
{
	public enum SetType{
		STRING,INT,FLOAT
	} 
	public SetType type;
	public string Attributename;
	public string value;


	public override void OnMsg(string msg)
	{
		if (canDoAction (msg)) {
			if (type == SetType.STRING) {
				// With swap, value is replaced by the key's previous string, or empty if the key
				// is absent, so successive messages alternate between the two strings.
				string stateSaved = this.swap?(PlayerPrefs.HasKey(this.Attributename)?PlayerPrefs.GetString(this.Attributename):string.Empty):this.value;
				PlayerPrefs.SetString (this.Attributename, this.value);
				this.value = stateSaved;
			} 
			if(type == SetType.INT){
				PlayerPrefs.SetInt (this.Attributename, int.Parse(value));
				}
			if(type == SetType.FLOAT){
				PlayerPrefs.SetFloat (this.Attributename, float.Parse (value));
			}
			this.SendMessage("OnMsg", this.FinishMsg, SendMessageOptions.DontRequireReceiver);
		}
	}

}
