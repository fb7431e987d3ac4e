// Stand-in for the KZ host's UserConfigHelper (TelnoVik.KZ.Core): saving the add-in's user settings.
using System.Configuration;

namespace TelnoVik.KZ.Core
{
    public static class UserConfigHelper
    {
        /// <summary>Saves the settings to the user's configuration file.</summary>
        public static void SaveSettings(this ApplicationSettingsBase settings)
        {
            settings.Save();
        }
    }
}
