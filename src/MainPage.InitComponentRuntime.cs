/*
 * Builds MainPage's visual tree from its XAML at runtime and then stores each named element in a
 * field, so the rest of the partial class can drive the display, popups and buttons directly.
 * LoadFromXaml has to run first, because FindByName can only look up names that exist once the
 * XAML has been loaded. Until __InitComponentRuntime runs, none of the fields it assigns holds a
 * control. The private E_UPDATE_EVENT enum is declared alongside it for use elsewhere in the
 * class.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;


namespace Calculator
{
    public partial class MainPage : ContentPage
    {

        /// <summary>
        /// Kinds of update event, with default numbering starting at zero.
        /// </summary>
        private enum E_UPDATE_EVENT
        {
            CURSOR_BLINKING,

            DPAD_PRESS,

            /// <summary>
            /// TOTAL follows the two real entries, so its value is 2 and equals the number of
            /// entries before it.
            /// </summary>
            TOTAL
        }

        /// <summary>
        /// Must run before any member of MainPage reads these fields, because until then they hold
        /// no controls.
        /// </summary>
        private void __InitComponentRuntime()
        {
            // Parses the XAML for MainPage and creates every element in it; the FindByName lookups
            // below rely on the names this registers.
            this.LoadFromXaml(typeof(MainPage));

            // The disp_g0 group is twenty Image fields, from shift through ri; the names are used
            // exactly as they appear in the XAML.
            this.disp_g0_shift = this.FindByName<Image>("disp_g0_shift");
            this.disp_g0_alpha = this.FindByName<Image>("disp_g0_alpha");
            this.disp_g0_hyp = this.FindByName<Image>("disp_g0_hyp");
            this.disp_g0_m = this.FindByName<Image>("disp_g0_m");
            this.disp_g0_sto = this.FindByName<Image>("disp_g0_sto");
            this.disp_g0_rcl = this.FindByName<Image>("disp_g0_rcl");
            this.disp_g0_sd = this.FindByName<Image>("disp_g0_sd");
            this.disp_g0_reg = this.FindByName<Image>("disp_g0_reg");
            this.disp_g0_cmplx = this.FindByName<Image>("disp_g0_cmplx");
            this.disp_g0_mat = this.FindByName<Image>("disp_g0_mat");
            this.disp_g0_vct = this.FindByName<Image>("disp_g0_vct");
            this.disp_g0_eqn = this.FindByName<Image>("disp_g0_eqn");
            this.disp_g0_d = this.FindByName<Image>("disp_g0_d");
            this.disp_g0_r = this.FindByName<Image>("disp_g0_r");
            this.disp_g0_g = this.FindByName<Image>("disp_g0_g");
            this.disp_g0_fix = this.FindByName<Image>("disp_g0_fix");
            this.disp_g0_sci = this.FindByName<Image>("disp_g0_sci");
            this.disp_g0_r_ang_theta = this.FindByName<Image>("disp_g0_r_ang_theta");
            this.disp_g0_eng = this.FindByName<Image>("disp_g0_eng");
            this.disp_g0_ri = this.FindByName<Image>("disp_g0_ri");
            // The disp_g1 group starts with four arrow images, one per direction.
            this.disp_g1_arrow_left = this.FindByName<Image>("disp_g1_arrow_left");
            this.disp_g1_arrow_up = this.FindByName<Image>("disp_g1_arrow_up");
            this.disp_g1_arrow_down = this.FindByName<Image>("disp_g1_arrow_down");
            this.disp_g1_arrow_right = this.FindByName<Image>("disp_g1_arrow_right");
            // Twelve cvBlock controls follow, numbered 01 to 12; the number in each field name
            // matches its XAML name.
            this.disp_g1_cvBlock_01 = this.FindByName<cvBlock>("disp_g1_cvBlock_01");
            this.disp_g1_cvBlock_02 = this.FindByName<cvBlock>("disp_g1_cvBlock_02");
            this.disp_g1_cvBlock_03 = this.FindByName<cvBlock>("disp_g1_cvBlock_03");
            this.disp_g1_cvBlock_04 = this.FindByName<cvBlock>("disp_g1_cvBlock_04");
            this.disp_g1_cvBlock_05 = this.FindByName<cvBlock>("disp_g1_cvBlock_05");
            this.disp_g1_cvBlock_06 = this.FindByName<cvBlock>("disp_g1_cvBlock_06");
            this.disp_g1_cvBlock_07 = this.FindByName<cvBlock>("disp_g1_cvBlock_07");
            this.disp_g1_cvBlock_08 = this.FindByName<cvBlock>("disp_g1_cvBlock_08");
            this.disp_g1_cvBlock_09 = this.FindByName<cvBlock>("disp_g1_cvBlock_09");
            this.disp_g1_cvBlock_10 = this.FindByName<cvBlock>("disp_g1_cvBlock_10");
            this.disp_g1_cvBlock_11 = this.FindByName<cvBlock>("disp_g1_cvBlock_11");
            this.disp_g1_cvBlock_12 = this.FindByName<cvBlock>("disp_g1_cvBlock_12");
            // The disp_g2 group holds the sign image and the angle image for the main number.
            this.disp_g2_cvNum_minus = this.FindByName<Image>("disp_g2_cvNum_minus");
            this.disp_g2_ang = this.FindByName<Image>("disp_g2_ang");
            // Ten cvDigit controls, 01 to 10, for the main number's digits.
            this.disp_g2_cvNum_01 = this.FindByName<cvDigit>("disp_g2_cvNum_01");
            this.disp_g2_cvNum_02 = this.FindByName<cvDigit>("disp_g2_cvNum_02");
            this.disp_g2_cvNum_03 = this.FindByName<cvDigit>("disp_g2_cvNum_03");
            this.disp_g2_cvNum_04 = this.FindByName<cvDigit>("disp_g2_cvNum_04");
            this.disp_g2_cvNum_05 = this.FindByName<cvDigit>("disp_g2_cvNum_05");
            this.disp_g2_cvNum_06 = this.FindByName<cvDigit>("disp_g2_cvNum_06");
            this.disp_g2_cvNum_07 = this.FindByName<cvDigit>("disp_g2_cvNum_07");
            this.disp_g2_cvNum_08 = this.FindByName<cvDigit>("disp_g2_cvNum_08");
            this.disp_g2_cvNum_09 = this.FindByName<cvDigit>("disp_g2_cvNum_09");
            this.disp_g2_cvNum_10 = this.FindByName<cvDigit>("disp_g2_cvNum_10");
            // Ten cvNumComma controls, one paired by number with each cvDigit above.
            this.disp_g2_cvNumComma_01 = this.FindByName<cvNumComma>("disp_g2_cvNumComma_01");
            this.disp_g2_cvNumComma_02 = this.FindByName<cvNumComma>("disp_g2_cvNumComma_02");
            this.disp_g2_cvNumComma_03 = this.FindByName<cvNumComma>("disp_g2_cvNumComma_03");
            this.disp_g2_cvNumComma_04 = this.FindByName<cvNumComma>("disp_g2_cvNumComma_04");
            this.disp_g2_cvNumComma_05 = this.FindByName<cvNumComma>("disp_g2_cvNumComma_05");
            this.disp_g2_cvNumComma_06 = this.FindByName<cvNumComma>("disp_g2_cvNumComma_06");
            this.disp_g2_cvNumComma_07 = this.FindByName<cvNumComma>("disp_g2_cvNumComma_07");
            this.disp_g2_cvNumComma_08 = this.FindByName<cvNumComma>("disp_g2_cvNumComma_08");
            this.disp_g2_cvNumComma_09 = this.FindByName<cvNumComma>("disp_g2_cvNumComma_09");
            this.disp_g2_cvNumComma_10 = this.FindByName<cvNumComma>("disp_g2_cvNumComma_10");
            // The x10 part has its own sign image, three cvDigit controls and the x10 image
            // itself.
            this.disp_g2_x10_minus = this.FindByName<Image>("disp_g2_x10_minus");
            this.disp_g2_x10_cvNum01 = this.FindByName<cvDigit>("disp_g2_x10_cvNum01");
            this.disp_g2_x10_cvNum02 = this.FindByName<cvDigit>("disp_g2_x10_cvNum02");
            this.disp_g2_x10_cvNum03 = this.FindByName<cvDigit>("disp_g2_x10_cvNum03");
            this.disp_g2_x10 = this.FindByName<Image>("disp_g2_x10");
            // Both disp_g2_i and disp_g2_disp are plain Image elements.
            this.disp_g2_i = this.FindByName<Image>("disp_g2_i");
            this.disp_g2_disp = this.FindByName<Image>("disp_g2_disp");
            // Each popup and report text is a pair of labels, a shadow label and a main label,
            // which are looked up separately.
            this.progressBar = this.FindByName<ProgressBar>("progressBar");
            this.lblPopupMsgShadow = this.FindByName<Label>("lblPopupMsgShadow");
            this.lblPopupMsg = this.FindByName<Label>("lblPopupMsg");
            // Three table reference images, numbered 1 to 3.
            this.imgTableRef1 = this.FindByName<Image>("imgTableRef1");
            this.imgTableRef2 = this.FindByName<Image>("imgTableRef2");
            this.imgTableRef3 = this.FindByName<Image>("imgTableRef3");
            // The only Grid fetched for buttons; the d-pad ImageButtons below are fetched on their
            // own.
            this.gridBtnGrp1 = this.FindByName<Grid>("gridBtnGrp1");
            // Four d-pad ImageButtons, one per direction.
            this.dpad_btn_up = this.FindByName<ImageButton>("dpad_btn_up");
            this.dpad_btn_down = this.FindByName<ImageButton>("dpad_btn_down");
            this.dpad_btn_left = this.FindByName<ImageButton>("dpad_btn_left");
            this.dpad_btn_right = this.FindByName<ImageButton>("dpad_btn_right");
            this.lblLongReportShadow = this.FindByName<Label>("lblLongReportShadow");
            this.lblLongReport = this.FindByName<Label>("lblLongReport");
            // The last element looked up is the TallenixLogo Grid.
            this.TallenixLogo = this.FindByName<Grid>("TallenixLogo");
        }
    }
}
