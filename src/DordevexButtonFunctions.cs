/*
 * Click handler that quits the application, or loads SceneName synchronously or asynchronously
 * depending on LoadASync. The exit flag takes priority.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DordevexButtonFunctions : MonoBehaviour {
	public bool IsExitButton;
	public string SceneName;
	public bool LoadASync;

	public void Clicked() {
		if (this.IsExitButton) {
			Application.Quit();
		} else if (this.SceneName != null && !this.LoadASync) {
			SceneManager.LoadScene(this.SceneName);
		} else if (this.SceneName != null && this.LoadASync) {
			SceneManager.LoadSceneAsync(this.SceneName);
		}
	}
}
