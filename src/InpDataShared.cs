/*
 * Holds fixed sequences of E_DIGIT_ITEM values, built once by static field initializers and handed
 * out through read-only properties. Each property returns the same array object on every read, so
 * an element written by one caller is seen by all other callers. The sequences mix NUM_ entries
 * with EMPTY and MINUS entries at set positions: MinusArrDigit holds only MINUS, while
 * ArrDigit190_Minus puts MINUS at indexes 1 and 2, between NUM_1 and NUM_9.
 */
namespace Calculator
{
    using System;
    using System.Numerics;
    using static Calculator.COMMON_CONST;

    /// <summary>
    /// Static only, so each array exists once and is built before any property here returns it.
    /// </summary>
    internal static class InpDataShared
    {
        /// <summary>
        /// The array behind this is the one Array.Empty returns. It is passed straight through as
        /// the params array, so no new zero-length array is made.
        /// </summary>
        public static E_DIGIT_ITEM[] EmptyArrDigit => s_emptyArrDigit;

        /// <summary>
        /// Ten entries, every one of them MINUS.
        /// </summary>
        public static E_DIGIT_ITEM[] MinusArrDigit => s_minusArrDigit;

        // NOTE: 数値
        public static E_DIGIT_ITEM[] ArrDigit1 => s_arrDigit1;

        // NOTE: 数値連続入力入力データ分岐の線引         ：                                      分母に分子をセット等
        public static E_DIGIT_ITEM[] ArrDigit12_2 => s_arrDigit12_2;
        /// <summary>
        /// ArrDigit12_2 through ArrDigit12_5 all start with NUM_1 and end with NUM_2. Each holds
        /// one more EMPTY between the two than the one before, giving lengths 4, 5, 6 and 7.
        /// </summary>
        public static E_DIGIT_ITEM[] ArrDigit12_3 => s_arrDigit12_3;
        public static E_DIGIT_ITEM[] ArrDigit12_4 => s_arrDigit12_4;
        public static E_DIGIT_ITEM[] ArrDigit12_5 => s_arrDigit12_5;
        /// <summary>
        /// Unlike the other digit arrays, this one starts with EMPTY, so its first NUM_ entry,
        /// NUM_2, sits at index 1, and NUM_3 is last at index 4.
        /// </summary>
        public static E_DIGIT_ITEM[] ArrDigit23_12 => s_arrDigit23_12;
        public static E_DIGIT_ITEM[] ArrDigit123_32 => s_arrDigit123_32;
        public static E_DIGIT_ITEM[] ArrDigit123_33 => s_arrDigit123_33;
        public static E_DIGIT_ITEM[] ArrDigit123_23 => s_arrDigit123_23;
        public static E_DIGIT_ITEM[] ArrDigit123_22 => s_arrDigit123_22;
        /// <summary>
        /// Ten entries: NUM_1 through NUM_4 in order, with two EMPTY entries between each
        /// neighbouring pair.
        /// </summary>
        public static E_DIGIT_ITEM[] ArrDigit1234_222 => s_arrDigit1234_222;

        // NOTE: 数値消去入力データ分岐
        public static E_DIGIT_ITEM[] ArrDigit190_Minus => s_arrDigit190_Minus;


        /// <summary>
        /// Returns its argument array itself. Loose values make the language build a new array per
        /// call, while passing an existing array hands back that very array.
        /// </summary>
        public static E_BLOCK_ITEM[] GenArrBlock(params E_BLOCK_ITEM[] arr) => arr;


        /// <summary>
        /// Same pass-through as GenArrBlock, private so only the initializers below use it.
        /// </summary>
        private static E_DIGIT_ITEM[] GenArrDigit(params E_DIGIT_ITEM[] arr) => arr;

        private static E_DIGIT_ITEM[] s_emptyArrDigit = GenArrDigit(Array.Empty<E_DIGIT_ITEM>());

        private static E_DIGIT_ITEM[] s_minusArrDigit = GenArrDigit(E_DIGIT_ITEM.MINUS, E_DIGIT_ITEM.MINUS, E_DIGIT_ITEM.MINUS, E_DIGIT_ITEM.MINUS, E_DIGIT_ITEM.MINUS,
                                                                    E_DIGIT_ITEM.MINUS, E_DIGIT_ITEM.MINUS, E_DIGIT_ITEM.MINUS, E_DIGIT_ITEM.MINUS, E_DIGIT_ITEM.MINUS);

        // NOTE: 1
        private static E_DIGIT_ITEM[] s_arrDigit1 = GenArrDigit(E_DIGIT_ITEM.NUM_1);

        // NOTE: 12
        private static E_DIGIT_ITEM[] s_arrDigit12_2 = GenArrDigit(E_DIGIT_ITEM.NUM_1, E_DIGIT_ITEM.EMPTY, E_DIGIT_ITEM.EMPTY, E_DIGIT_ITEM.NUM_2);
        private static E_DIGIT_ITEM[] s_arrDigit12_3 = GenArrDigit(E_DIGIT_ITEM.NUM_1, E_DIGIT_ITEM.EMPTY, E_DIGIT_ITEM.EMPTY, E_DIGIT_ITEM.EMPTY, E_DIGIT_ITEM.NUM_2);
        private static E_DIGIT_ITEM[] s_arrDigit12_4 = GenArrDigit(E_DIGIT_ITEM.NUM_1, E_DIGIT_ITEM.EMPTY, E_DIGIT_ITEM.EMPTY, E_DIGIT_ITEM.EMPTY, E_DIGIT_ITEM.EMPTY, E_DIGIT_ITEM.NUM_2);
        private static E_DIGIT_ITEM[] s_arrDigit12_5 = GenArrDigit(E_DIGIT_ITEM.NUM_1, E_DIGIT_ITEM.EMPTY, E_DIGIT_ITEM.EMPTY, E_DIGIT_ITEM.EMPTY, E_DIGIT_ITEM.EMPTY, E_DIGIT_ITEM.EMPTY, E_DIGIT_ITEM.NUM_2);
        private static E_DIGIT_ITEM[] s_arrDigit23_12 = GenArrDigit(E_DIGIT_ITEM.EMPTY, E_DIGIT_ITEM.NUM_2, E_DIGIT_ITEM.EMPTY, E_DIGIT_ITEM.EMPTY, E_DIGIT_ITEM.NUM_3);

        // NOTE: 123
        private static E_DIGIT_ITEM[] s_arrDigit123_32 = GenArrDigit(E_DIGIT_ITEM.NUM_1, E_DIGIT_ITEM.EMPTY, E_DIGIT_ITEM.EMPTY, E_DIGIT_ITEM.EMPTY, E_DIGIT_ITEM.NUM_2, E_DIGIT_ITEM.EMPTY,
                                                                E_DIGIT_ITEM.EMPTY, E_DIGIT_ITEM.NUM_3);
        /// <summary>
        /// Together with s_arrDigit123_32, s_arrDigit123_23 and s_arrDigit123_22, this keeps NUM_1
        /// first and NUM_3 last. The four differ only in how many EMPTY entries sit before and
        /// after NUM_2, giving lengths 8, 9, 8 and 7.
        /// </summary>
        private static E_DIGIT_ITEM[] s_arrDigit123_33 = GenArrDigit(E_DIGIT_ITEM.NUM_1, E_DIGIT_ITEM.EMPTY, E_DIGIT_ITEM.EMPTY, E_DIGIT_ITEM.EMPTY, E_DIGIT_ITEM.NUM_2, E_DIGIT_ITEM.EMPTY,
                                                                E_DIGIT_ITEM.EMPTY, E_DIGIT_ITEM.EMPTY, E_DIGIT_ITEM.NUM_3);
        private static E_DIGIT_ITEM[] s_arrDigit123_23 = GenArrDigit(E_DIGIT_ITEM.NUM_1, E_DIGIT_ITEM.EMPTY, E_DIGIT_ITEM.EMPTY, E_DIGIT_ITEM.NUM_2, E_DIGIT_ITEM.EMPTY, E_DIGIT_ITEM.EMPTY,
                                                                E_DIGIT_ITEM.EMPTY, E_DIGIT_ITEM.NUM_3);
        private static E_DIGIT_ITEM[] s_arrDigit123_22 = GenArrDigit(E_DIGIT_ITEM.NUM_1, E_DIGIT_ITEM.EMPTY, E_DIGIT_ITEM.EMPTY, E_DIGIT_ITEM.NUM_2, E_DIGIT_ITEM.EMPTY, E_DIGIT_ITEM.EMPTY,
                                                                E_DIGIT_ITEM.NUM_3);

        // NOTE: 1234
        private static E_DIGIT_ITEM[] s_arrDigit1234_222 = GenArrDigit(E_DIGIT_ITEM.NUM_1, E_DIGIT_ITEM.EMPTY, E_DIGIT_ITEM.EMPTY, E_DIGIT_ITEM.NUM_2, E_DIGIT_ITEM.EMPTY,
                                                                 E_DIGIT_ITEM.EMPTY, E_DIGIT_ITEM.NUM_3, E_DIGIT_ITEM.EMPTY, E_DIGIT_ITEM.EMPTY, E_DIGIT_ITEM.NUM_4);

        // NOTE: 190, 符号反転
        private static E_DIGIT_ITEM[] s_arrDigit190_Minus = GenArrDigit(E_DIGIT_ITEM.NUM_1, E_DIGIT_ITEM.MINUS, E_DIGIT_ITEM.MINUS, E_DIGIT_ITEM.NUM_9, E_DIGIT_ITEM.EMPTY,
                                                                        E_DIGIT_ITEM.EMPTY, E_DIGIT_ITEM.EMPTY, E_DIGIT_ITEM.NUM_0);
    }
}
