/*
 * Cubic solver for a x³ + b x² + c x + d = 0 in closed form. It builds k = b² − 3ac, j = 2b³ −
 * 9abc + 27a²d and n = −1/(3a), plus t = (j² − 4k³)/(−27a²), which equals the cubic's
 * discriminant. When t is zero, the repeated-root formulas are used. Otherwise the code takes the
 * three complex cube roots C of g = (j + √(j² − 4k³))/2 and maps each to a root with n·(b + C +
 * k/C). Which results are then made real depends on the sign of t.
 */
using System;

using Calculator.Mode.Calc.Complx;

namespace Calculator.Mode.Calc.Eqn
{
internal class CalcEqnD3 : CalcEqnD
{
    /// <summary>
    /// The three cube roots of a complex number are spaced 120° apart in phase.
    /// </summary>
    private const double C_2PI_OVER_3 = 2 * Math.PI / 3;
    
    #region constructor
    public CalcEqnD3(ModeManager modeManager) : base(modeManager, 3)
    {
    }
    #endregion
    
    protected override void SolveRoot()
    {
        // parse data
        INumericData _a, _b, _c, _d, _k, _j, _n, _t, _X;
        int _iIter = -1;
        _a = m_lstPrompt.GetPromptValue(++_iIter);
        _b = m_lstPrompt.GetPromptValue(++_iIter);
        _c = m_lstPrompt.GetPromptValue(++_iIter);
        _d = m_lstPrompt.GetPromptValue(++_iIter);
        // Example x³ − 6x² + 11x − 6 (roots 1, 2, 3): k = 36 − 33 = 3 and j = −432 + 594 − 162 =
        // 0.
        _k = SMathBasic.SUBTRACT(SMathBasic.X_SQUARE(_b), SMathBasic.MULT(SMathBasic.MULT(NumDecimal.Create(3d), _a), _c));
        _j = SMathBasic.ADD(SMathBasic.SUBTRACT(SMathBasic.MULT(NumDecimal.Create(2d), SMathBasic.X_CUBE(_b)), SMathBasic.MULT(SMathBasic.MULT(SMathBasic.MULT(NumDecimal.Create(9d), _a), _b), _c)), SMathBasic.MULT(SMathBasic.MULT(NumDecimal.Create(27d), SMathBasic.X_SQUARE(_a)), _d));
        _n = SMathBasic.DIV(NumDecimal.Create(-1d), SMathBasic.MULT(NumDecimal.Create(3d), _a));
        // For that example t = (0 − 108)/(−27) = 4, which is above 0, so the three-real-roots
        // branch runs.
        _t = SMathBasic.DIV(SMathBasic.SUBTRACT(SMathBasic.X_SQUARE(_j), SMathBasic.MULT(NumDecimal.Create(4d), SMathBasic.X_CUBE(_k))), SMathBasic.MULT(NumDecimal.Create(-27d), SMathBasic.X_SQUARE(_a)));

        if(_t.DecimalData == 0)
        {
            // With t and k both zero, all three roots equal −b/(3a). For (x − 2)³ = x³ − 6x² + 12x
            // − 8, k = 36 − 36 = 0 and x = n·b = (−1/3)(−6) = 2.
            if(_k.DecimalData == 0) // Triple Roots
            {
                _X = SMathBasic.MULT(_n, _b);
                ApplyResult(E_EQN_SYMBOL.X, _X);
            }
            else // Simple Roots and a Double Root
            {
                // Simple root: (4abc − 9a²d − b³)/(a·k). k is non-zero in this branch.
                _X = SMathBasic.DIV(SMathBasic.SUBTRACT(SMathBasic.SUBTRACT(SMathBasic.MULT(SMathBasic.MULT(SMathBasic.MULT(NumDecimal.Create(4d), _a), _b), _c), SMathBasic.MULT(SMathBasic.MULT(NumDecimal.Create(9d), SMathBasic.X_SQUARE(_a)), _d)), SMathBasic.X_CUBE(_b)), SMathBasic.MULT(_a, _k));
                if(!ApplyResult(E_EQN_SYMBOL.X1, _X))
                {
                    return;
                }

                // Double root: (9ad − bc)/(2k).
                _X = SMathBasic.DIV(SMathBasic.SUBTRACT(SMathBasic.MULT(SMathBasic.MULT(NumDecimal.Create(9d), _a), _d), SMathBasic.MULT(_b, _c)), SMathBasic.MULT(NumDecimal.Create(2d), _k));
                ApplyResult(E_EQN_SYMBOL.X2, _X);
            }
        }
        else
        {
            NumComplex _g;
            // With k = 0, the general g would be (j + |j|)/2, which is 0 for a negative j. That
            // would make C zero and k/C a division by zero. Taking g = j keeps C non-zero, because
            // t ≠ 0 and k = 0 imply j ≠ 0.
            if(_k.DecimalData == 0)
            {
                _g = NumComplex.CreateComplex(_j);
            }
            else
            {
                INumericData _v = SMathBasicComplex.DIV(SMathBasicComplex.ADD(_j, SMathBasicComplex.ROOT_SQUARE(SMathBasic.SUBTRACT(SMathBasic.X_SQUARE(_j), SMathBasic.MULT(NumDecimal.Create(4d), SMathBasic.X_CUBE(_k))))), NumDecimal.Create(2d));
                // The complex square root can come back purely real, with no imaginary part. The
                // two creation paths cover that case and the complex case.
                _g = _v.Imaginary == null
                    ? NumComplex.CreateComplex(_v.Real)
                    : NumComplex.CreateComplex(_v.Real, _v.Imaginary);
            }

            INumericData _cubicRoot1, _cubicRoot2, _cubicRoot3;
            CubicRoots(_g, out _cubicRoot1, out _cubicRoot2, out _cubicRoot3);

            INumericData[] _arrResult =
            {
                GetFinalRootFromCubicRoot(_cubicRoot1, _n, _b, _k),
                GetFinalRootFromCubicRoot(_cubicRoot2, _n, _b, _k),
                GetFinalRootFromCubicRoot(_cubicRoot3, _n, _b, _k)
            };

            // A positive discriminant means three distinct real roots. Any imaginary parts left
            // here are residue from the complex arithmetic, so every result is cut to its real
            // part.
            if(_t.DecimalData > 0)
            {
                for(_iIter = 0; _iIter < _arrResult.Length; _iIter++)
                {
                    _arrResult[_iIter] = _arrResult[_iIter].Real;
                }
            }
            else
            {
                // A negative discriminant means one real root and a conjugate pair. The result
                // with the smallest absolute imaginary part is taken as the real one, and the
                // search stops early on an exact zero.
                int _iMin = 0;
                double _dbMin = double.MaxValue;
                for(_iIter = 0; _iIter < _arrResult.Length; _iIter++)
                {
                    double _curIm = Math.Abs(SMathBasicComplex.GetImaginary(_arrResult[_iIter]).DecimalData);

                    if(_curIm < _dbMin)
                    {
                        _dbMin = _curIm;
                        _iMin = _iIter;

                        if(_curIm == 0)
                        {
                            break;
                        }
                    }
                }

                _arrResult[_iMin] = _arrResult[_iMin].Real;
            }

            _iIter = -1;
            // Roots are stored as X1, X2, X3 in that order. The chain stops at the first invalid
            // one, because ApplyResult has already cleared the data.
            if(!ApplyResult(E_EQN_SYMBOL.X1, _arrResult[++_iIter]))
            {
                return;
            }

            if(!ApplyResult(E_EQN_SYMBOL.X2, _arrResult[++_iIter]))
            {
                return;
            }

            ApplyResult(E_EQN_SYMBOL.X3, _arrResult[++_iIter]);
        }
    }
    
    private static void CubicRoots(NumComplex complex, out INumericData item1, out INumericData item2, out INumericData item3)
    {
        // Takes the cube root of the magnitude and one third of the phase. The other two roots are
        // turned by ±2π/3.
        INumericData _r = SMathBasic.ROOT_CUBE(SMathBasicComplex.GetMagnitude(complex));
        double _th = SMathBasicComplex.GetPhaseRadian(complex) * (1d / 3);

        item1 = SMathBasicComplex.ConvertPolarToRect(_r, _th);
        item2 = SMathBasicComplex.ConvertPolarToRect(_r, _th - C_2PI_OVER_3);
        item3 = SMathBasicComplex.ConvertPolarToRect(_r, _th + C_2PI_OVER_3);
    }

    private static INumericData GetFinalRootFromCubicRoot(INumericData cubicRoot, INumericData x, INumericData b, INumericData e)
    {
        // Returns x·(b + cubicRoot + e/cubicRoot). The caller passes n, b and k, which gives n·(b
        // + C + k/C).
        return SMathBasicComplex.MULT(x, SMathBasicComplex.ADD(SMathBasicComplex.ADD(b, cubicRoot), SMathBasicComplex.DIV(e, cubicRoot)));
    }
}
}
