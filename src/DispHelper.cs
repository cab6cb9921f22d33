/*
 * Shows or hides a Xamarin.Forms image by setting its IsVisible flag.
 */
using Xamarin.Forms;

namespace Calculator
{
    internal static class DispHelper
    {
        public static void ShowDisplay(Image img)
        {
            img.IsVisible = true;
        }

        public static void HideDisplay(Image img)
        {
            img.IsVisible = false;
        }
    }
}
