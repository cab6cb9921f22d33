/*
 * Draws one digit from seven segment images. ShowItem looks up the item's segment indices in
 * DataLoader.ArrDigitData and shows those images. It never hides any, so call HideDisplay first or
 * old segments stay lit.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Calculator
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class cvDigit : ContentView
    {
        /// <summary>
        /// Segment images by index; the indices in ArrDigitData select from this array, so the
        /// order matters.
        /// </summary>
        private Image[] m_arrImg;

        public cvDigit()
        {
            InitializeComponent();

            // Must follow InitializeComponent, which creates the named images.
            InitImg();
        }

        void InitImg()
        {
            m_arrImg = new Image[] { disp_g2_numpart00, disp_g2_numpart01, disp_g2_numpart02, disp_g2_numpart03, disp_g2_numpart04, disp_g2_numpart05, disp_g2_numpart06 };
        }

        public void ShowItem(E_DIGIT_ITEM item)
        {
            var arr = DataLoader.ArrDigitData[(int)item];
            for (int i = 0; i < arr.Length; i++)
            {
                // An index outside 0–6 throws IndexOutOfRangeException.
                var part = m_arrImg[arr[i]];
                DispHelper.ShowDisplay(part);
            }
        }

        public void HideDisplay()
        {
            DispHelper.HideDisplay(disp_g2_numpart00);
            DispHelper.HideDisplay(disp_g2_numpart01);
            DispHelper.HideDisplay(disp_g2_numpart02);
            DispHelper.HideDisplay(disp_g2_numpart03);
            DispHelper.HideDisplay(disp_g2_numpart04);
            DispHelper.HideDisplay(disp_g2_numpart05);
            DispHelper.HideDisplay(disp_g2_numpart06);
        }
    }
}
