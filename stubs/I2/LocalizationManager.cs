// Stand-in for I2 Localization's LocalizationManager: the current language among the languages the app ships.
using System.Collections.Generic;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        static readonly List<string> languages = new List<string> { "Chinese", "English" };
        static string currentLanguage = "Chinese";

        public static string CurrentLanguage
        {
            get { return currentLanguage; }
            set
            {
                if (HasLanguage(value))
                    currentLanguage = value;
            }
        }

        public static bool HasLanguage(string language)
        {
            return language != null && languages.Contains(language);
        }
    }
}
