/*
 * Sends every info-signal message to the popup view, which shows it. OnRegister first calls the
 * view's Init, which hides the popup and wires its close button.
 */
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    public class CCInfoCenterMediator : Mediator
    {
        [Inject]
        public CCInfoCenterView ccInfoCenterView { get; set; }
        [Inject]
        public MS_Main_Info ms_Main_Info { get; set; }


        public CCInfoCenterMediator() { }

        public override void OnRegister()
        {
            ccInfoCenterView.Init();
            ms_Main_Info.AddListener(DoInfo);
        }

        private void DoInfo(string message)
        {
            ccInfoCenterView.DoInfo(message);
        }
    }
}
