/*
 * Sets up the StrangeIoC context for the login scene. It replaces the default command binder with
 * SignalCommandBinder, binds MS_Main_Init to CCMainCommand for a single run, and dispatches that
 * signal from Launch.
 */
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using strange.extensions.signal.impl;
using strange.framework.api;
using strange.framework.impl;
using UnityEngine;
using Assets.Scripts.Controllers;
using Assets.Scripts.Model;
using Assets.Scripts.Service;
using Assets.Scripts.Views;
using Assets.Scripts.Signals;

public class CCLoginContext : MVCSContext
{
    public CCLoginContext(MonoBehaviour contextView) : base(contextView)
    {

    }

    protected override void addCoreComponents()
    {
        base.addCoreComponents();
        injectionBinder.Unbind<ICommandBinder>();
        injectionBinder.Bind<ICommandBinder>().To<SignalCommandBinder>().ToSingleton();
    }

    public override void Launch()
    {
        base.Launch();
        Signal initSignal = injectionBinder.GetInstance<MS_Main_Init>();
        initSignal.Dispatch();
    }
    protected override void mapBindings()
    {
        base.mapBindings();
        // The Once() binding also makes MS_Main_Init injectable as a singleton, which Launch
        // depends on when it calls GetInstance.
        commandBinder.Bind<MS_Main_Init>().To<CCMainCommand>().Once();
    }    
}
