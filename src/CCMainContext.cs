/*
 * Sets up the StrangeIoC context for the main scene and starts it with a single MS_Main_Init
 * signal. It swaps in SignalCommandBinder so that signal can be bound to CCMainCommand.
 * mapBindings pairs the main-scene views with their mediators and registers the shared data and
 * info signals. Launch dispatches the init signal after these bindings exist.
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

public class CCMainContext : MVCSContext
{
    public CCMainContext(MonoBehaviour contextView) : base(contextView)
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
        // Once() removes the binding after CCMainCommand first runs. The binding also makes
        // MS_Main_Init resolvable for Launch.
        commandBinder.Bind<MS_Main_Init>().To<CCMainCommand>().Once();
        mediationBinder.Bind<CCFactoryMapDBView>().To<CCFactoryMapDBMediator>();
        mediationBinder.Bind<CCInfoCenterView>().To<CCInfoCenterMediator>();
        mediationBinder.Bind<CCLocalDataView>().To<CCLocalDataMediator>();
        mediationBinder.Bind<CCUITotalOrderView>().To<CCUITotalOrderMediator>();
        // CCUISaveView and CCOrderPriceView are also bound in CCContext; each context keeps its
        // own bindings, so a view gets a mediator from whichever context it registers with.
        mediationBinder.Bind<CCUISaveView>().To<CCUISaveMediator>();
        mediationBinder.Bind<CCOrderPriceView>().To<CCOrderPriceMediator>();
        mediationBinder.Bind<CCMapDBView>().To<CCMapDBMediator>();
        mediationBinder.Bind<CCMapsMgrView>().To<CCMapsMgrMediator>();
        mediationBinder.Bind<CCProjectDBView>().To<CCProjectDBMediator>();
        mediationBinder.Bind<CCProjectsMgrView>().To<CCProjectsMgrMediator>();
        
        mediationBinder.Bind<CCMainOrderListView>().To<CCMainOrderListMediator>();
        mediationBinder.Bind<CCMainView>().To<CCMainMediator>();
        mediationBinder.Bind<CCMainRenameView>().To<CCMainRenameMediator>();
        mediationBinder.Bind<CCMainMoveToView>().To<CCMainMoveToMediator>();
        mediationBinder.Bind<CCOrderListView>().To<CCOrderListMediator>();
        
        // These signals are singletons so that every mediator or command injecting, for example,
        // MS_Main_DataLoad listens on and dispatches through the same instance.
        injectionBinder.Bind<MS_Main_DataLoad>().ToSingleton();
        injectionBinder.Bind<MS_Main_RemotoDataLoad>().ToSingleton();
        injectionBinder.Bind<MS_Main_DataFilter>().ToSingleton();
        injectionBinder.Bind<MS_Main_ProjectDataLoad>().ToSingleton();
        injectionBinder.Bind<MS_Main_ProjectDataFilter>().ToSingleton();

        injectionBinder.Bind<MS_Main_Info>().ToSingleton();
        injectionBinder.Bind<MS_Main_ClearDate>().ToSingleton();
    }    
}
