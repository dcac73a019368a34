/*
 * A yes/no dialog: showDialog fills the title and content and shows the backdrop and panel, and
 * the two button methods hide both and then raise onOkButton or onCancelButton.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
	public class CCMainConfirmView : strange.extensions.mediation.impl.View
	{
        public GameObject dialogBgGameObject;
        public GameObject confirmDialogGameObject;

        public GameObject titleTextGameObject;
        public GameObject contentTextGameObject;
        

        //声明委托
        public delegate void okButtonEventHandler();
        //声明事件
        public event okButtonEventHandler onOkButton;

        public delegate void cancelButtonEventHandler();
        public event cancelButtonEventHandler onCancelButton;


        internal void Init() {
        }

        /// <summary>
        /// Unsubscribes every handler from both events; GetInvocationList returns a copy, so
        /// removing inside the loop is allowed, and afterwards both events are null. The button
        /// methods never unsubscribe, so callers that reuse the dialog clear handlers here.
        /// </summary>
        public void removeAllDelegate()
        {
            if (onOkButton != null)
            {
                foreach (okButtonEventHandler temp in onOkButton.GetInvocationList())
                {
                    onOkButton -= temp;
                }
            }
            if (onCancelButton != null)
            {
                foreach (cancelButtonEventHandler temp in onCancelButton.GetInvocationList())
                {
                    onCancelButton -= temp;
                }
            }
        }

        public void showDialog(string title, string content) {
            dialogBgGameObject.SetActive(true);
            confirmDialogGameObject.SetActive(true);
            titleTextGameObject.GetComponent<Text>().text = title;
            contentTextGameObject.GetComponent<Text>().text = content;
        }
        /// <summary>
        /// The dialog is hidden before the handler runs, so a handler may call showDialog again to
        /// open a new prompt.
        /// </summary>
        public void onOkButtonClicked() {
            dialogBgGameObject.SetActive(false);
            confirmDialogGameObject.SetActive(false);
            if (onOkButton != null)
            {
                onOkButton();
            }
            
        }
        public void onCancelButtonClicked()
        {
            dialogBgGameObject.SetActive(false);
            confirmDialogGameObject.SetActive(false);
            if (onCancelButton != null)
            {
                onCancelButton();
            }
        }
    }
}
