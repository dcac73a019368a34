/*
 * Dialog for a project's customer details. showDialog stores the given record and edit flag, shows
 * the background and dialog, and fills the inputs from the record. OK writes the inputs back into
 * that stored record, hides the dialog and passes the record and flag to onOkButton; Cancel only
 * hides it.
 */
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Customer info dialog of a project: name, telephone, address and other info, passed to the
    /// onOkButton subscribers.
    /// </summary>
    public class CCMainProjectInfoView : View
    {
        public GameObject dialogBgGameObject;
        public GameObject projectInfoDialogGameObject;
        public GameObject titleTextGameObject;
        public GameObject nameInputFieldGameObject;
        public GameObject telephoneInputFieldGameObject;
        public GameObject addressInputFieldGameObject;
        public GameObject otherInfoInputFieldGameObject;

        public delegate void okButtonEventHandler(MCCProjectCategoryInfo projectCategoryInfo, bool isEdit);
        public event okButtonEventHandler onOkButton;

        /// <summary>
        /// Set by showDialog and written on OK, so onOkButtonClicked relies on showDialog having
        /// run first.
        /// </summary>
        private MCCProjectCategoryInfo projectCategoryInfo;
        private bool isEdit;

        internal void Init()
        {
        }

        /// <summary>
        /// Drops every onOkButton subscriber at once.
        /// </summary>
        public void removeAllDelegate()
        {
            onOkButton = null;
        }

        public void showDialog(string title, MCCProjectCategoryInfo projectCategoryInfo, bool isEdit)
        {
            this.projectCategoryInfo = projectCategoryInfo;
            this.isEdit = isEdit;
            dialogBgGameObject.SetActive(true);
            projectInfoDialogGameObject.SetActive(true);
            titleTextGameObject.GetComponent<Text>().text = title;
            nameInputFieldGameObject.GetComponent<InputField>().text = projectCategoryInfo.Name;
            telephoneInputFieldGameObject.GetComponent<InputField>().text = projectCategoryInfo.Telephone;
            addressInputFieldGameObject.GetComponent<InputField>().text = projectCategoryInfo.Address;
            otherInfoInputFieldGameObject.GetComponent<InputField>().text = projectCategoryInfo.otherInfo;
        }

        /// <summary>
        /// An empty name keeps the dialog open, as in the name dialog.
        /// </summary>
        public void onOkButtonClicked()
        {
            string nameValue = nameInputFieldGameObject.GetComponent<InputField>().text;
            // A null or empty name returns before anything is written or hidden.
            if (string.IsNullOrEmpty(nameValue))
            {
                return;
            }
            // The inputs are written into the stored record before the dialog closes and
            // subscribers are called.
            projectCategoryInfo.Name = nameValue;
            projectCategoryInfo.Telephone = telephoneInputFieldGameObject.GetComponent<InputField>().text;
            projectCategoryInfo.Address = addressInputFieldGameObject.GetComponent<InputField>().text;
            projectCategoryInfo.otherInfo = otherInfoInputFieldGameObject.GetComponent<InputField>().text;
            dialogBgGameObject.SetActive(false);
            projectInfoDialogGameObject.SetActive(false);
            // With no subscribers the record is still updated and the dialog still closes.
            if (onOkButton != null)
            {
                onOkButton(projectCategoryInfo, isEdit);
            }
        }

        /// <summary>
        /// Cancel leaves the stored record and the input fields untouched.
        /// </summary>
        public void onCancelButtonClicked()
        {
            dialogBgGameObject.SetActive(false);
            projectInfoDialogGameObject.SetActive(false);
        }
    }
}
