/*
 * Holds one process-wide Random instance so that every calculator mode draws from the same
 * sequence.
 */
using System;

namespace Calculator.Mode.Calc
{
    /// <summary>
    /// モード間で共有する乱数
    /// </summary>
    static class CalcRandom
    {
        static Random s_random = new Random();

        public static Random Random { get { return s_random; } }
        public static double NextDouble()
        {
            return s_random.NextDouble();
        }
    }
}
