/*
 * Loads SceneName through the scene's SceneLoader, either automatically Delay seconds after start
 * or when OnClick is called, where the delay is optional.
 */
using UnityEngine;
using DoozyUI;

public class DordevexDoozyLoadScene : MonoBehaviour {

	public bool LoadSceneAtStart;
	public bool UseDelayOnClick;
	public string SceneName;
	public float Delay = 1f;

	private SceneLoader sceneLoader;
	
	void Start () 
	{
		// Looked up in Start, so LoadScene depends on Start having run and on a SceneLoader being
		// present.
		sceneLoader = FindObjectOfType<SceneLoader> ();
		if (LoadSceneAtStart) {
			vp_Timer.In (Delay, LoadScene);
		}
	}

	public void OnClick()
	{
		if (UseDelayOnClick) {
			vp_Timer.In (Delay, LoadScene);
		} else {
			LoadScene();
		}		
	}
	
	void LoadScene()
	{
		sceneLoader.LoadSceneAsync(SceneName);
	}
}
