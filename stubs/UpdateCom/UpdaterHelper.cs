// Stand-in for the maker's update library (UpdateCom): no update server can be reached, so no
// update is ever offered.
using System.Globalization;
using System.Windows;

namespace UpdateCom.Helpers
{
    public static class UpdaterHelper
    {
        /// <summary>
        /// The check from the menu: finds no update.
        /// </summary>
        public static bool CheckUpdateWithMenu(CultureInfo culture, string pid, Window owner) => false;

        /// <summary>
        /// The check on start: finds no update.
        /// </summary>
        public static bool CheckUpdateWithAutoCheck(CultureInfo culture, string pid) => false;
    }
}
