/*
 * Sets up the StrangeIoC context for the drawing scene and starts it with a single initialisation
 * signal. The framework calls addCoreComponents first, then mapBindings, and Launch last.
 * addCoreComponents swaps in a signal-aware command binder, and mapBindings relies on it to tie
 * signal types to commands. mapBindings also registers shared signal instances and pairs each view
 * type with the mediator created for it. Launch then fires MS_Init, whose command is bound to run
 * only once.
 */
using Assets.Scripts.Controllers;
using Assets.Scripts.Model;
using Assets.Scripts.Service;
using Assets.Scripts.Signals;
using Assets.Scripts.Views;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using strange.extensions.signal.impl;
using strange.framework.api;
using strange.framework.impl;
using UnityEngine;


public class CCContext : MVCSContext
{


    public CCContext(MonoBehaviour contextView) : base(contextView)
    {
        
    }

    /// <summary>
    /// Runs before mapBindings, so commandBinder is already the SignalCommandBinder by the time
    /// mapController binds signal types to commands.
    /// </summary>
    protected override void addCoreComponents()
    {
        base.addCoreComponents();
        // The base call has already bound ICommandBinder to its default binder, so that binding is
        // removed first and the next line's binding becomes the only one.
        injectionBinder.Unbind<ICommandBinder>();
        injectionBinder.Bind<ICommandBinder>().To<SignalCommandBinder>().ToSingleton();
    }

    /// <summary>
    /// Runs after every binding is mapped, so MS_Init can be resolved and already has CCInitCommand
    /// attached.
    /// </summary>
    public override void Launch()
    {
        base.Launch();
        // MS_Init is not bound in mapModel; SignalCommandBinder binds a signal type as an
        // injectable singleton when it is command-bound. That lets GetInstance return the same
        // instance the command listens on.
        Signal initSignal = injectionBinder.GetInstance<MS_Init>();
        // Dispatching runs CCInitCommand. Because of Once(), a second dispatch of MS_Init would
        // not run it again.
        initSignal.Dispatch();
        Debug.Log("Launch");
    }

    protected override void mapBindings()
    {
        base.mapBindings();
        // Model signals are bound before views and commands so that mediators and commands created
        // later can inject them.
        mapModel();
        mapView();
        mapController();
        Debug.Log("mapBindings");
    }

    private void mapController()
    {
        // Bound without Once(), so CmdRenderSolraTro runs on every dispatch of
        // MS_Draw_RenderSolraTro.
        commandBinder.Bind<MS_Draw_RenderSolraTro>().To<CmdRenderSolraTro>();
        // Once() drops this binding after its first execution, so the initialisation command can
        // run only a single time per context.
        commandBinder.Bind<MS_Init>().To<CCInitCommand>().Once();
    }

    private void mapView()
    {
        // When a view of the left-hand type registers with this context, the framework creates the
        // paired mediator and injects it. A view type with no entry here gets no mediator.
        mediationBinder.Bind<CCBarView>().To<CCBarMediator>();
        mediationBinder.Bind<CCArcBarView>().To<CCArcBarMediator>();
        mediationBinder.Bind<CCDrawInfoCenterView>().To<CCDrawInfoCenterMediator>();
        mediationBinder.Bind<CCCenterView>().To<CCCenterMediator>();
        mediationBinder.Bind<CCMessageCenterView>().To<CCMessageCenterMediator>();
        mediationBinder.Bind<CCDrawToolView>().To<CCDrawToolMediator>();
        mediationBinder.Bind<CCModificationMgrView>().To<CCModificationMgrMediator>();
        mediationBinder.Bind<CCShowModeView>().To<CCShowModeMediator>();
        mediationBinder.Bind<CCCaptureCameraView>().To<CCCaptureCameraViewMediator>();
        mediationBinder.Bind<CCLeftMenuMgrView>().To<CCLeftMenuMgrMediator>();

        mediationBinder.Bind<CCOpeEleView>().To<CCOpeEleMediator>();
        mediationBinder.Bind<CCRayCastView>().To<CCRayCastMediator>();
        mediationBinder.Bind<CCOpeEleFrameView>().To<CCOpeEleFrameMediator>();
        mediationBinder.Bind<CCOpeEleBarView>().To<CCOpeEleBarMediator>();
        mediationBinder.Bind<CCOpeEleGlassView>().To<CCOpeEleGlassMediator>();
        mediationBinder.Bind<CCOpeEleFlyScreenView>().To<CCOpeEleFlyScreenMediator>();
        mediationBinder.Bind<CCOpeEleGlassLeafView>().To<CCOpeEleGlassLeafMediator>();
        mediationBinder.Bind<CCOpeEleScreenLeafView>().To<CCOpeEleScreenLeafMediator>();
        mediationBinder.Bind<CCOpeEleDoubleGlassLeafView>().To<CCOpeEleDoubleGlassLeafMediator>();
        mediationBinder.Bind<CCOpeEleDoubleScreenLeafView>().To<CCOpeEleDoubleScreenLeafMediator>();
        mediationBinder.Bind<CCOpeEleGlassSashView>().To<CCOpeEleGlassSashMediator>();
        mediationBinder.Bind<CCOpeEleScreenSashView>().To<CCOpeEleScreenSashMediator>();
        mediationBinder.Bind<CCOpeEleGlassFoldLeafView>().To<CCOpeEleGlassFoldLeafMediator>();      
        mediationBinder.Bind<CCOpeEleLeafInLeafView>().To<CCOpeEleLeafInLeafMediator>();
        mediationBinder.Bind<CCOpeEleUniformGlassView>().To<CCOpeEleUniformGlassMediator>();
        mediationBinder.Bind<CCOpeEleUniformView>().To<CCOpeEleUniformMediator>();
        mediationBinder.Bind<CCOpeEleSecurityFrameView>().To<CCOpeEleSecurityFrameMediator>();


        mediationBinder.Bind<CCUIBaseSashView>().To<CCUIBaseSashMediator>();

        mediationBinder.Bind<CCUIWallView>().To<CCUIWallMediator>();
        mediationBinder.Bind<CCUIFrameView>().To<CCUIFrameMediator>();
        mediationBinder.Bind<CCUIFrameBEWView>().To<CCUIFrameBEWMediator>();
        mediationBinder.Bind<CCUIFrameTRView>().To<CCUIFrameTRMediator>();
        mediationBinder.Bind<CCUIFrameSAView>().To<CCUIFrameSAMediator>();
        mediationBinder.Bind<CCUIFrameCAView>().To<CCUIFrameCAMediator>();
        mediationBinder.Bind<CCUIFrameCASView>().To<CCUIFrameCASMediator>();

        mediationBinder.Bind<CCUIFrameAncillaryView>().To<CCUIFrameAncillaryMediator>();
        mediationBinder.Bind<CCUIFrameBEWAncillaryView>().To<CCUIFrameBEWAncillaryMediator>();
        mediationBinder.Bind<CCUIFrameTRAncillaryView>().To<CCUIFrameTRAncillaryMediator>();
        mediationBinder.Bind<CCUIFrameSAAncillaryView>().To<CCUIFrameSAAncillaryMediator>();
        mediationBinder.Bind<CCUIFrameCAAncillaryView>().To<CCUIFrameCAAncillaryMediator>();
        mediationBinder.Bind<CCUIFrameCASAncillaryView>().To<CCUIFrameCASAncillaryMediator>();

        mediationBinder.Bind<CCUILeafInLeafView>().To<CCUILeafInLeafMediator>();
        mediationBinder.Bind<CCUIJoinBarView>().To<CCUIJoinBarMediator>();
        mediationBinder.Bind<CCUICornerBarGroupView>().To<CCUICornerBarGroupMediator>();
        mediationBinder.Bind<CCUIFrameAView>().To<CCUIFrameAMediator>();
        mediationBinder.Bind<CCUIFrameUCView>().To<CCUIFrameUCMediator>();
        mediationBinder.Bind<CCUIGlassView>().To<CCUIGlassMediator>();
        mediationBinder.Bind<CCUIFrameTFView>().To<CCUIFrameTFMediator>();
        mediationBinder.Bind<CCUISecurityFrameView>().To<CCUISecurityFrameMediator>();
        mediationBinder.Bind<CCUIBarView>().To<CCUIBarMediator>();
        mediationBinder.Bind<CCUILeafView>().To<CCUILeafMediator>();
        mediationBinder.Bind<CCUIDoubleLeafView>().To<CCUIDoubleLeafMediator>();
        mediationBinder.Bind<CCUILocalDBView>().To<CCUILocalDBMediator>();
        mediationBinder.Bind<CCUISaveView>().To<CCUISaveMediator>();
        mediationBinder.Bind<CCOrderPriceView>().To<CCOrderPriceMediator>();
        mediationBinder.Bind<CCUIFoldLeafView>().To<CCUIFoldLeafMediator>();

        mediationBinder.Bind<CCUIBarAncillaryView>().To<CCUIBarAncillaryMediator>();
        mediationBinder.Bind<CCUIBackgroundView>().To<CCUIBackgroundMediator>();        
        mediationBinder.Bind<CCVersionUpdateView>().To<CCVersionUpdateMediator>();
    }

    private void mapModel()
    {
        // ToSingleton makes every mediator and command that injects one of these signals share one
        // instance. Without it, each injection would get its own signal, and a Dispatch in one
        // place would reach none of the listeners added elsewhere.
        injectionBinder.Bind<MS_CommandCtr>().ToSingleton();
        injectionBinder.Bind<MS_UpdateBar>().ToSingleton();
        injectionBinder.Bind<MS_UpdateLeaf>().ToSingleton();
        injectionBinder.Bind<MS_LoadModel>().ToSingleton();
        injectionBinder.Bind<MS_Message>().ToSingleton();
        injectionBinder.Bind<MS_AutoModi>().ToSingleton();
        injectionBinder.Bind<MS_ResetDrawTool>().ToSingleton();
        injectionBinder.Bind<MS_DoubleClicked>().ToSingleton();
        injectionBinder.Bind<MS_BackgroundClicked>().ToSingleton();
        injectionBinder.Bind<MS_Return>().ToSingleton();
        injectionBinder.Bind<MS_Draw_Info>().ToSingleton();
    }
}
