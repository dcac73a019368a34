/*
 * Bridges the MS_Draw_Info signal to CCDrawInfoCenterView: on registration it prepares the view,
 * then forwards each dispatched message string to the view's DoInfo, which shows the panel with
 * that text.
 */
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine;
using Vectrosity;
using DG.Tweening;
using Assets.Scripts.Comm;

namespace Assets.Scripts.Views
{
    public class CCDrawInfoCenterMediator : strange.extensions.mediation.impl.Mediator
    {
        [Inject]
        public CCDrawInfoCenterView ccInfoCenterView { get; set; }
        [Inject]
        public Assets.Scripts.Signals.MS_Draw_Info ms_Draw_Info { get; set; }

        public override void OnRegister()
        {
            // Init runs before subscribing so the panel is already hidden and its close button
            // wired when the first message arrives.
            ccInfoCenterView.Init();
            ms_Draw_Info.AddListener(DoInfo);
        }

        void DoInfo(string message)
        {
            ccInfoCenterView.DoInfo(message);
        }
    }
}
