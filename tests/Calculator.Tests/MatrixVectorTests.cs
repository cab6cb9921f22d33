/*
 * Checks MAT and VCT modes through Keypad: defining and editing matrices and vectors, determinant,
 * inverse, product, sum, transpose, dot and cross product, magnitude, and the Math and Dim errors.
 * The constants hold menu key sequences. Num types one number ended by =, and Define chains the
 * menu keys, the size and the elements row by row, then presses AC twice to leave the editor. A
 * matrix result shows only its size on the result line, and its entries appear in Popup, which is
 * compared with carriage returns removed.
 */
using System.Linq;
using Xunit;

namespace Calculator.Tests
{
    public class MatrixVectorTests
    {
        /// <summary>
        /// MODE ×3, then 2 or 3, opens MAT or VCT.
        /// </summary>
        const string MAT = "img_g1_mode img_g1_mode img_g1_mode btn_g0_num2 ";
        const string VCT = "img_g1_mode img_g1_mode img_g1_mode btn_g0_num3 ";
        const string EQ = "btn_g0_op_equal";
        const string AC2 = "btn_g0a_ac btn_g0a_ac ";
        // SHIFT 4 3 n / SHIFT 5 3 n put variable n (1 = A) into the formula.
        const string MatA = "img_g1_shift btn_g0_num4 btn_g0_num3 btn_g0_num1 ", MatB = "img_g1_shift btn_g0_num4 btn_g0_num3 btn_g0_num2 ";
        const string MatC = "img_g1_shift btn_g0_num4 btn_g0_num3 btn_g0_num3 ";
        const string VctA = "img_g1_shift btn_g0_num5 btn_g0_num3 btn_g0_num1 ", VctB = "img_g1_shift btn_g0_num5 btn_g0_num3 btn_g0_num2 ";
        /// <summary>
        /// Det and Trn are on the second page of the SHIFT 4 menu, reached with ▶.
        /// </summary>
        const string Det = "img_g1_shift btn_g0_num4 dpad_btn_right btn_g0_num1 ", Trn = "img_g1_shift btn_g0_num4 dpad_btn_right btn_g0_num2 ";

        /// <summary>
        /// Keys for typing a number: digits, with a leading '-' as (−).
        /// </summary>
        static string Num(string n) =>
            string.Join(" ", n.Select(c => c == '-' ? "btn_g1_minus" : "btn_g0_num" + c)) + " " + EQ + " ";

        /// <summary>
        /// Defines variable var (1 = A) as a rows x cols matrix (cols 0: a vector of length rows).
        /// </summary>
        static string Define(int var, int rows, int cols, params string[] elements) =>
            (cols == 0 ? "img_g1_shift btn_g0_num5 btn_g0_num1 btn_g0_num" + var + " " + Num(rows.ToString())
                : "img_g1_shift btn_g0_num4 btn_g0_num1 btn_g0_num" + var + " " + Num(rows.ToString()) + Num(cols.ToString()))
            + string.Concat(elements.Select(Num)) + AC2;

        /// <summary>
        /// A = [[2,1],[4,3]] and B = [[1,2],[3,4]], shared by several tests.
        /// </summary>
        static readonly string DefAB = Define(1, 2, 2, "2", "1", "4", "3") + Define(2, 2, 2, "1", "2", "3", "4");

        [Fact]
        public void G1_DefineAndEditMatrix()
        {
            // SHIFT 4 1 1, then 2 = 2 =, makes A a 2x2 matrix, and the editor asks for element
            // 1,1.
            var calc = new Keypad().Type(MAT + "img_g1_shift btn_g0_num4 btn_g0_num1 btn_g0_num1 btn_g0_num2 " + EQ + " btn_g0_num2 " + EQ);
            Assert.Contains("Edit Matrix[2x2] 1, 1:", calc.Phone.Popup());
            calc.Type("btn_g0_num2 " + EQ + " btn_g0_num1 " + EQ + " btn_g0_num4 " + EQ + " btn_g0_num3 " + EQ);
            Assert.Contains("<2>        1 \n4          3", calc.Phone.Popup().Replace("\r", ""));
            // SHIFT 4 2 1 edits A; down then right reaches element 2,2, and 9 replaces 3.
            // Recalling A shows the size as 2________2 and the entries in Popup.
            calc.Type(AC2 + "img_g1_shift btn_g0_num4 btn_g0_num2 btn_g0_num1 dpad_btn_down dpad_btn_right btn_g0_num9 " + EQ + " " + AC2 + MatA + EQ);
            Assert.Equal("A{SQUARE_BRACKET_A}22{SQUARE_BRACKET_B}", calc.Input);
            Assert.Equal("2________2", calc.Result);
            Assert.Contains("Matrix[2x2]:\n2          1 \n4          9", calc.Phone.Popup().Replace("\r", ""));
        }

        /// <summary>
        /// det A = 2·3−1·4 = 2. A⁻¹ = [[3,−1],[−4,2]]/2 = [[1.5,−0.5],[−2,1]]. AB =
        /// [[5,8],[13,20]], A+B = [[3,3],[7,7]], and the transpose of A is [[2,4],[1,3]].
        /// </summary>
        [Theory]
        [InlineData(Det + MatA, "2.", null)]
        [InlineData(MatA + "btn_g1_x_neg1 ", "2________2", "1.50       -0.50 \n-2         1")]
        [InlineData(MatA + "btn_g0_op_mul " + MatB, "2________2", "5          8 \n13         20")]
        [InlineData(MatA + "btn_g0_op_add " + MatB, "2________2", "3          3 \n7          7")]
        [InlineData(Trn + MatA, "2________2", "2          4 \n1          3")]
        public void G2_MatrixOperations(string keys, string result, string popup)
        {
            var calc = new Keypad().Type(MAT + DefAB + keys + EQ);
            Assert.Equal(result, calc.Result);
            if (popup != null)
                Assert.Contains(popup, calc.Phone.Popup().Replace("\r", ""));
        }

        [Fact]
        public void G2_ShiftEqualStepsThroughTheInverse()
        {
            // SHIFT = after a matrix result steps through its entries row by row: 1.5, then −0.5,
            // then −2 at 2,1.
            var calc = new Keypad().Type(MAT + DefAB + MatA + "btn_g1_x_neg1 " + EQ + " img_g1_shift " + EQ);
            Assert.Equal("1.5", calc.Result);
            calc.Type(EQ);
            Assert.Equal("-0.5", calc.Result);
            calc.Type(EQ);
            Assert.Equal("-2.", calc.Result);
            Assert.Contains("View Matrix[2x2] 2, 1:", calc.Phone.Popup());
        }

        [Theory]
        [InlineData(2, 2, new[] { "1", "2", "2", "4" }, MatC + "btn_g1_x_neg1 ", "Math ERROR")]
        [InlineData(3, 3, new[] { "1", "0", "0", "0", "1", "0", "0", "0", "1" }, MatA + "btn_g0_op_mul " + MatC, "Dim ERROR")]
        public void G3_SingularInverseAndSizesThatDontFit(int rows, int cols, string[] elements, string keys, string error)
        {
            // C = [[1,2],[2,4]] has det 0, so its inverse is Math ERROR. The 2x2 A times a 3x3 C
            // is Dim ERROR.
            var calc = new Keypad().Type(MAT + DefAB + Define(3, rows, cols, elements) + keys + EQ);
            Assert.Equal(error, calc.Input.Trim());
        }

        [Theory]
        [InlineData(VctA + "img_g1_shift btn_g0_num5 dpad_btn_right btn_g0_num1 " + VctB, "32.", null)]
        [InlineData(VctA + "btn_g0_op_mul " + VctB, "_________3", "Vector[3]:\n-3         6          -3")]
        [InlineData("img_g1_shift btn_g1_parenthesis_b " + VctA, "3.741657387", null)]
        public void G4_VectorProductsAndMagnitude(string keys, string result, string popup)
        {
            // A = (1,2,3) and B = (4,5,6). A·B = 4+10+18 = 32. A×B = (2·6−3·5, 3·4−1·6, 1·5−2·4) =
            // (−3,6,−3). |A| = √14 = 3.741657387.
            var calc = new Keypad().Type(VCT + Define(1, 3, 0, "1", "2", "3") + Define(2, 3, 0, "4", "5", "6") + keys + EQ);
            Assert.Equal(result, calc.Result);
            if (popup != null)
                Assert.Contains(popup, calc.Phone.Popup().Replace("\r", ""));
        }

        // Det runs through the LU factorization: each row swap of the pivoting flips the sign.
        [Theory]
        [InlineData(2, new[] { "1", "2", "3", "4" }, "-2.")]                          // larger pivot below: one swap
        [InlineData(3, new[] { "0", "1", "0", "0", "0", "1", "1", "0", "0" }, "1.")]  // two swaps
        [InlineData(3, new[] { "1", "2", "3", "4", "5", "6", "7", "8", "0" }, "27.")]
        [InlineData(3, new[] { "1", "2", "3", "4", "5", "6", "7", "8", "9" }, "0.")] // singular
        public void Det_SignFollowsRowSwaps(int n, string[] elements, string det)
        {
            // For [[1,2,3],[4,5,6],[7,8,0]]: det = 1(0−48) − 2(0−42) + 3(32−35) = −48+84−9 = 27.
            var calc = new Keypad().Type(MAT + Define(1, n, n, elements) + Det + MatA + EQ);
            Assert.Equal(det, calc.Result);
        }

        [Fact]
        public void Inverse_UndoesTheRowSwapsOfThePivoting()
        {
            // A cyclic permutation needs two swaps; its inverse is its transpose.
            var calc = new Keypad().Type(MAT + Define(1, 3, 3, "0", "1", "0", "0", "0", "1", "1", "0", "0") + MatA + "btn_g1_x_neg1 " + EQ);
            // The expected rows (0,0,1), (1,0,0), (0,1,0) are the transpose of A.
            Assert.Contains("0          0          1 \n1          0          0 \n0          1          0", calc.Phone.Popup().Replace("\r", ""));
        }

        [Theory]
        [InlineData(Det + MatA)]
        [InlineData(MatA + "btn_g1_x_neg1 ")]
        public void NonSquare_DetAndInverseGiveDimError(string keys)
        {
            // A 2x3 matrix has neither a determinant nor an inverse.
            var calc = new Keypad().Type(MAT + Define(1, 2, 3, "1", "2", "3", "4", "5", "6") + keys + EQ);
            Assert.Equal("Dim ERROR", calc.Input.Trim());
        }

        [Theory]
        [InlineData(VctA + "btn_g0_op_add " + VctB)]
        [InlineData(VctA + "btn_g0_op_mul " + VctB)]
        public void Vectors_OfDifferentLengthGiveDimError(string keys)
        {
            // B has length 2 against A's 3, so both + and × give Dim ERROR.
            var calc = new Keypad().Type(VCT + Define(1, 3, 0, "1", "2", "3") + Define(2, 2, 0, "1", "0") + keys + EQ);
            Assert.Equal("Dim ERROR", calc.Input.Trim());
        }
    }
}
