/*
 * Keeps a running message log with a one-line title and an expandable full panel. Init caches the
 * title Text, open button and item prefab, and shrinks FullPanel to near zero; DoClick toggles the
 * panel between full and near-zero scale and swaps the button label. DoMessage numbers and
 * timestamps each message, shows it in the title for five seconds and appends it as an item under
 * ItemGroup.
 */
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine;
using System.Collections.Generic;
using Vectrosity;
using DG.Tweening;
using Assets.Scripts.Comm;
using System;
using System.Collections;

namespace Assets.Scripts.Views
{
    public class CCMessageCenterView : strange.extensions.mediation.impl.View
    {

        public GameObject TitleGameObject;
        public GameObject ItemGroup;
        public GameObject OpenButton;

        public GameObject MiniPanel;
        public GameObject FullPanel;

        /// <summary>
        /// Holds every formatted message; its count gives the next message number.
        /// </summary>
        List<String> MessageList;

        Text _titleText;

        UnityEngine.Object _messageItemPrefab;

        Button _openButton;

        bool openFlga;

        Text _openButtonText;

        internal void Init()
        {
            openFlga = false;

            MessageList = new List<string>();

            _titleText = TitleGameObject.GetComponentInChildren<Text>();

            _messageItemPrefab = Resources.Load("Prefab/UI/MessageItem", typeof(GameObject));

            _openButton = OpenButton.GetComponent<Button>();

            _openButtonText = OpenButton.GetComponentInChildren<Text>();

            _openButton.onClick.AddListener(DoClick);

            // Scaling to 0.001 keeps the panel active but effectively invisible, matching the
            // closed state set in openFlga.
            FullPanel.transform.DOScale(Vector3.one * 0.001F, 0.02f);
        }

        void DoClick()
        {
            openFlga = !openFlga;

            if (openFlga)
            {
                _openButtonText.text = "关闭";
                FullPanel.transform.DOScale(Vector3.one, 0.5f);
            }
            else
            {
                _openButtonText.text = "更多消息";
                FullPanel.transform.DOScale(Vector3.one * 0.001F, 0.5f);
            }
        }

        internal void DoMessage(string message)
        {
            // Example: with two messages already logged, "Saved" becomes "3.Saved", a run of
            // spaces, "--- " and the current local time.
            String info = (MessageList.Count+ 1).ToString() + "." + message + "                 --- "+ DateTime.Now.ToString();
            _titleText.text = info;

            MessageList.Add(info);

            GameObject messageItem = GameObject.Instantiate(_messageItemPrefab) as GameObject;

            messageItem.transform.SetParent(ItemGroup.transform);
            // SetParent keeps the world transform by default, which can change the item's local
            // scale, so it is reset to 1 under the new parent.
            messageItem.transform.localScale = Vector3.one;
            messageItem.GetComponentInChildren<Text>().text = info;

            // Each message restarts the 5 s timer, so an earlier timer does not blank a newer title.
            StopCoroutine("CloseTextMessage");
            StartCoroutine("CloseTextMessage");
        }

        IEnumerator CloseTextMessage()
        {
            yield return new WaitForSeconds(5);

            _titleText.text = String.Empty;
        }

    }
}
