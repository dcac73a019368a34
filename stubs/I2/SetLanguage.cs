// Stand-in for I2 Localization's SetLanguage component: applies the language named in _Language.
using UnityEngine;

namespace I2.Loc
{
    public class SetLanguage : MonoBehaviour
    {
        public string _Language;

        public void ApplyLanguage()
        {
            if (LocalizationManager.HasLanguage(_Language))
                LocalizationManager.CurrentLanguage = _Language;
        }
    }
}
