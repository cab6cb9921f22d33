/*
 * Provides the complex-number calculator mode. CalcComplx sets up its data manager, input receiver
 * and solver, and rounds displayed results one part at a time. CalcComplx_DataManager keeps each
 * new result in both rectangular and polar form, and decides which form is shown and whether its
 * real or imaginary component goes on the LCD. CalcComplx_DispManager reads those choices to light
 * the form indicators, pop up a long report with both forms, and redraw when the user toggles
 * between real and imaginary parts. The toggle state lives in the data manager and is reset
 * whenever SetNumResult stores a new result.
 */
namespace Calculator.Mode.Calc.Complx
{
    using Calculator.Mode.Calc.Complx.SpecialCtx;

    /// <summary>
    /// Complex mode.
    /// </summary>
    class CalcComplx : CalcBase
    {
        /// <summary>
        /// Set in InitDataAndDispManager to the same instance returned as the base data manager,
        /// kept with its concrete type so the complex-only members are reachable.
        /// </summary>
        CalcComplx_DataManager m_dataManagerRaw;

        public override ModeContextMenu ContextMenu
        {
            get
            {
                return CalcComplx_ContextMenu.SpecialContextMenu;
            }
        }

        public CalcComplx_DataManager Complx_DataManager
        {
            get
            {
                return m_dataManagerRaw;
            }
        }

        public CalcComplx(ModeManager modeManager)
            : base(modeManager)
        {
        }

        /// <summary>
        /// m_dataManagerRaw is assigned here, so Complx_DataManager stays null until this has run.
        /// </summary>
        protected override void InitDataAndDispManager(out CalcBase_DataManager dataManager, out IInputReceiver defaultInpReceiver, out ICalcSolver solver)
        { 
            m_dataManagerRaw = new CalcComplx_DataManager(IKey.Map, IKey.Data);
            dataManager = m_dataManagerRaw;
            defaultInpReceiver = new CalcComplx_InputReceiver(this);
            solver = new CalcComplx_Solver(this); 
        }

        /// <summary>
        /// Apply to the data about to shown on the LCD.
        /// </summary>
        /// <returns>true if applied</returns>
        protected override bool ExecuteRoundNumFromDisplay()
        {
            INumericData val = m_dataManager.NumResult;

            // Only a really complex result is rounded here, each part on its own. A part that
            // RoundNumValueFromDisplay does not round keeps its original value. The number is
            // rebuilt only if at least one part changed, so a rounded real part with an unrounded
            // imaginary part yields the rounded real plus the old imaginary.
            if (SMathBasicComplex.IsReallyComplex(val))
            {
                double? newRealPart;
                double? newImaginaryPart;
                bool isApply = false;
                double roundedValue;

                if (ResultTranslator.RoundNumValueFromDisplay(val.Real.DecimalData, out roundedValue))
                {
                    isApply = true;
                    newRealPart = roundedValue;
                }
                else
                {
                    newRealPart = null;
                }

                if (ResultTranslator.RoundNumValueFromDisplay(val.Imaginary.DecimalData, out roundedValue))
                {
                    isApply = true;
                    newImaginaryPart = roundedValue;
                }
                else
                {
                    newImaginaryPart = null;
                }

                if (isApply)
                {
                    INumericData real = (newRealPart == null ? val.Real : (INumericData)NumDecimal.Create(newRealPart.Value));
                    INumericData imaginary = (newImaginaryPart == null ? val.Imaginary : (INumericData)NumDecimal.Create(newImaginaryPart.Value));
                    SetResult_UseInRoundNumFromDisplay(NumComplex.CreateComplex(real, imaginary));
                }
                return isApply;
            }
            // Results that are not really complex use the base rounding.
            return base.ExecuteRoundNumFromDisplay();
        }
    }


    /// <summary>
    /// For complex mode.
    /// </summary>
    class CalcComplx_DataManager : CalcBase_DataManager
    {
        /// <summary>
        /// Flag the display reads; recomputed by AutoSetIsShowImaginaryResult and flipped by the
        /// toggle.
        /// </summary>
        bool m_isShowImaginaryResultAuto;
        /// <summary>
        /// Holds the user's toggle choice; SetNumResult clears it, so the choice lasts for one
        /// result.
        /// </summary>
        bool m_isShowImaginaryResultManual;

        /// <summary>
        /// Read by IsShowPolarForm: NONE defers to the stored display setting, POLAR forces polar
        /// form, and any other value forces rectangular form.
        /// </summary>
        E_COMPLX_FORCE_FORM m_complxForceForm;
        public E_COMPLX_FORCE_FORM ComplxForceForm
        {
            get
            {
                return m_complxForceForm;
            }
            set
            {
                m_complxForceForm = value;
            }
        }

        /// <returns>
        /// <para>result in polar form. Still complex number.</para>
        /// <para>Both magnitude and angle are within range Real.RangeNow.</para>
        /// </returns>
        INumericData m_numResultPolar;
        public INumericData NumResultPolar
        {
            get
            {
                return m_numResultPolar;
            }
        }

        /// <param name="map"></param>
        /// <param name="modeKeyData">for call like modeKeyData.GetSyntax(input)</param>
        public CalcComplx_DataManager(KeySharedMap map, IModeKeyData modeKeyData)
            : base(map, modeKeyData)
        {
        }

        public bool IsShowPolarForm
        {
            get
            {
                switch (m_complxForceForm)
                {
                    case E_COMPLX_FORCE_FORM.NONE:
                        return DataLoader.IsDispComplxPolarForm;
                    case E_COMPLX_FORCE_FORM.POLAR:
                        return true;
                    default:
                        return false;
                }
            }
        }

        public bool IsShowImaginaryResult
        {
            get
            {
                return m_isShowImaginaryResultAuto;
            }
        }

        public void AutoSetIsShowImaginaryResult()
        {
            // Shows the imaginary part when the user chose it, or when DecimalData is 0 for a
            // really complex result, so such a result does not open as a bare 0.
            m_isShowImaginaryResultAuto = (m_isShowImaginaryResultManual || (NumResult.DecimalData == 0 && SMathBasicComplex.IsReallyComplex(NumResult)));
        }

        /// <summary>
        /// toggle between "Real" and "Imaginary"
        /// </summary>
        public void ToggleIsShowImaginaryResult()
        {
            // The manual flag follows the toggle, so a redraw of the same result keeps the user's
            // choice through AutoSetIsShowImaginaryResult; a new result clears it.
            m_isShowImaginaryResultAuto = !m_isShowImaginaryResultAuto;
            m_isShowImaginaryResultManual = m_isShowImaginaryResultAuto;
        }

        protected override void SetNumResult(INumericData value)
        {
            base.SetNumResult(value);
            m_isShowImaginaryResultManual = false;
            // Polar form is computed once per new result. When it is not really complex, only its
            // Real part is kept as the polar result.
            m_numResultPolar = SMathBasicComplex.ConvertRectToPolar(NumResult);
            if (!SMathBasicComplex.IsReallyComplex(m_numResultPolar))
            {
                // it is in cartesian and is really real.
                m_numResultPolar = m_numResultPolar.Real;
            }
        }

        /// <summary>
        /// Result to show in LCD. To be updated after new calculation is performed.
        /// </summary>
        public override INumericData NumResultDisplay
        {
            get
            {
                INumericData toShow;
                // In polar form the Imaginary slot holds the angle, so the imaginary flag selects
                // the angle there and the imaginary part in rectangular form.
                if (IsShowPolarForm)
                {
                    toShow = m_numResultPolar;
                }
                else
                {
                    toShow = NumResult;
                }
                
                if (m_isShowImaginaryResultAuto && toShow.Imaginary != null) // the ui should show magnitude, angle. Not imaginary.
                {
                    return toShow.Imaginary;
                }
                return toShow;
           }
        }
    }



    /// <summary>
    /// For complex mode. Responsible to display the information Modebegin passed to it.
    /// <para>Check m_mode.State for what information to show.</para>
    /// </summary>
    class CalcComplx_DispManager : CalcBase_DispManager
    {
        CalcComplx_DataManager m_dataManagerRaw;

        public CalcComplx_DispManager(CalcBase mode, CalcComplx_DataManager dataManager)
            : base(mode)
        {
            m_dataManagerRaw = dataManager;
        }

        protected override void ShowDisplayForMode()
        {
            base.ShowDisplayForMode();
            // Adds the complex-mode indicator after the base mode display.
            m_commonDisp.ShowDisplayForModeComplx();
        }

        void PopupLongReportResultDisplay()
        {
            // Rectangular form goes on the first line and polar form on the second, where the
            // polar value's real slot is the magnitude and its imaginary slot the angle.
            System.Text.StringBuilder expression = m_tallenixUI.CleanBuilderForLongReport();

            INumericData res = m_dataManagerRaw.NumResult;
            expression.AppendFormat("{0} + {1}⋅i", 
                RawNumStrConverter.ToString_DisplayFloat(res.Real.DecimalData), 
                RawNumStrConverter.ToString_DisplayFloat(SMathBasicComplex.GetImaginary(res).DecimalData));
            expression.AppendLine();

            res = m_dataManagerRaw.NumResultPolar;
            expression.AppendFormat("{0} ∠ {1}", 
                RawNumStrConverter.ToString_DisplayFloat(res.Real.DecimalData), 
                RawNumStrConverter.ToString_DisplayFloat(SMathBasicComplex.GetImaginary(res).DecimalData));

            m_tallenixUI.TriggerPopupLongReport(expression.ToString());
        }

        protected override void ShowExtraIndicatorForResult()
        {
            // Indicators and the long report appear only when the form being shown has an
            // imaginary component. The second indicator marks that the angle (polar) or the
            // imaginary part (rectangular) is on screen.
            if (m_dataManagerRaw.IsShowPolarForm)
            {
                if (m_dataManagerRaw.NumResultPolar.Imaginary != null)
                {
                    m_tallenixUI.Disp_Show(E_UI_IMG.DISP_G0_RI);
                    PopupLongReportResultDisplay();
                    if (m_dataManagerRaw.IsShowImaginaryResult)
                    {
                        m_tallenixUI.Disp_Show(E_UI_IMG.DISP_G2_ANG);
                    }
                }
            }
            else
            {
                if (m_dataManagerRaw.NumResult.Imaginary != null)
                {
                    m_tallenixUI.Disp_Show(E_UI_IMG.DISP_G0_RI);
                    PopupLongReportResultDisplay();
                    if (m_dataManagerRaw.IsShowImaginaryResult)
                    {
                        m_tallenixUI.Disp_Show(E_UI_IMG.DISP_G2_I);
                    }
                }
            }
        }

        protected override void PrepareOfficialUpdateDisplayForCalcResult()
        {
            // Recomputes the displayed imaginary flag before an official result display, keeping a
            // manual toggle made for the current result.
            m_dataManagerRaw.AutoSetIsShowImaginaryResult();
        }

        public void ToggleDisplayRealVsImaginary()
        {
            // Does nothing when IsAllowToggleDisplay refuses. Otherwise the flag is flipped first
            // so the redraw that follows reads it, and the state is marked to skip the next result
            // display before the result is prepared and shown again.
            if (!IsAllowToggleDisplay())
            {
                return;
            }
            m_dataManagerRaw.ToggleIsShowImaginaryResult();
            m_crtState.MarkSkipNextResultDisplay();
            PrepareShowDisplayForCalcResult();
            ShowDisplayForCalcResult();
        }
    }
}
