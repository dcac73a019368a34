// Stand-in for UniRx's Unity bridges: UI events, async operations and text binding as observables.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UniRx
{
    public static class UnityUIComponentExtensions
    {
        public static IObservable<Unit> AsObservable(this UnityEvent unityEvent)
        {
            return Observable.Create<Unit>(o =>
            {
                UnityAction handler = () => o.OnNext(Unit.Default);
                unityEvent.AddListener(handler);
                return new Disposable(() => unityEvent.RemoveListener(handler));
            });
        }

        public static IObservable<T> AsObservable<T>(this UnityEvent<T> unityEvent)
        {
            return Observable.Create<T>(o =>
            {
                UnityAction<T> handler = o.OnNext;
                unityEvent.AddListener(handler);
                return new Disposable(() => unityEvent.RemoveListener(handler));
            });
        }

        public static IObservable<Unit> OnClickAsObservable(this Button button)
        {
            return button.onClick.AsObservable();
        }

        /// <summary>
        /// Subscribing gives only later changes, while UniRx's version first sends the toggle's
        /// current isOn.
        /// </summary>
        public static IObservable<bool> OnValueChangedAsObservable(this Toggle toggle)
        {
            return toggle.onValueChanged.AsObservable<bool>();
        }

        /// <summary>
        /// Only later edits come out, while UniRx's version first sends the field's current text.
        /// </summary>
        public static IObservable<string> OnValueChangedAsObservable(this InputField inputField)
        {
            return inputField.onValueChanged.AsObservable<string>();
        }

        public static IDisposable SubscribeToText(this IObservable<string> source, Text text)
        {
            return source.Subscribe(x => text.text = x);
        }

        // The operation comes out once, on the first frame that finds it done.
        public static IObservable<T> AsAsyncOperationObservable<T>(this T asyncOperation) where T : AsyncOperation
        {
            return Observable.Create<T>(o =>
            {
                IDisposable frames = null;
                frames = MainThreadDispatcher.EveryFrame(() =>
                {
                    if (asyncOperation.isDone)
                    {
                        frames.Dispose();
                        o.OnNext(asyncOperation);
                        o.OnCompleted();
                    }
                });
                return frames;
            });
        }
    }
}
