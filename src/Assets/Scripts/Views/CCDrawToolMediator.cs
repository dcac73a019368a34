/*
 * Calls CCDrawToolView.Init once the mediator is registered; it subscribes to no signals, so the
 * view then runs on its own button clicks.
 */
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine;
using DG.Tweening;


namespace Assets.Scripts.Views
{
    public class CCDrawToolMediator : strange.extensions.mediation.impl.Mediator
    {
        [Inject]
        public CCDrawToolView ccDrawToolView { get; set; }

        public override void OnRegister()
        {
            ccDrawToolView.Init();
        }
    }
}
