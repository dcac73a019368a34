/*
 * Base class for the edit panels. Init wires the two buttons and each subclass supplies Submit.
 * Both buttons end by sliding the panel off the right edge and hiding it and the shared
 * background. Number and Pick are the panels' only way of turning input text into values.
 */
using System;
using Assets.Scripts.Comm;
using DG.Tweening;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// What the edit panels share: submit and cancel buttons, closing, and reading their fields.
    /// </summary>
    public abstract class CCUIPanelView : View
    {
        public Button SubmitBtn;
        public Button CancelBtn;

        /// <summary>
        /// Call once per panel: each call adds another listener, so a second call would send every
        /// edit twice.
        /// </summary>
        internal void Init()
        {
            SubmitBtn.onClick.AddListener(OnSubmitButtonClick);
            CancelBtn.onClick.AddListener(OnCancelButtonClick);
        }

        public void OnSubmitButtonClick()
        {
            // Return reaches every panel: only the open one sends its edit.
            if (!gameObject.activeSelf)
                return;
            Submit();
            // Submit runs while the panel is still active, then the close step below hides it; an
            // exception in Submit skips the close.
            OnCancelButtonClick();
        }

        public void OnCancelButtonClick()
        {
            if (!gameObject.activeSelf)
                return;
            RectTransform rect = GetComponent<RectTransform>();
            // The target x lies past the right screen edge: a panel 400 wide on a screen 1920 wide
            // heads for 1920 + 200 + 10 = 2130 over 0.5 seconds.
            rect.DOMoveX(Screen.width + rect.sizeDelta.x * 0.5f + 10, 0.5f);
            gameObject.SetActive(false);
            VirtualCCHelper.BackgroundObject.SetActive(false);
        }

        protected abstract void Submit();

        protected static float Number(InputField field)
        {
            // float.Parse uses the current culture and throws on empty or non-numeric text, which
            // stops Submit before any dispatch.
            return float.Parse(field.text);
        }

        protected static T Pick<T>(InputField field)
        {
            // Accepts a member name or a number, matches case-sensitively, and throws on any other
            // text.
            return (T)Enum.Parse(typeof(T), field.text);
        }
    }
}
