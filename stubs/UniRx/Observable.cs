// Stand-in for UniRx: its own observable interfaces and the operators src calls, timed on the player's frames.
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;

namespace UniRx
{
    public interface IObservable<T>
    {
        IDisposable Subscribe(IObserver<T> observer);
    }

    public interface IObserver<T>
    {
        void OnNext(T value);
        void OnError(Exception error);
        void OnCompleted();
    }

    public struct Unit
    {
        public static readonly Unit Default = new Unit();
    }

    internal class Disposable : IDisposable
    {
        private Action dispose;

        public Disposable(Action dispose)
        {
            this.dispose = dispose;
        }

        public void Dispose()
        {
            Action d = dispose;
            dispose = null;
            if (d != null)
            {
                d();
            }
        }
    }

    internal class AnonymousObservable<T> : IObservable<T>
    {
        private readonly Func<IObserver<T>, IDisposable> subscribe;

        public AnonymousObservable(Func<IObserver<T>, IDisposable> subscribe)
        {
            this.subscribe = subscribe;
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            return subscribe(observer) ?? new Disposable(null);
        }
    }

    // Stops after the first error or completion; an error with no handler is thrown, as UniRx does.
    internal class AnonymousObserver<T> : IObserver<T>
    {
        private readonly Action<T> onNext;
        private readonly Action<Exception> onError;
        private readonly Action onCompleted;
        private bool stopped;

        public AnonymousObserver(Action<T> onNext, Action<Exception> onError, Action onCompleted)
        {
            this.onNext = onNext;
            this.onError = onError;
            this.onCompleted = onCompleted;
        }

        public void OnNext(T value)
        {
            if (!stopped && onNext != null)
            {
                onNext(value);
            }
        }

        public void OnError(Exception error)
        {
            if (stopped)
            {
                return;
            }
            stopped = true;
            if (onError == null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
            onError(error);
        }

        public void OnCompleted()
        {
            if (stopped)
            {
                return;
            }
            stopped = true;
            if (onCompleted != null)
            {
                onCompleted();
            }
        }
    }

    public static class Observable
    {
        internal static IObservable<T> Create<T>(Func<IObserver<T>, IDisposable> subscribe)
        {
            return new AnonymousObservable<T>(subscribe);
        }

        internal static IDisposable Relay<T, TResult>(IObservable<T> source, IObserver<TResult> observer, Action<T> onNext)
        {
            return source.Subscribe(new AnonymousObserver<T>(onNext, observer.OnError, observer.OnCompleted));
        }

        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext)
        {
            return source.Subscribe(new AnonymousObserver<T>(onNext, null, null));
        }

        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Action<Exception> onError)
        {
            return source.Subscribe(new AnonymousObserver<T>(onNext, onError, null));
        }

        public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate)
        {
            return Create<T>(o => Relay<T, T>(source, o, x =>
            {
                // A predicate that throws is not caught here. The exception goes back out through
                // the source's OnNext, while UniRx's Where sends it to OnError.
                if (predicate(x))
                {
                    o.OnNext(x);
                }
            }));
        }

        public static IObservable<TResult> Select<T, TResult>(this IObservable<T> source, Func<T, TResult> selector)
        {
            // A selector that throws likewise escapes through the source's OnNext, instead of
            // reaching OnError as it does in UniRx.
            return Create<TResult>(o => Relay(source, o, x => o.OnNext(selector(x))));
        }

        public static IObservable<TResult> OfType<T, TResult>(this IObservable<T> source)
        {
            return Create<TResult>(o => Relay<T, TResult>(source, o, x =>
            {
                if (x is TResult result)
                {
                    o.OnNext(result);
                }
            }));
        }

        // An error of the given type goes to errorAction and ends the sequence quietly.
        public static IObservable<T> CatchIgnore<T, TException>(this IObservable<T> source, Action<TException> errorAction) where TException : Exception
        {
            return Create<T>(o => source.Subscribe(new AnonymousObserver<T>(o.OnNext, e =>
            {
                if (e is TException ex)
                {
                    errorAction(ex);
                    o.OnCompleted();
                }
                else
                {
                    o.OnError(e);
                }
            }, o.OnCompleted)));
        }

        // Each time the boundary fires, the values gathered since the last one come out as a list.
        public static IObservable<IList<T>> Buffer<T, TWindowBoundary>(this IObservable<T> source, IObservable<TWindowBoundary> windowBoundaries)
        {
            return Create<IList<T>>(o =>
            {
                List<T> list = new List<T>();
                // When the source completes, the values gathered since the last boundary are
                // dropped and only OnCompleted goes on, while UniRx's Buffer first sends them as a
                // last list.
                IDisposable values = Relay(source, o, x => list.Add(x));
                IDisposable boundaries = Relay(windowBoundaries, o, _ =>
                {
                    List<T> full = list;
                    list = new List<T>();
                    o.OnNext(full);
                });
                return new Disposable(() =>
                {
                    values.Dispose();
                    boundaries.Dispose();
                });
            });
        }

        // A value comes out once dueTime passes with no newer value.
        public static IObservable<T> Throttle<T>(this IObservable<T> source, TimeSpan dueTime)
        {
            return Create<T>(o =>
            {
                int id = 0;
                IDisposable pending = null;
                IDisposable values = source.Subscribe(new AnonymousObserver<T>(x =>
                {
                    int current = ++id;
                    if (pending != null)
                    {
                        pending.Dispose();
                    }
                    pending = MainThreadDispatcher.Schedule((float)dueTime.TotalSeconds, () =>
                    {
                        if (current == id)
                        {
                            o.OnNext(x);
                        }
                    });
                }, o.OnError, o.OnCompleted));
                return new Disposable(() =>
                {
                    values.Dispose();
                    if (pending != null)
                    {
                        pending.Dispose();
                    }
                });
            });
        }

        public static IObservable<long> Timer(TimeSpan dueTime)
        {
            return Create<long>(o => MainThreadDispatcher.Schedule((float)dueTime.TotalSeconds, () =>
            {
                o.OnNext(0L);
                o.OnCompleted();
            }));
        }

        public static IObservable<long> EveryUpdate()
        {
            return Create<long>(o =>
            {
                long count = 0;
                return MainThreadDispatcher.EveryFrame(() => o.OnNext(count++));
            });
        }

        // Without a scheduler the function runs on a worker thread, as UniRx's Start does.
        public static IObservable<T> Start<T>(Func<T> function)
        {
            return Create<T>(o =>
            {
                Task.Run(() => Run(function, o));
                return null;
            });
        }

        public static IObservable<T> Start<T>(Func<T> function, IScheduler scheduler)
        {
            return Create<T>(o => scheduler.Schedule(() => Run(function, o)));
        }

        private static void Run<T>(Func<T> function, IObserver<T> o)
        {
            T result;
            try
            {
                result = function();
            }
            catch (Exception e)
            {
                o.OnError(e);
                return;
            }
            o.OnNext(result);
            o.OnCompleted();
        }

        public static IObservable<T> ObserveOnMainThread<T>(this IObservable<T> source)
        {
            return Create<T>(o =>
            {
                return source.Subscribe(new AnonymousObserver<T>(
                    x => MainThreadDispatcher.Post(() => o.OnNext(x)),
                    e => MainThreadDispatcher.Post(() => o.OnError(e)),
                    () => MainThreadDispatcher.Post(o.OnCompleted)));
            });
        }
    }
}
