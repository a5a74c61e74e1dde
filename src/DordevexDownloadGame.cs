/*
 * Moves from a loader scene to nextScene, first making sure the Android expansion (OBB) data file
 * is present when SkipToNextScene is off. CheckDownload asks GooglePlayDownloader for the main OBB
 * path. If the path is found it loads the next scene; otherwise it starts the fetch and runs
 * loadLevel. loadLevel polls the path every half second, then loads the file through WWW while
 * driving ProgressBar, and loads the next scene only on success.
 */
using UnityEngine;

using System.IO;
using System.Collections;

public class DordevexDownloadGame : MonoBehaviour {

	public EnergyBar ProgressBar;
	public UnityEngine.UI.Text InfoText;
	public Texture2D background;
	
	public GUISkin mySkin;
	public string nextScene = "SceneMenu";

	public bool SkipToNextScene = true;

	string expPath;
	string logtxt;

	bool alreadyLogged = false;
	bool downloadStarted = false;

	string mainPath;

	void Start()
	{
		if (SkipToNextScene) {
			UnityEngine.SceneManagement.SceneManager.LoadScene(nextScene);

			return;
		} else {
			CheckDownload ();
		}
	}

	void CheckDownload()
	{
		expPath = GooglePlayDownloader.GetExpansionFilePath();
		mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
		if (mainPath != null) {	
			InfoText.text = "Found Data file. Loading...";		
			UnityEngine.SceneManagement.SceneManager.LoadScene(nextScene);
		} else {
			InfoText.text = "No Data File Found. Downloading....";		
			GooglePlayDownloader.FetchOBB();
			
			// Start patching our game data
			StartCoroutine(loadLevel());
		}		
	}
	
	// This is who downloads the game resource files if our apk can not find them.
	protected IEnumerator loadLevel (  )
	{
		do {
			yield return new WaitForSeconds(0.5f);
			// The loop has no limit and keeps polling until a path appears.
			mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
			InfoText.text = "Waiting for mainPath " + mainPath;	
			Debug.Log("waiting mainPath "+mainPath);
		} while ( mainPath == null );
		
		if ( ! downloadStarted ) {
			downloadStarted = true;
			string uri = "file://" + mainPath;
			InfoText.text = "downloading " + uri;			
			Debug.Log("downloading " + uri);
			WWW www = WWW.LoadFromCacheOrDownload(uri, 0);
			
				while(!www.isDone){

					// Progress from 0 to 1 becomes a whole percentage, so 0.425 gives 42.
					ProgressBar.valueCurrent = (int)(www.progress * 100);
					yield return null;
				}
	
			// On an error the scene does not change and the message stays on screen.
			if(!string.IsNullOrEmpty(www.error)) {
				InfoText.text = "wwww error " + www.error;					
				Debug.LogError("wwww error " + www.error);
			} else {				
				UnityEngine.SceneManagement.SceneManager.LoadScene(nextScene);
			}
		}
	}
}
