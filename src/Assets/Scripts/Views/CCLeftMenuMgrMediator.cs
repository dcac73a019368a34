/*
 * Initialises CCLeftMenuMgrView on registration and, whenever MS_ResetDrawTool is dispatched, has
 * the view return every draw-tool button image to white.
 */
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine;
using Vectrosity;
using DG.Tweening;

namespace Assets.Scripts.Views
{
    public class CCLeftMenuMgrMediator : strange.extensions.mediation.impl.Mediator
    {
        [Inject]
        public CCLeftMenuMgrView ccLeftMenuMgrView { get; set; }

        [Inject]
        public Assets.Scripts.Signals.MS_ResetDrawTool ms_ResetDrawTool { get; set; }

        public override void OnRegister()
        {
            ccLeftMenuMgrView.Init();
            ms_ResetDrawTool.AddListener(DoResetDrawTool);

        }

        void DoResetDrawTool()
        {
            ccLeftMenuMgrView.ResetDrawTool();
        }

    }
}
