/*
 * Supplies the calculator's arithmetic and functions over INumericData, plus numeric integration,
 * differentiation and coordinate conversion. Binary arithmetic first brings both operands to a
 * common form through NumericHelper, then calls the left operand's own operation. The integration,
 * derivative and conversion routines are built from those same ADD, SUBTRACT, MULT and DIV calls.
 * Transcendental functions work on the double DecimalData and wrap the result with
 * NumDecimal.Create. Roots, powers and inverse go through NumericData and convert back using the
 * input's Form. Trigonometric functions convert from the current angle unit with SSMath and return
 * fixed values at exact quarter turns.
 */
using System;
using Calculator;

namespace Calculator
{
    static class SMathBasic
    {
        public const double DERIVATIVE_DEFAULT_H = 1.0E-5;

        static double AngleFunc(double radInput, double res0, double res90, double res180, double res270, Func<double, double> functResOther)
        {
            // IEEERemainder reduces the angle to the range -π to π; 3π/2 becomes -π/2 and yields
            // res270, and 5π/2 becomes π/2 and yields res90.
            double inputMod = System.Math.IEEERemainder(radInput, System.Math.PI * 2);
            if (SS.IsEqual(inputMod, 0)) {
                return res0;
            }
            if (SS.IsEqual(inputMod, System.Math.PI / 2)) {
                return res90;
            }
            // Both ends are tested because a half turn can reduce to either -π or π.
            if (SS.IsEqual(inputMod, -System.Math.PI) || SS.IsEqual(inputMod, System.Math.PI)) {
                return res180;
            }
            if (SS.IsEqual(inputMod, -System.Math.PI / 2)) {
                return res270;
            }
            // Any other angle reaches the function already reduced.
            return functResOther(inputMod);
        }

        public static Func<INumericData, INumericData, INumericData> GetAdd(bool isAdd)
        {
            if (isAdd) {
                return ADD;
            }
            return SUBTRACT;
        }

        public static Func<INumericData, INumericData, INumericData> GetMult(bool isMult)
        {
            if (isMult) {
                return MULT;
            }
            return DIV;
        }

        public static INumericData EXP(INumericData pLeft, INumericData pRight)
        {
            // Scales the left operand by the value SSMath.E returns for the right operand, the
            // same helper TEN_CIRCUMFLEX_X uses.
            return MULT(pLeft, NumDecimal.Create(SSMath.E(pRight.DecimalData)));
        }

        public static INumericData TEN_CIRCUMFLEX_X(INumericData pLeft)
        {
            return NumDecimal.Create(SSMath.E(pLeft.DecimalData));
        }

        public static INumericData E_CIRCUMFLEX_X(INumericData pLeft)
        {
            return NumDecimal.Create(System.Math.Exp(pLeft.DecimalData));
        }

        public static INumericData ADD(INumericData pLeft, INumericData pRight)
        {
            INumericData leftNew;
            INumericData rightNew;
            // The PLUS_SUB interaction lets the helper pick forms for addition and subtraction,
            // separately from the MULT_DIV forms used below.
            NumericHelper.ConvertForInteraction(pLeft, pRight, E_NUMERIC_INTERACTION.PLUS_SUB, out leftNew, out rightNew);
            return leftNew.Add(rightNew);
        }

        public static INumericData SUBTRACT(INumericData pLeft, INumericData pRight)
        {
            INumericData leftNew;
            INumericData rightNew;
            NumericHelper.ConvertForInteraction(pLeft, pRight, E_NUMERIC_INTERACTION.PLUS_SUB, out leftNew, out rightNew);
            return leftNew.Subtract(rightNew);
        }

        public static INumericData MULT(INumericData pLeft, INumericData pRight)
        {
            INumericData leftNew;
            INumericData rightNew;
            NumericHelper.ConvertForInteraction(pLeft, pRight, E_NUMERIC_INTERACTION.MULT_DIV, out leftNew, out rightNew);
            return leftNew.Multiply(rightNew);
        }

        public static INumericData DIV(INumericData pLeft, INumericData pRight)
        {
            INumericData leftNew;
            INumericData rightNew;
            NumericHelper.ConvertForInteraction(pLeft, pRight, E_NUMERIC_INTERACTION.MULT_DIV, out leftNew, out rightNew);
            return leftNew.Divide(rightNew);
        }

        public static void ADD_ASSIGN(ref INumericData pLeft, INumericData pRight)
        {
            pLeft = ADD(pLeft, pRight);
        }

        public static void SUBTRACT_ASSIGN(ref INumericData pLeft, INumericData pRight)
        {
            pLeft = SUBTRACT(pLeft, pRight);
        }

        public static void DIV_ASSIGN(ref INumericData pLeft, INumericData pRight)
        {
            pLeft = DIV(pLeft, pRight);
        }

        public static void MULT_ASSIGN(ref INumericData pLeft, INumericData pRight)
        {
            pLeft = MULT(pLeft, pRight);
        }

        public static INumericData MOD(INumericData pLeft, INumericData pRight)
        {
            // C# remainder on doubles keeps the sign of the left operand, so -7 mod 3 gives -1.
            return NumDecimal.Create(pLeft.DecimalData % pRight.DecimalData);
        }

        public static INumericData ABS(INumericData pLeft)
        {
            // Non-negative input is returned as the same instance rather than a new value.
            if (pLeft.DecimalData < 0) {
                return MINUS(pLeft);
            }
            return pLeft;
        }

        public static INumericData MINUS(INumericData pLeft)
        {
            return pLeft.Minus();
        }

        public static INumericData RADIAN_SIN(double pLeft)
        {
            return NumDecimal.Create(AngleFunc(pLeft, 0, 1, 0, -1, System.Math.Sin));
        }

        public static INumericData RADIAN_COS(double pLeft)
        {
            return NumDecimal.Create(AngleFunc(pLeft, 1, 0, -1, 0, System.Math.Cos));
        }

        public static INumericData RADIAN_TAN(double pLeft)
        {
            // Tangent is NaN at a quarter and three-quarter turn and exactly 0 at zero and half a
            // turn.
            return NumDecimal.Create(AngleFunc(pLeft, 0, double.NaN, 0, double.NaN, System.Math.Tan));
        }

        public static INumericData SIN(INumericData pLeft)
        {
            return RADIAN_SIN(SSMath.ToRadian(pLeft.DecimalData));
        }

        public static INumericData SINH(INumericData pLeft)
        {
            return NumDecimal.Create(System.Math.Sinh(pLeft.DecimalData));
        }

        public static INumericData COS(INumericData pLeft)
        {
            return RADIAN_COS(SSMath.ToRadian(pLeft.DecimalData));
        }

        public static INumericData COS_INVERSE(INumericData pLeft)
        {
            return NumDecimal.Create(SSMath.FromRadianToResult(System.Math.Acos(pLeft.DecimalData)));
        }

        public static INumericData COSH(INumericData pLeft)
        {
            return NumDecimal.Create(System.Math.Cosh(pLeft.DecimalData));
        }

        public static INumericData TAN(INumericData pLeft)
        {
            return RADIAN_TAN(SSMath.ToRadian(pLeft.DecimalData));
        }

        public static INumericData TANH(INumericData pLeft)
        {
            return NumDecimal.Create(System.Math.Tanh(pLeft.DecimalData));
        }

        public static double Atan2(INumericData pLeft, INumericData pRight)
        {
            // The right operand is passed as y and the left as x, so the result is the radian
            // angle of the point (left, right).
            return System.Math.Atan2(pRight.DecimalData, pLeft.DecimalData);
        }

        public static INumericData ROOT_SQUARE(INumericData pLeft)
        {
            // Computed on Data rather than DecimalData, then converted back using the input's
            // Form.
            return NumericData.Sqrt(pLeft.Data).ToNumericForFractionPowered(pLeft.Form);
        }

        public static INumericData ROOT_CUBE(INumericData pLeft)
        {
            return NumericData.Cbrt(pLeft.Data).ToNumericForFractionPowered(pLeft.Form);
        }

        public static INumericData X_SQUARE(INumericData pLeft)
        {
            return NumericData.Multiply(pLeft.Data, pLeft.Data).ToNumericForFractionPowered(pLeft.Form);
        }

        public static INumericData X_CUBE(INumericData pLeft)
        {
            return NumericData.Multiply(pLeft.Data, NumericData.Multiply(pLeft.Data, pLeft.Data)).ToNumericForFractionPowered(pLeft.Form);
        }

        public static INumericData LOG(INumericData pLeft)
        {
            return NumDecimal.Create(System.Math.Log10(pLeft.DecimalData));
        }

        public static INumericData LN(INumericData pLeft)
        {
            return NumDecimal.Create(System.Math.Log(pLeft.DecimalData));
        }

        public static INumericData X_INVERSE(INumericData pLeft)
        {
            return NumericData.Inverse(pLeft.Data).ToNumericForFractionPowered(pLeft.Form);
        }

        public static INumericData IntegrationSimpsonsRule(Func<INumericData, INumericData> func, Func<bool> isLastFuncFailed, INumericData a, INumericData b, Int32 n)
        {
            // MathError is returned as soon as any evaluation fails; isLastFuncFailed is checked
            // after every call to func.
            INumericData result = NumDecimal.MathError;
            INumericData h = DIV(SUBTRACT(b, a), NumDecimal.Create(n));
            INumericData xk = a;
            INumericData sumAll;
            INumericData fxk = func(a);
            if (isLastFuncFailed()) {
                return result;
            }
            INumericData fxn = func(b);
            if (isLastFuncFailed()) {
                return result;
            }
            sumAll = ADD(fxk, fxn);
            int k = 1;
            // The first interior point gets weight 4, then weights alternate 4, 2, 4; for n = 4
            // the sum is f(x0) + 4f(x1) + 2f(x2) + 4f(x3) + f(x4), scaled by h/3 below.
            bool cofCheck = (k % 2 == 0);
            INumericData cofTwo = NumDecimal.Create(2.0);
            INumericData cofFor = NumDecimal.Create(4.0);
            // Interior points are reached by adding h repeatedly from a; with n = 1 the loop does
            // not run and the result is (f(a) + f(b)) times h/3.
            while (k < n) {
                xk = ADD(xk, h);
                fxk = (cofCheck ? cofTwo : cofFor);
                fxn = func(xk);
                if (isLastFuncFailed()) {
                    return result;
                }
                sumAll = ADD(sumAll, MULT(fxk, fxn));
                ++k;
                cofCheck = !cofCheck;
            }
            result = MULT(sumAll, DIV(h, NumDecimal.Create(3.0)));
            return result;
        }

        public static INumericData Derivative(Func<INumericData, INumericData> func, Func<bool> isLastFuncFailed, INumericData x, INumericData h)
        {
            // A zero step would divide by zero in the final formula.
            if (h.DecimalData == 0.0) {
                return NumDecimal.MathError;
            }

            INumericData result = NumDecimal.MathError;
            INumericData fx3F;
            INumericData fx4B;
            INumericData fx1F;
            INumericData fx2B;

            INumericData val2h = MULT(NumDecimal.Create(2.0), h);
            fx3F = func(SUBTRACT(x, val2h));
            if (isLastFuncFailed()) {
                return result;
            }
            fx4B = func(ADD(x, val2h));
            if (isLastFuncFailed()) {
                return result;
            }
            fx1F = func(SUBTRACT(x, h));
            if (isLastFuncFailed()) {
                return result;
            }
            fx2B = func(ADD(x, h));
            if (isLastFuncFailed()) {
                return result;
            }

            // val2h is reused here to hold the constant 8.
            val2h = NumDecimal.Create(8.0);
            fx1F = MULT(val2h, fx1F);
            fx2B = MULT(val2h, fx2B);

            // Five-point central difference (f(x−2h) − 8f(x−h) + 8f(x+h) − f(x+2h)) / 12h, where
            // fx3F, fx1F, fx2B and fx4B hold f(x−2h), 8f(x−h), 8f(x+h) and f(x+2h).
            result = DIV(SUBTRACT(ADD(SUBTRACT(fx3F, fx1F), fx2B), fx4B), MULT(NumDecimal.Create(12.0), h));
            return result;
        }

        public static void ConvertRecToPol(INumericData[] arr)
        {
            INumericData inpXInNum = arr[0];
            INumericData inpYInNum = arr[1];
            // r is the square root of x² + y², so x = 3, y = 4 gives r = 5.
            INumericData r = ROOT_SQUARE(ADD(X_SQUARE(inpXInNum), X_SQUARE(inpYInNum)));
            INumericData theta;
            if (r.DecimalData != 0) {
                // Arccosine only covers the upper half-plane, so theta is negated for negative y;
                // x = 0, y = -2 gives r = 2 and minus a quarter turn, in the result angle unit.
                theta = COS_INVERSE(DIV(inpXInNum, r));
                if (inpYInNum.DecimalData < 0) {
                    theta = MINUS(theta);
                }
            } else {
                // At the origin the angle is undefined, so theta becomes MathError while r is
                // still stored.
                theta = NumDecimal.MathError;
            }
            // Results overwrite the input array in place: index 0 gets r and index 1 gets theta.
            arr[0] = r;
            arr[1] = theta;
        }

        public static void ConvertPolToRec(INumericData[] arr)
        {
            INumericData inpR = arr[0];
            INumericData inpTheta = arr[1];
            // theta is read in the current angle unit, since COS and SIN convert it to radians
            // first.
            INumericData x = MULT(inpR, COS(inpTheta));
            INumericData y = MULT(inpR, SIN(inpTheta));
            arr[0] = x;
            arr[1] = y;
        }
    }
}
