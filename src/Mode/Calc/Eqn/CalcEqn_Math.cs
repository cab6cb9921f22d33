/*
 * Solves a·x² + b·x + c = 0 with the calculator's numeric helpers and returns how many roots it
 * produced as NO_ROOT, ONE_ROOT or TWO_ROOT. The discriminant picks the branch, and complex roots
 * are produced only when the caller allows them. Any root flagged as a math error turns the result
 * into NO_ROOT.
 */
using Calculator.Mode.Calc.Complx;

namespace Calculator.Mode.Calc.Eqn 
{
    internal static class CalcEqn_Math
    {
        #region CONST
        public const int NO_ROOT = 0;
        public const int ONE_ROOT = 1;
        public const int TWO_ROOT = 2;
        #endregion CONST

        /// <summary>
        /// A root counts as valid unless its decimal data is flagged by SSMath.IsMathError.
        /// </summary>
        public static bool IsRootValid(INumericData value) 
        {
            return !SSMath.IsMathError(value.DecimalData);
        }

        public static int SolveD2(INumericData a, INumericData b, INumericData c, bool isAllowImRoot, out INumericData x1, out INumericData x2) 
        {
            // Both outputs start null; ONE_ROOT leaves x2 null, and NO_ROOT can return with x1
            // already set when the second root fails.
            x1 = null;
            x2 = null;

            var delta = SMathBasic.SUBTRACT(SMathBasic.X_SQUARE(b), SMathBasic.MULT(SMathBasic.MULT(NumDecimal.Create(4), a), c));
            var negB = SMathBasic.MINUS(b);
            var denom = SMathBasic.MULT(NumDecimal.Create(2), a);

            // Positive discriminant: x = (−b ± √Δ) / 2a, e.g. a=1, b=−3, c=2 gives Δ=1 and roots 2
            // and 1.
            if (delta.DecimalData > 0)
            {
                // 2 roots
                var sqrtDelta = SMathBasic.ROOT_SQUARE(delta);
                x1 = SMathBasic.DIV(SMathBasic.ADD(negB, sqrtDelta), denom);
                if (!IsRootValid(x1)) 
                {
                    return NO_ROOT;
                }
                x2 = SMathBasic.DIV(SMathBasic.SUBTRACT(negB, sqrtDelta), denom);
                if (!IsRootValid(x2)) 
                {
                    return NO_ROOT;
                }
                return TWO_ROOT;
                
            }
            else if (delta.DecimalData < 0)
            {
                if (!isAllowImRoot) 
                {
                    return NO_ROOT;
                }
                // 2 complex roots
                var newReal = SMathBasic.DIV(negB, denom);
                // (b/2a)² − c/a equals Δ/4a², negative here, so its absolute value yields the
                // imaginary part √(−Δ)/2|a|; for x² + 2x + 5 that is 2, giving −1 + 2i and −1 −
                // 2i.
                var newIm = SMathBasic.ROOT_SQUARE(SMathBasic.ABS(
                                                        SMathBasic.SUBTRACT(
                                                            SMathBasic.X_SQUARE(SMathBasic.DIV(b, denom)),
                                                            SMathBasic.DIV(c, a))));
                x1 = NumComplex.CreateComplex(newReal, newIm);
                if (!IsRootValid(x1)) 
                {
                    return NO_ROOT;
                }
                newIm = SMathBasic.MINUS(newIm);
                x2 = NumComplex.CreateComplex(newReal, newIm);
                if (!IsRootValid(x2)) 
                {
                    return NO_ROOT;
                }
                return TWO_ROOT;
            }
            else
            {
                // 1 root
                x1 = SMathBasic.DIV(negB, denom);
                if (!IsRootValid(x1)) 
                {
                    return NO_ROOT;
                }
                return ONE_ROOT;
            }
        }
    }
}
