/*
 * Connects the background view to the main signals: after Init, the view's two signals are
 * subscribed with the Dispatch methods of MS_BackgroundClicked and MS_Return.
 */
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Relays the background's click and return as MS_BackgroundClicked and MS_Return.
    /// </summary>
    public class CCUIBackgroundMediator : Mediator
    {
        [Inject]
        public CCUIBackgroundView ccUIBackgroundView { get; set; }

        [Inject]
        public MS_BackgroundClicked ms_BackgroundClicked { get; set; }

        [Inject]
        public MS_Return ms_Return { get; set; }

        public override void OnRegister()
        {
            ccUIBackgroundView.Init();
            // Passing Dispatch as the listener forwards each event with no handler in between.
            ccUIBackgroundView.BackgroundClickSignal.AddListener(ms_BackgroundClicked.Dispatch);
            ccUIBackgroundView.ReturnSignal.AddListener(ms_Return.Dispatch);
        }
    }
}
