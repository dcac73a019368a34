/*
 * Shows and hides the about dialog by switching its backdrop and dialog objects together.
 * showDialog turns both on, onCloseButtonClicked turns both off, and Init does nothing.
 */
using UnityEngine;
using strange.extensions.mediation.impl;


namespace Assets.Scripts.Views
{
    public class CCAboutView : View
    {

        public GameObject dialogBgGameObject;
        public GameObject aboutDialogGameObject;

        public CCAboutView() { }

        internal void Init()
        {

        }

        public void showDialog()
        {
            dialogBgGameObject.SetActive(true);
            aboutDialogGameObject.SetActive(true);
        }

        public void onCloseButtonClicked()
        {
            dialogBgGameObject.SetActive(false);
            aboutDialogGameObject.SetActive(false);
        }
       
    }
}
