/*
 * Loads a scene by name on a begin message, taking the name from sceneSource when it is assigned
 * and otherwise from scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class loadSceneAction :ActionBase
{

	public string scene;
	public stringVar sceneSource;
	public loadSceneAction(){
		
	}
	public override void OnMsg(string msg)
	{
		if (canDoAction(msg)) {

			if (sceneSource) {
				SceneManager.LoadScene (sceneSource.getVal ());
			} else {
				SceneManager.LoadScene (scene);
			}
		}
	}


}
