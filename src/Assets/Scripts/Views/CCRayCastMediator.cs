/*
 * Relays the scene click view's two outputs to application signals: a double click on the selected
 * object becomes MS_DoubleClicked, and a click on one of the listed named value objects becomes
 * MS_autoModi carrying that object's name. OnRegister runs the view's Init before subscribing.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Assets.Scripts.Comm;
using strange.extensions.signal.impl;
using Assets.Scripts.Signals;

namespace Assets.Scripts.Views
{
    public class CCRayCastMediator : Mediator
    {
        [Inject] public CCRayCastView ccRayCastView { get; set; }
        [Inject] public MS_AutoModi ms_autoModi { get; set; }
        [Inject] public MS_DoubleClicked ms_DoubleClicked { get; set; }

        public override void OnRegister()
        {
            ccRayCastView.Init();
            ccRayCastView.AudoModiSignal.AddListener(DoAutoModi);
            ccRayCastView.DoubleSignal.AddListener(DoDoubleClicked);
        }

        private void DoDoubleClicked()
        {
            ms_DoubleClicked.Dispatch();
        }

        private void DoAutoModi(string _name)
        {
            ms_autoModi.Dispatch(_name);
        }
    }
}
