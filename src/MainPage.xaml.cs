/*
 * Code-behind for the calculator's main page. It fills a TallenixUI object with the page's display
 * and button controls, registers it and a ModeManager with TallenixMaster, and then attaches the
 * context menu. Every button click becomes one E_BTN_HARD value passed to ModeManager.Click, which
 * decides what the key means. A repeating 100 ms timer feeds elapsed time into DeltaTimeManager,
 * whose two slots trigger cursor blinking and d-pad handling. A logo covers the page at startup
 * until the skip button hides it.
 */
using System;
using CalcContextMenu;
using Xamarin.Forms;

namespace Calculator
{


  public partial class MainPage : ContentPage
  {
    /// <summary>
    /// Gives the time elapsed between timer ticks, which UpdateEvent reads after calling Update on
    /// it.
    /// </summary>
    DeltaTimeUpdater m_deltaTime;
    /// <summary>
    /// Two countdown slots, indexed 0 and 1 in the order of the array given to its constructor.
    /// </summary>
    DeltaTimeManager m_deltaTimeManager;
    ModeManager m_modeManager;
    /// <summary>
    /// Only UpdateEvent uses this, and only when slot 1 fires; the d-pad click handlers go to
    /// m_modeManager instead.
    /// </summary>
    DpadBtnManager m_dpadManager;

    /// <summary>
    /// Kept as the concrete type so the Init methods can be called on it; other code reaches it
    /// through TallenixMaster as ITallenixUI.
    /// </summary>
    TallenixUI m_tallenixUI;

    /// <summary>
    /// Constructor for MainPage
    /// </summary>
    public MainPage()
    {
      // Creates the XAML-named controls, so it must run before InitTallenixUI reads fields such as
      // gridBtnGrp1 or disp_g2_cvNum_10.
      InitializeComponent();

      // init view-model
      m_tallenixUI = new TallenixUI();
      // The UI object is filled with its controls and callbacks before it is registered, so
      // anything fetched through TallenixMaster already sees the wired-up display.
      InitTallenixUI();
      // The cast gives the argument the compile-time type ITallenixUI, which is the type overload
      // resolution on Set uses.
      TallenixMaster.Set((ITallenixUI)m_tallenixUI);

      // init context
      m_modeManager = new ModeManager();
      // The same ModeManager instance is registered here and also handed straight to
      // ContextMenuMain and used by every click handler, so they all share one mode state.
      TallenixMaster.Set(m_modeManager);


      // initialize dpad stuff
      m_dpadManager = new DpadBtnManager();

      // init MainPage
      ContextMenuMain.InitMainCtx(this, m_modeManager);

      // init delta time
      m_deltaTime = new DeltaTimeUpdater();
      // Slot order must match UpdateEvent: index 0 holds 2 and is checked for the cursor blink,
      // and index 1 holds 10 and is checked for the d-pad.
      m_deltaTimeManager = new DeltaTimeManager(new float[] { 2, 10 });  // blink cursor, dpad suppress

      // every 100 milliseconds, refresh this program
      Device.StartTimer(TimeSpan.FromMilliseconds(100), () =>
      {
        // The timer does not use UpdateEvent's result; the lambda's own true is what keeps the
        // timer running.
        UpdateEvent();
        // Returning false from a Device.StartTimer callback stops the timer, so this keeps the
        // refresh going for the page's lifetime.
        return true;
      });

      // sw on
      StartupWithLogo();
    }

    /// <summary>
    /// Runs once per timer tick. It advances the clock first and then polls each slot, so a slot
    /// that runs out on this tick is acted on during the same tick. IsDoneAndResetWhenDone restarts
    /// a slot once it fires, so each action repeats at its own interval.
    /// </summary>
    bool UpdateEvent()
    {
      // update
      m_deltaTime.Update();
      // DeltaTime is read only after Update, so the manager gets this tick's elapsed time and not
      // the previous one.
      m_deltaTimeManager.Update(m_deltaTime.DeltaTime);

      // cursor blinking
      if (m_deltaTimeManager.IsDoneAndResetWhenDone(0))
      {
        // The blink goes through the current mode's input receiver, so whichever mode is active at
        // that moment owns the cursor.
        m_modeManager.ModeCrt.InputReceiver.DispManager.UpdateCursorBlinking();
      }

      // dpad btn suppression
      if (m_deltaTimeManager.IsDoneAndResetWhenDone(1))
      {
        // Called only when slot 1 (value 10) runs out, so d-pad handling runs much less often than
        // the 100 ms tick.
        m_dpadManager.UpdateDpadPress();
      } // if

      return true;
    } // UpdateEvent


    /// <summary>
    /// Returning true tells Xamarin.Forms the hardware back press was handled, so it does not close
    /// or leave the page.
    /// </summary>
    protected override bool OnBackButtonPressed()
    {
      return true;
    } // OnBackButtonPressed


    /// <summary>
    /// Also handed to TallenixUI as a callback, so other code can show or hide the logo through the
    /// UI object.
    /// </summary>
    void ShowLogo(bool isShow)
    {
      TallenixLogo.IsVisible = isShow;
    }

    /// <summary>
    /// The logo starts visible and stays up until the skip button or a call to the ShowLogo
    /// callback hides it.
    /// </summary>
    void StartupWithLogo()
    {
      ShowLogo(true);
    }

    void OnBtn_btn_skip_logo_Clicked(System.Object sender, System.EventArgs e)
    {
      ShowLogo(false);
    }

    /// <summary>
    /// Each handler below does nothing but forward a fixed E_BTN_HARD value, so what a key actually
    /// does is decided entirely by the current mode in ModeManager.
    /// </summary>
    void OnBtn_btn_invisible_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.BTN_INVISIBLE);
    }
    /// <summary>
    /// These d-pad clicks go to the mode manager, while the same four controls are also given to
    /// TallenixUI in TallenixUIBtn.
    /// </summary>
    void OnBtn_dpad_btn_up_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.DPAD_BTN_UP);
    }
    void OnBtn_dpad_btn_down_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.DPAD_BTN_DOWN);
    }
    void OnBtn_dpad_btn_left_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.DPAD_BTN_LEFT);
    }
    void OnBtn_dpad_btn_right_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.DPAD_BTN_RIGHT);
    }

    /// <summary>
    /// Function-key group: the shift, alpha, mode and on image keys come first, then the text keys.
    /// </summary>
    void OnBtn_img_g1_shift_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.IMG_G1_SHIFT);
    }
    void OnBtn_img_g1_alpha_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.IMG_G1_ALPHA);
    }
    void OnBtn_img_g1_mode_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.IMG_G1_MODE);
    }
    void OnBtn_img_g1_on_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.IMG_G1_ON);
    }
    void OnBtn_btn_g1_calc_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.BTN_G1_CALC);
    }
    void OnBtn_btn_g1_dx_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.BTN_G1_DX);
    }
    void OnBtn_btn_g1_x_neg1_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.BTN_G1_X_NEG1);
    }
    void OnBtn_btn_g1_const_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.BTN_G1_CONST);
    }
    void OnBtn_btn_g1_fraction_abc_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.BTN_G1_FRACTION_ABC);
    }
    void OnBtn_btn_g1_root_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.BTN_G1_ROOT);
    }
    void OnBtn_btn_g1_x2_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.BTN_G1_X2);
    }
    void OnBtn_btn_g1_circumflex_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.BTN_G1_CIRCUMFLEX);
    }
    void OnBtn_btn_g1_log_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.BTN_G1_LOG);
    }
    void OnBtn_btn_g1_ln_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.BTN_G1_LN);
    }
    void OnBtn_btn_g1_minus_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.BTN_G1_MINUS);
    }
    void OnBtn_btn_g1_degree_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.BTN_G1_DEGREE);
    }
    void OnBtn_btn_g1_hyp_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.BTN_G1_HYP);
    }
    void OnBtn_btn_g1_sin_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.BTN_G1_SIN);
    }
    void OnBtn_btn_g1_cos_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.BTN_G1_COS);
    }
    void OnBtn_btn_g1_tan_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.BTN_G1_TAN);
    }
    void OnBtn_btn_g1_rcl_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.BTN_G1_RCL);
    }
    void OnBtn_btn_g1_eng_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.BTN_G1_ENG);
    }
    void OnBtn_btn_g1_parenthesis_a_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.BTN_G1_PARENTHESIS_A);
    }
    void OnBtn_btn_g1_parenthesis_b_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.BTN_G1_PARENTHESIS_B);
    }
    void OnBtn_btn_g1_comma_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.BTN_G1_COMMA);
    }
    void OnBtn_btn_g1_m_plus_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.BTN_G1_M_PLUS);
    }

    /// <summary>
    /// Keypad group: digits, operators, DEL/AC, dot, exp, ans and equals, listed row by row from 7
    /// 8 9 down to 0.
    /// </summary>
    void OnBtn_btn_g0_num7_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.BTN_G0_NUM7);
    }
    void OnBtn_btn_g0_num8_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.BTN_G0_NUM8);
    }
    void OnBtn_btn_g0_num9_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.BTN_G0_NUM9);
    }
    void OnBtn_btn_g0a_del_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.BTN_G0A_DEL);
    }
    void OnBtn_btn_g0a_ac_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.BTN_G0A_AC);
    }

    void OnBtn_btn_g0_num4_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.BTN_G0_NUM4);
    }
    void OnBtn_btn_g0_num5_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.BTN_G0_NUM5);
    }
    void OnBtn_btn_g0_num6_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.BTN_G0_NUM6);
    }
    void OnBtn_btn_g0_op_mul_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.BTN_G0_OP_MUL);
    }
    void OnBtn_btn_g0_op_div_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.BTN_G0_OP_DIV);
    }

    void OnBtn_btn_g0_num1_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.BTN_G0_NUM1);
    }
    void OnBtn_btn_g0_num2_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.BTN_G0_NUM2);
    }
    void OnBtn_btn_g0_num3_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.BTN_G0_NUM3);
    }
    void OnBtn_btn_g0_op_add_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.BTN_G0_OP_ADD);
    }
    void OnBtn_btn_g0_op_sub_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.BTN_G0_OP_SUB);
    }

    void OnBtn_btn_g0_num0_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.BTN_G0_NUM0);
    }
    void OnBtn_btn_g0_dot_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.BTN_G0_DOT);
    }
    void OnBtn_btn_g0_exp_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.BTN_G0_EXP);
    }
    void OnBtn_btn_g0_ans_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.BTN_G0_ANS);
    }
    void OnBtn_btn_g0_op_equal_Clicked(System.Object sender, System.EventArgs e)
    {
      m_modeManager.Click(E_BTN_HARD.BTN_G0_OP_EQUAL);
    }

    /// <summary>
    /// The callbacks are set through InitFunc before any controls are handed over.
    /// </summary>
    void InitTallenixUI()
    {
      // Passed as method groups, so TallenixUI calls straight back into ContextMenuMain and this
      // page.
      m_tallenixUI.InitFunc(
          // action functions
          ContextMenuMain.ShowContextMenu,
          ShowLogo
          );

      TallenixUIGeneric();
      TallenixUIDisplayNumber();
      TallenixUIDisplayImg();
      TallenixUIBtn();
    }

    void TallenixUIGeneric()
    {
      // Each message label is paired with its shadow label in a Tuple, label first and shadow
      // second.
      m_tallenixUI.InitExtra(
          new VisualElement[] {
            gridBtnGrp1,
            imgTableRef1,
            imgTableRef2,
            imgTableRef3
          },
          progressBar,
          Tuple.Create(lblPopupMsg, lblPopupMsgShadow),
          Tuple.Create(lblLongReport, lblLongReportShadow)
          );
    }
    void TallenixUIDisplayNumber()
    {
      // Array order is the order handed over: the ten digit cells and ten comma cells run from _10
      // at index 0 down to _01 at index 9, and the three exponent digits run from _03 at index 0
      // down to _01. The twelve blocks go the other way, with _01 at index 0.
      m_tallenixUI.InitDisplayNumber(
        new cvDigit[]{
          disp_g2_cvNum_10,
          disp_g2_cvNum_09,
          disp_g2_cvNum_08,
          disp_g2_cvNum_07,
          disp_g2_cvNum_06,
          disp_g2_cvNum_05,
          disp_g2_cvNum_04,
          disp_g2_cvNum_03,
          disp_g2_cvNum_02,
          disp_g2_cvNum_01
        },
        new cvDigit[]{
          disp_g2_x10_cvNum03,
          disp_g2_x10_cvNum02,
          disp_g2_x10_cvNum01
        },
        new cvNumComma[]{
          disp_g2_cvNumComma_10,
          disp_g2_cvNumComma_09,
          disp_g2_cvNumComma_08,
          disp_g2_cvNumComma_07,
          disp_g2_cvNumComma_06,
          disp_g2_cvNumComma_05,
          disp_g2_cvNumComma_04,
          disp_g2_cvNumComma_03,
          disp_g2_cvNumComma_02,
          disp_g2_cvNumComma_01
        },
        new cvBlock[]{
           disp_g1_cvBlock_01,
           disp_g1_cvBlock_02,
           disp_g1_cvBlock_03,
           disp_g1_cvBlock_04,
           disp_g1_cvBlock_05,
           disp_g1_cvBlock_06,
           disp_g1_cvBlock_07,
           disp_g1_cvBlock_08,
           disp_g1_cvBlock_09,
           disp_g1_cvBlock_10,
           disp_g1_cvBlock_11,
           disp_g1_cvBlock_12
        }
      );
    }
    void TallenixUIDisplayImg()
    {
      // Thirty indicator images, in order: twenty g0 status markers, four g1 arrows (left, up,
      // down, right), then the g2 minus, angle, x10 minus, x10, i and disp marks. Position in this
      // array is all that identifies each one.
      m_tallenixUI.InitDisplayImg(
        new Image[]{
          disp_g0_shift,
          disp_g0_alpha,
          disp_g0_hyp, 
          disp_g0_m,
          disp_g0_sto,
          disp_g0_rcl, 
          disp_g0_sd, 
          disp_g0_reg,
          disp_g0_cmplx,
          disp_g0_mat,
          disp_g0_vct,
          disp_g0_eqn, 
          disp_g0_d, 
          disp_g0_r, 
          disp_g0_g, 
          disp_g0_fix,
          disp_g0_sci, 
          disp_g0_r_ang_theta, 
          disp_g0_eng, 
          disp_g0_ri,

          disp_g1_arrow_left, 
          disp_g1_arrow_up,
          disp_g1_arrow_down, 
          disp_g1_arrow_right,

          disp_g2_cvNum_minus, 
          disp_g2_ang,

          disp_g2_x10_minus,
          disp_g2_x10, 

          disp_g2_i,
          disp_g2_disp 
      }
    );
    }
    void TallenixUIBtn()
    {
      // The four d-pad buttons in the order up, down, left, right.
      m_tallenixUI.InitBtn(
        new ImageButton[]{
          dpad_btn_up,
          dpad_btn_down, 
          dpad_btn_left, 
          dpad_btn_right 
        }
      );
    }

  }
}
