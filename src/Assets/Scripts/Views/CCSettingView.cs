using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Settings page of the mine menu.
    /// </summary>
    public class CCSettingView : View
    {
        internal void Init()
        {
        }

        public void onBackButtonClicked()
        {
            gameObject.SetActive(false);
        }
    }
}
