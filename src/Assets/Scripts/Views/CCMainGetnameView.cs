/*
 * A dialog that asks for a name: showDialog sets the title and prefills the input, OK passes the
 * entered text to onOkButton, and cancel closes the dialog and raises onCancelButton.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
	public class CCMainGetnameView : strange.extensions.mediation.impl.View
	{
        public GameObject dialogBgGameObject;
        public GameObject getnameDialogGameObject;
        
        public GameObject nameInputFieldGameObject;
        public GameObject titleTextGameObject;

        //声明委托
        public delegate void okButtonEventHandler(string value);
        //声明事件
        public event okButtonEventHandler onOkButton;

        public delegate void cancelButtonEventHandler();
        public event cancelButtonEventHandler onCancelButton;


        internal void Init() {
        }

        /// <summary>
        /// Clears all handlers of both events by looping over a copied invocation list; the button
        /// methods never unsubscribe, so this is the only removal shown.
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

        public void showDialog(string title, string defaultValue){
            dialogBgGameObject.SetActive(true);
            getnameDialogGameObject.SetActive(true);
            titleTextGameObject.GetComponent<Text>().text = title;
            nameInputFieldGameObject.GetComponent<InputField>().text = defaultValue;
        }
        /// <summary>
        /// An empty input keeps the dialog open and raises nothing; any non-empty text, even just
        /// spaces, closes it and goes to the handlers.
        /// </summary>
        public void onOkButtonClicked(){
            string nameValue = nameInputFieldGameObject.GetComponent<InputField>().text;
            if (nameValue.Length > 0)
            {
                dialogBgGameObject.SetActive(false);
                getnameDialogGameObject.SetActive(false);
                if (onOkButton != null)
                {
                    onOkButton(nameInputFieldGameObject.GetComponent<InputField>().text);
                }
            }
            else { 
                
            }
        }
        /// <summary>
        /// Cancel closes the dialog without checking the input.
        /// </summary>
        public void onCancelButtonClicked()
        {
            dialogBgGameObject.SetActive(false);
            getnameDialogGameObject.SetActive(false);
            if (onCancelButton != null)
            {
                onCancelButton();
            }
        }
    }
}
