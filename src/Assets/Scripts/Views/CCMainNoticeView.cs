using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class CCMainNoticeView : strange.extensions.mediation.impl.View
    {
        public GameObject dialogBgGameObject;
        public GameObject noticeDialogGameObject;
        public GameObject titleTextGameObject;
        public GameObject contentTextGameObject;

        internal void Init()
        {
        }

        /// <summary>
        /// Shows the notice and hides it after showTime seconds. An earlier pending hide is
        /// cancelled, so a second notice stays for its own time.
        /// </summary>
        public void showDialog(string title,string content, float showTime)
        {
            this.dialogBgGameObject.SetActive(true);
            this.noticeDialogGameObject.SetActive(true);
            this.titleTextGameObject.GetComponent<Text>().text = title;
            this.contentTextGameObject.GetComponent<Text>().text = content;

            CancelInvoke("hideDialog");
            Invoke("hideDialog", showTime);
        }

        public void hideDialog()
        {
            this.dialogBgGameObject.SetActive(false);
            this.noticeDialogGameObject.SetActive(false);
        }
    }
}
