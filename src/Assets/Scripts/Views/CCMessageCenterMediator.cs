/*
 * Initialises CCMessageCenterView on registration and passes each MS_Message string to its
 * DoMessage, which numbers, timestamps and lists it.
 */
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine;
using Assets.Scripts.Comm;

namespace Assets.Scripts.Views
{
    public class CCMessageCenterMediator : strange.extensions.mediation.impl.Mediator
    {
        [Inject]
        public CCMessageCenterView ccMessageCenterView { get; set; }
        [Inject]
        public Assets.Scripts.Signals.MS_CommandCtr ms_Create { get; set; }
        [Inject]
        public Assets.Scripts.Signals.MS_Message ms_Message { get; set; }

        public override void OnRegister()
        {
            // Init must come before the subscription because DoMessage relies on the list, title
            // text and prefab that Init prepares.
            ccMessageCenterView.Init();
            ms_Message.AddListener(DoSendMessage);
        }

        void DoSendMessage(string message)
        {
            ccMessageCenterView.DoMessage(message);
        }
    }
}
