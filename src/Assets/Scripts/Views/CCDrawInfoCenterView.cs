/*
 * A single-message info popup: Init hides it and binds its first child Button to DoClose, DoInfo
 * makes it visible with the given text, and DoClose hides it again.
 */
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine;
using Vectrosity;
using DG.Tweening;
using Assets.Scripts.Comm;

namespace Assets.Scripts.Views
{
    public class CCDrawInfoCenterView : strange.extensions.mediation.impl.View
    {
        public Text contents;

        internal void Init()
        {
            gameObject.SetActive(false);

            // The true argument includes inactive children, which is needed because the object was
            // deactivated on the line above.
            var btn = GetComponentInChildren<Button>(true);
            btn.onClick.AddListener(DoClose);
        }

        internal void DoInfo(string message)
        {
            gameObject.SetActive(true);

            contents.text = message;
               
        }

        public void DoClose()
        {
            gameObject.SetActive(false);
        }
    }
}
