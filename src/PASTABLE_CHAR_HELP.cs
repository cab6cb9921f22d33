/*
 * Lists the characters the calculator names for pasted formulas and formula codes, plus
 * one-element separator arrays. AppendHelp writes two groups of these characters into a caller's
 * builder as help text. The groups are the only place the characters are collected. The separator
 * properties expose fixed arrays of single separator characters.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Calculator 
{
    internal static class PASTABLE_CHAR_HELP
    {        
        public const char DIGIT_0 = '0';
        public const char DIGIT_1 = '1';
        public const char DIGIT_2 = '2';
        public const char DIGIT_3 = '3';
        public const char DIGIT_4 = '4';
        public const char DIGIT_5 = '5';
        public const char DIGIT_6 = '6';
        public const char DIGIT_7 = '7';
        public const char DIGIT_8 = '8';
        public const char DIGIT_9 = '9';
        public const char DIGIT_DOT = '.';
        public const char EXP = 'E'; // Scientific Standard Notation
        /// <summary>
        /// The same character as FORMULA_CODE_ENUM_EXTEND, so a single 'e' matches both constants.
        /// </summary>
        public const char EXP_ALT = 'e'; // Scientific Standard Notation
        public const char PI = 'π';

        public const char ADD = '+';
        public const char SUBTRACT = '-';
        public const char MULTIPLY = '*';
        public const char MULTIPLY_ALT = '×';
        public const char DIVIDE = '/';
        public const char DIVIDE_ALT = '÷';
        public const char MOD = '%';

        public const char PARENTHESIS_A = '(';
        public const char PARENTHESIS_B = ')';

        public const char EQUAL_SOLVE = '=';
        public const char COLON = ':'; // List separator 1, 2: 1, 2

        public const char CIRCUMFLEX = '^';
        public const char FACTORIAL = '!';

        public const char VAR_A = 'A';
        public const char VAR_A_ALT = 'a';
        public const char VAR_B = 'B';
        public const char VAR_B_ALT = 'b';
        public const char VAR_C = 'C';
        public const char VAR_C_ALT = 'c';
        public const char VAR_D = 'D';
        public const char VAR_D_ALT = 'd';
        public const char VAR_F = 'F';
        public const char VAR_F_ALT = 'f';
        public const char VAR_X = 'X';
        public const char VAR_X_ALT = 'x';
        public const char VAR_Y = 'Y';
        public const char VAR_Y_ALT = 'y';
        public const char VAR_M = 'M';
        public const char VAR_M_ALT = 'm';

        /// <summary>
        /// U+2044 FRACTION SLASH, a different character from DIVIDE's ASCII '/'.
        /// </summary>
        public const char FRACTION = '⁄';

        public const char ROOT_CUBE = '∛';
        public const char ROOT_SQUARE = '√';
        public const char X_CUBE = '³';
        public const char X_SQUARE = '²';
        public const char DEGREE = '°';

        public const char UNKNOWN = '?';

        /// <summary>
        /// The formula-code characters overlap with formula characters: SEPARATOR_DOT equals
        /// DIGIT_DOT, SEPARATOR_COLON equals COLON and SEPARATOR_SLASH equals DIVIDE.
        /// </summary>
        public const char FORMULA_CODE_ENUM_SIMPLE = 's';
        public const char FORMULA_CODE_ENUM_EXTEND = 'e';
        public const char SEPARATOR_SEMICOL = ';';
        public const char SEPARATOR_DOT = '.';
        public const char SEPARATOR_VERTI_BAR = '|';
        public const char SEPARATOR_COLON = ':';
        public const char SEPARATOR_SLASH = '/';

        // Not-yet-parse characters/tokens that can be recognized (and maybe ignored) during pasting
        private static char[] s_arrGroup1 = new char[] {
            DIGIT_0, DIGIT_1, DIGIT_2, DIGIT_3, DIGIT_4, DIGIT_5, DIGIT_6, DIGIT_7, DIGIT_8, DIGIT_9, DIGIT_DOT, EXP, EXP_ALT, PI,
            ADD, SUBTRACT, MULTIPLY, MULTIPLY_ALT, DIVIDE, DIVIDE_ALT, MOD
        };
        /// <summary>
        /// Group 2 holds the brackets, equals, list colon, power and factorial, the variable
        /// letters in both cases, and the fraction, root, power and degree symbols. The separators
        /// and UNKNOWN are in neither group, so the help text does not show them.
        /// </summary>
        private static char[] s_arrGroup2 = new char[] {
            PARENTHESIS_A, PARENTHESIS_B, EQUAL_SOLVE, COLON, CIRCUMFLEX, FACTORIAL,

            VAR_A, VAR_A_ALT, VAR_B, VAR_B_ALT, VAR_C, VAR_C_ALT, VAR_D, VAR_D_ALT, VAR_F, VAR_F_ALT,
            VAR_X, VAR_X_ALT, VAR_Y, VAR_Y_ALT, VAR_M, VAR_M_ALT,

            FRACTION, ROOT_CUBE, ROOT_SQUARE, X_CUBE, X_SQUARE, DEGREE
        };

        /// <summary>
        /// Appends to the given builder without clearing it. It writes group 1 on one line and
        /// group 2 on the next, with no newline after the last character.
        /// </summary>
        public static void AppendHelp(StringBuilder builder)
        {
            // Can be altered, just a simple example message
            builder.Append("Characters in button group 1: ");
            // Each character is followed by a space, so group 1 prints as "0 1 2 ... %" with a
            // trailing space.
            for (int i = 0; i < s_arrGroup1.Length; i++)
            {
                builder.Append(s_arrGroup1[i]);
                builder.Append(' ');
            }
            builder.AppendLine();
            builder.Append("Characters in button group 2: ");
            for (int i = 0; i < s_arrGroup2.Length; i++)
            {
                builder.Append(s_arrGroup2[i]);
                builder.Append(' ');
            }
        }
        // Read-only use intended for these arrays
        public static char[] ArrSeparatorSemicol { get { return s_arrSeparatorSemicol; } }
        /// <summary>
        /// Each getter returns the same array instance on every call.
        /// </summary>
        public static char[] ArrSeparatorDot { get { return s_arrSeparatorDot; } }
        public static char[] ArrSeparatorVertiBar { get { return s_arrSeparatorVertiBar; } }
        public static char[] ArrSeparatorColon { get { return s_arrSeparatorColon; } }
        public static char[] ArrSeparatorSlash { get { return s_arrSeparatorSlash; } }
        /// <summary>
        /// One-element arrays, in the form that char[]-taking APIs such as string.Split accept.
        /// </summary>
        private static char[] s_arrSeparatorSemicol = new char[] { SEPARATOR_SEMICOL };
        private static char[] s_arrSeparatorDot = new char[] { SEPARATOR_DOT };
        private static char[] s_arrSeparatorVertiBar = new char[] { SEPARATOR_VERTI_BAR };
        private static char[] s_arrSeparatorColon = new char[] { SEPARATOR_COLON };
        private static char[] s_arrSeparatorSlash = new char[] { SEPARATOR_SLASH };
    }
}
