/*
 * Shows an async scene load as a fill bar and a percentage, holding scene activation until the
 * displayed value reaches 100.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class LoadingScene : MonoBehaviour
{
    //进度条
    public Image processBar;
    //"1%"对象
    public GameObject infoObject;
    //"1%"显示文本
    private Text info;
    //加载状态
    private AsyncOperation async;
    //当前进度值
    private uint _nowprocess;

    void Start()
    {
        _nowprocess = 0;
        Canvas _canvas = GetComponent<Canvas> ();
		_canvas.enabled = false;
        info = infoObject.GetComponent<Text>();
    }

	public void LoaderScene (int id)
	{
		StartCoroutine(loadScene(id));
	}

	public void LoaderScene (string name)
	{
		StartCoroutine(loadScene(name));

	}
    private IEnumerator loadScene(int id)
    {

        async = SceneManager.LoadSceneAsync(id);
        // With activation disallowed, Unity's progress stops at 0.9, which Update treats as
        // complete.
        async.allowSceneActivation = false;
        yield return async;

    }

    private IEnumerator loadScene(string name)
    {

        async = SceneManager.LoadSceneAsync(name);
        async.allowSceneActivation = false;
        yield return async;

    }

    void Update()
    {
        if (async == null)
        {
            return;
        }

        //数值0 - 100
        uint nowProgress;
        if (async.progress < 0.9f)
        {
            nowProgress = (uint)(async.progress * 100);
        }
        else
        {
            nowProgress = 100;
        }
        // The displayed value climbs by 4 per frame toward the target and can pass it by up to 3;
        // for example, target 37 stops at 40. Starting from 0, it always lands exactly on 100
        // after 25 steps.
        if (_nowprocess < nowProgress)
        {
            _nowprocess += 4;
        }
        //设置加载进度
        processBar.fillAmount = (float)_nowprocess / 100;
        //显示当前进度文本
        info.text = "加载进度：" + _nowprocess + "%";

        if (_nowprocess == 100)
        {
            // Activation is allowed only once the bar shows 100.
            async.allowSceneActivation = true;
        }
    }
}
