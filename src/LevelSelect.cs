/*
 * Loads scenes by build index, through the LoadingScene progress screen on the "LoadMain" object
 * when it is present and directly otherwise. PreLevel and NextLevel step one index back or forward
 * from the active scene, so NextLevel in scene 2 loads scene 3.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;

public class LevelSelect : MonoBehaviour
{
	private GameObject loadAsync;
	void Awake ()
	{
		loadAsync = GameObject.Find ("LoadMain");
	}

	public void JumpLevel (int _level)
	{
		// Looked up again on every call, so the result found in Awake is never relied on.
		loadAsync = GameObject.Find ("LoadMain");
		if (loadAsync == null) {
			Debug.LogError ("Not Find LoadMain");
			//显示加载当前场景
			SceneManager.LoadScene (_level);
		} else {
			Canvas _canvas = loadAsync.GetComponent <Canvas> ();
			_canvas.enabled = true;

			LoadingScene scene = loadAsync.GetComponent<LoadingScene> ();
			scene.LoaderScene (_level);
		}

	}

	public void PreLevel ()
	{
		int level = SceneManager.GetActiveScene ().buildIndex - 1;
		JumpLevel (level);
	}

	public void NextLevel ()
	{
		int level = SceneManager.GetActiveScene ().buildIndex + 1;
		JumpLevel (level);
	}
}
