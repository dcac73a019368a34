/*
 * Drives a slide-out personal menu. showDialog shows the background and dialog and slides the left
 * panel to half its width. Every menu button slides it to the negative of that offset, and only
 * when the tween completes hides the dialog and opens its target. sizeDeltaX is set only in
 * showDialog, so the buttons rely on it having run first. Logout and quit ask through the shared
 * confirm dialog.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

namespace Assets.Scripts.Views
{
    public class CCMineView : strange.extensions.mediation.impl.View
    {

        public GameObject dialogBgGameObject, mineDialogGameObject;
        public GameObject leftPanelGameObject;
        public GameObject headIconImageGameObject;
        public GameObject nameTextGameObject;
        public GameObject aboutViewGameObject;
        public GameObject orderListViewGameObject;
        public GameObject myorderListViewGameObject;
        public GameObject settingViewGameObject;

        public GameObject confirmViewGameObject;

        public GameObject exitAppButton;

        /// <summary>
        /// Half the left panel's width, computed in showDialog; it stays 0 until then, so a button
        /// pressed earlier animates the panel to x = 0.
        /// </summary>
        private float sizeDeltaX;
        /// <summary>
        /// Called by CCMineMediator on registration; it has no body.
        /// </summary>
        internal void Init()
        {
        }

        
        void Start()
        {
            // Shows the stored user name; PlayerPrefs.GetString returns an empty string when the
            // key is missing.
            this.nameTextGameObject.GetComponent<Text>().text = PlayerPrefs.GetString("username");

            // The exit button is hidden on iPhone builds, so onExitButtonClicked is reachable only
            // on other platforms.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                this.exitAppButton.SetActive(false);
            }
        }

        public void showDialog()
        {
            this.dialogBgGameObject.SetActive(true);
            this.mineDialogGameObject.SetActive(true);
            // Example: a panel 600 wide gives sizeDeltaX 300, and the panel slides to anchored x
            // 300 over 0.5 seconds.
            this.sizeDeltaX = this.leftPanelGameObject.GetComponent<RectTransform>().sizeDelta.x * 0.5f;
            this.leftPanelGameObject.GetComponent<RectTransform>().DOAnchorPosX(this.sizeDeltaX, 0.5f).OnComplete(() =>
            {

            });
        }


        public void onMyOrderButtonClicked()
        {
            this.leftPanelGameObject.GetComponent<RectTransform>().DOAnchorPosX(-this.sizeDeltaX, 0.5f).OnComplete(()=>{
                this.dialogBgGameObject.SetActive(false);
                this.mineDialogGameObject.SetActive(false);
                this.orderListViewGameObject.SetActive(true);
            });
        }

        public void onMyMainOrderButtonClicked()
        {
            this.leftPanelGameObject.GetComponent<RectTransform>().DOAnchorPosX(-this.sizeDeltaX, 0.5f).OnComplete(() =>
            {
                this.dialogBgGameObject.SetActive(false);
                this.mineDialogGameObject.SetActive(false);
                this.myorderListViewGameObject.SetActive(true);
            });
        }

        public void onSettingButtonClicked()
        {
            this.leftPanelGameObject.GetComponent<RectTransform>().DOAnchorPosX(-this.sizeDeltaX, 0.5f).OnComplete(() =>
            {
                this.dialogBgGameObject.SetActive(false);
                this.mineDialogGameObject.SetActive(false);
                this.settingViewGameObject.SetActive(true);
            });
        }




        /// <summary>
        /// Unlike the other targets, the about view is opened through CCAboutView.showDialog
        /// instead of SetActive.
        /// </summary>
        public void onAboutButtonClicked()
        {
            this.leftPanelGameObject.GetComponent<RectTransform>().DOAnchorPosX(-this.sizeDeltaX, 0.5f).OnComplete(() =>
            {
                this.dialogBgGameObject.SetActive(false);
                this.mineDialogGameObject.SetActive(false);
                this.aboutViewGameObject.GetComponent<CCAboutView>().showDialog();
            });
        }

        public void onCloseButtonClicked()
        {
            this.leftPanelGameObject.GetComponent<RectTransform>().DOAnchorPosX(-this.sizeDeltaX, 0.5f).OnComplete(() =>
            {
                this.dialogBgGameObject.SetActive(false);
                this.mineDialogGameObject.SetActive(false);
            });
        }

        /// <summary>
        /// Logs out: after the slide, it asks for confirmation and on OK loads the Login scene by
        /// its build index.
        /// </summary>
        public void onBackButtonClicked()
        {
            this.leftPanelGameObject.GetComponent<RectTransform>().DOAnchorPosX(-this.sizeDeltaX, 0.5f).OnComplete(() =>
            {
                this.dialogBgGameObject.SetActive(false);
                this.mineDialogGameObject.SetActive(false);

                CCMainConfirmView ccMainConfirmView = this.confirmViewGameObject.GetComponent<CCMainConfirmView>();
                ccMainConfirmView.showDialog("提示", "确定退出登录吗?");

                // Clears the shared confirm dialog's delegates so OK runs only the logout handler.
                ccMainConfirmView.removeAllDelegate();
                ccMainConfirmView.onOkButton += (() =>
                {
                    SceneManager.LoadScene((int)Comm.GameScenes.Login);
                });

            });
        }

        public void onExitButtonClicked()
        {
            this.leftPanelGameObject.GetComponent<RectTransform>().DOAnchorPosX(-this.sizeDeltaX, 0.5f).OnComplete(() =>
            {
                this.dialogBgGameObject.SetActive(false);
                this.mineDialogGameObject.SetActive(false);


                CCMainConfirmView ccMainConfirmView = this.confirmViewGameObject.GetComponent<CCMainConfirmView>();
                ccMainConfirmView.showDialog("提示", "确定退出应用吗?");

                ccMainConfirmView.removeAllDelegate();
                // Application.Quit closes a player build; it is ignored when running in the Unity
                // editor.
                ccMainConfirmView.onOkButton += (() =>
                {
                    Application.Quit();
                });
            });
        }
    }
}
