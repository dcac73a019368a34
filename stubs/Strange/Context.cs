// Stand-in for StrangeIoC's contexts: MVCSContext binds, mediates the views already in the scene, then launches.
using System;
using System.Collections.Generic;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace strange.extensions.context.api
{
    public enum ContextKeys
    {
        CONTEXT_VIEW
    }

    public interface IContext
    {
        void Launch();
    }
}

namespace strange.extensions.context.impl
{
    public class ContextView : MonoBehaviour
    {
        internal static readonly List<ContextView> all = new List<ContextView>();

        public IContext context { get; set; }

        public ContextView()
        {
            all.Add(this);
        }
    }

    public class MVCSContext : IContext
    {
        private static readonly List<MVCSContext> live = new List<MVCSContext>();

        public MonoBehaviour contextView { get; private set; }
        public IInjectionBinder injectionBinder { get; private set; }
        public MediationBinder mediationBinder { get; private set; }

        public ICommandBinder commandBinder
        {
            get { return injectionBinder.GetInstance<ICommandBinder>(); }
        }

        public MVCSContext(MonoBehaviour view)
        {
            contextView = view;
            live.RemoveAll(c => c.contextView == null);
            live.Add(this);
            injectionBinder = new InjectionBinder();
            mediationBinder = new MediationBinder();
            addCoreComponents();
            mapBindings();
            View.all.RemoveAll(v => v == null);
            foreach (View v in View.all.ToArray())
            {
                if (!v.registeredWithContext && v.gameObject != null && v.gameObject.activeInHierarchy && ContextOf(v) == this)
                {
                    // One view's failure is logged as its own Awake's would be; the others and Launch go on.
                    try
                    {
                        AddView(v);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
            Launch();
        }

        /// <summary>
        /// Binds only the injector itself, the context view and the command binder, unlike
        /// StrangeIoC's MVCSContext, which also binds its event dispatcher, mediation binder and
        /// sequencer, among others.
        /// </summary>
        protected virtual void addCoreComponents()
        {
            injectionBinder.Bind<IInjectionBinder>().ToValue(injectionBinder);
            injectionBinder.Bind(typeof(GameObject), ContextKeys.CONTEXT_VIEW).ToValue(contextView.gameObject);
            injectionBinder.Bind<ICommandBinder>().To<CommandBinder>().ToSingleton();
        }

        protected virtual void mapBindings()
        {
        }

        /// <summary>
        /// Empty in this stub, whereas StrangeIoC's MVCSContext dispatches ContextEvent.START here,
        /// so commands bound to START are not fired from this call.
        /// </summary>
        public virtual void Launch()
        {
        }

        // The view gets its own [Inject] members, then its bound mediator is added, injected and registered.
        public void AddView(View view)
        {
            view.registeredWithContext = true;
            injectionBinder.Inject(view, null);
            Type mediatorType = mediationBinder.MediatorOf(view.GetType());
            if (mediatorType == null)
            {
                return;
            }
            Mediator mediator = (Mediator)view.gameObject.AddComponent(mediatorType);
            injectionBinder.Inject(mediator, view);
            mediator.OnRegister();
        }

        // The context of the nearest ContextView above the view (null while that one has none yet);
        // a view with no ContextView above it belongs to the latest context.
        internal static MVCSContext ContextOf(View view)
        {
            live.RemoveAll(c => c.contextView == null);
            ContextView.all.RemoveAll(c => c == null);
            for (Transform t = view.transform; t != null; t = t.parent)
            {
                ContextView above = ContextView.all.Find(c => c.gameObject != null && c.transform == t);
                if (above != null)
                {
                    return live.FindLast(c => c.contextView == above);
                }
            }
            return live.Count > 0 ? live[live.Count - 1] : null;
        }
    }
}
