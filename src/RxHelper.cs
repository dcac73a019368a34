/*
 * Holds UniRx helpers: a lazily created singleton that logs mouse click bursts and UI control
 * events, and a loader that wraps Resources loading in an observable. The loader runs either
 * asynchronously or synchronously on the main thread.
 */
using System;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class RxHelper
{
    private static RxHelper rxHelper;

    private RxHelper()
    {
        
    }

    public static RxHelper GetInstance()
    {
        if (rxHelper == null)
            rxHelper = new RxHelper();
        return rxHelper;
    }

    public void DoClick()
    {
        // 捕获鼠标左击操作(包含鼠标双击事件)
        var clickStream = Observable.EveryUpdate().Where(t => Input.GetMouseButtonDown(0));

        // Throttle emits once the mouse has been quiet for 250 ms, and Buffer uses that signal to
        // close each list. Clicks 100 ms apart form one list of two, while clicks 300 ms apart
        // form two lists of one.
        var multiClickStreams = clickStream
            .Buffer(clickStream.Throttle(TimeSpan.FromMilliseconds(250)));

        multiClickStreams
            .Where(item =>
            {
                return item.Count > 2;
            })
            .Subscribe(xs => Debug.Log("Double Click  count" + xs.Count));

        multiClickStreams
            .Where(item => item.Count == 1)
            .Subscribe(item => Debug.Log("Signal Click"));
    }

    public void DoUGui(Button _button, Toggle _toggle, InputField _inputField, Text _text)
    {
        //绑定button
        _button.OnClickAsObservable().Subscribe(_ =>
        {
            Debug.Log("Click");
        });

        //绑定Toggle
        _toggle.OnValueChangedAsObservable().Subscribe(on =>
        {
            Debug.Log("toggle is " + on);
        });

        //接收输入框的字符串
        _inputField.OnValueChangedAsObservable().Subscribe(inputText =>
        {
            Debug.Log("Input Text: " + inputText);
        });

        //将输入字符串绑定在Text控件上
        _inputField.OnValueChangedAsObservable().SubscribeToText(_text);
    }

    public UniRx.IObservable<T> LoadPrefabFromResObservable<T>(string assetName, bool isAsync = true) where T : UnityEngine.Object
    {
        if (isAsync)
        {
            return Resources.LoadAsync<T>(assetName).AsAsyncOperationObservable()
                .Select(resourceRequest => resourceRequest.asset)
                .OfType<UnityEngine.Object, T>();
        }
        else
        {
            return Observable.Start(() => Resources.Load<T>(assetName), Scheduler.MainThread);
        }
    }
}
