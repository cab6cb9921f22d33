using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Calculator
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class cvNumComma : ContentView
    {
        public cvNumComma()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the point; with isShowComma the tail below it is shown too, making a comma.
        /// </summary>
        public void Show(bool isShowComma)
        {
            DispHelper.ShowDisplay(disp_g2_numpart_dot);
            if (isShowComma)
            {
                DispHelper.ShowDisplay(disp_g2_numpart_comma);
            }
            else
            {
                DispHelper.HideDisplay(disp_g2_numpart_comma);
            }
        }

        public void HideDisplay()
        {
            DispHelper.HideDisplay(disp_g2_numpart_dot);
            DispHelper.HideDisplay(disp_g2_numpart_comma);
        }
    }
}
