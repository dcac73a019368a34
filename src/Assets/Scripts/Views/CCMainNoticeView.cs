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
        /// Shows the notice and hides it after showTime seconds. Earlier pending hides are not
        /// cancelled, so a second notice can be closed by the first one's timer.
        /// </summary>
        public void showDialog(string title,string content, float showTime)
        {
            this.dialogBgGameObject.SetActive(true);
            this.noticeDialogGameObject.SetActive(true);
            this.titleTextGameObject.GetComponent<Text>().text = title;
            this.contentTextGameObject.GetComponent<Text>().text = content;

            Invoke("hideDialog", showTime);
        }

        public void hideDialog()
        {
            this.dialogBgGameObject.SetActive(false);
            this.noticeDialogGameObject.SetActive(false);
        }
    }
}
