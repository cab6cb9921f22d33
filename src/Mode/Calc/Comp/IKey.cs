/*
 * Holds the computation mode's key tables, built once in the static constructor. Two dictionaries
 * pair each shared key enum value with this mode's own key enum value, and together they form the
 * KeySharedMap that the mode key data wraps. Callers read both through the Map and Data
 * properties, as CalcComp does when it builds its data manager. Nothing is reassigned after
 * construction, so both properties return the same objects for the life of the process.
 */
using System.Collections.Generic;
namespace Calculator.Mode.Calc.Comp
{
    /// <summary>
    /// Static, so every CalcComp instance shares the same tables and they are not rebuilt for each
    /// mode object.
    /// </summary>
    internal static class IKey
    {
        /// <summary>
        /// Shared key table built from both dictionaries. It is assigned in the static constructor
        /// before s_data, which needs it.
        /// </summary>
        static KeySharedMap s_map;
        /// <summary>
        /// Mode key data wrapping s_map; callers reach it only through the IModeKeyData interface.
        /// </summary>
        static ModeKeyData s_data;
        /// <summary>
        /// The runtime runs the static constructor before the first access to this property, so the
        /// value is already set when it is read.
        /// </summary>
        public static IModeKeyData Data
        {
            get
            {
                return s_data;
            }
        }
        /// <summary>
        /// Returns the same map instance that was passed to the ModeKeyData constructor.
        /// </summary>
        public static KeySharedMap Map
        {
            get
            {
                return s_map;
            }
        }
        /// <summary>
        /// Runs once per process, before IKey is first used. If either dictionary has a duplicate
        /// key, the collection initializer's Add throws and the type fails to initialize, so every
        /// later access to IKey throws as well.
        /// </summary>
        static IKey()
        {
            // The map is built first because the ModeKeyData on the next line takes it as an
            // argument; swapping the two lines would pass a null map.
            s_map = new KeySharedMap(CreateArrMatchSimple(), CreateArrMatchExtend());
            // 71 and 9 equal the entry counts of CreateArrMatchSimple and CreateArrMatchExtend. An
            // edit to either dictionary leaves these numbers out of step unless they are updated
            // too.
            s_data = new ModeKeyData(71, 9, typeof(E_KEY_SIMPLE), typeof(E_KEY_EXTEND), s_map, true);
        }
        /// <summary>
        /// Pairs each shared simple key with the E_KEY_SIMPLE member of the same name. The values
        /// are typed object, so the compiler does not check that each value really is an
        /// E_KEY_SIMPLE.
        /// </summary>
        static Dictionary<E_KEY_SHARED_SIMPLE, object> CreateArrMatchSimple()
        {
            // A new Dictionary is built on every call, and the static constructor makes the only
            // call. Each shared key may appear at most once, because a repeated key throws
            // ArgumentException while the initializer runs. A shared key left out of this list has
            // no entry in this mode's map.
            return new Dictionary<E_KEY_SHARED_SIMPLE, object>()
            {
                { E_KEY_SHARED_SIMPLE.PLUS                          ,E_KEY_SIMPLE.PLUS },
                { E_KEY_SHARED_SIMPLE.IMPLIED_MULT_VAR              ,E_KEY_SIMPLE.IMPLIED_MULT_VAR },
                { E_KEY_SHARED_SIMPLE.IMPLIED_MULT_FUNC             ,E_KEY_SIMPLE.IMPLIED_MULT_FUNC },
                { E_KEY_SHARED_SIMPLE.FRACTION_MIX                  ,E_KEY_SIMPLE.FRACTION_MIX },
                { E_KEY_SHARED_SIMPLE.ADD_PERCENT                   ,E_KEY_SIMPLE.ADD_PERCENT },
                { E_KEY_SHARED_SIMPLE.SUBTRACT_PERCENT              ,E_KEY_SIMPLE.SUBTRACT_PERCENT },
                { E_KEY_SHARED_SIMPLE.MULT_PERCENT                  ,E_KEY_SIMPLE.MULT_PERCENT },
                { E_KEY_SHARED_SIMPLE.DIV_PERCENT                   ,E_KEY_SIMPLE.DIV_PERCENT },
                { E_KEY_SHARED_SIMPLE.MULT_PERCENT_PS               ,E_KEY_SIMPLE.MULT_PERCENT_PS },
                { E_KEY_SHARED_SIMPLE.MULT_PERCENT_MS               ,E_KEY_SIMPLE.MULT_PERCENT_MS },
                { E_KEY_SHARED_SIMPLE.NUM_DOT                       ,E_KEY_SIMPLE.NUM_DOT },
                { E_KEY_SHARED_SIMPLE.EXP                           ,E_KEY_SIMPLE.EXP },
                { E_KEY_SHARED_SIMPLE.ANS                           ,E_KEY_SIMPLE.ANS },
                { E_KEY_SHARED_SIMPLE.ADD                           ,E_KEY_SIMPLE.ADD },
                { E_KEY_SHARED_SIMPLE.SUBTRACT                      ,E_KEY_SIMPLE.SUBTRACT },
                { E_KEY_SHARED_SIMPLE.MULT                          ,E_KEY_SIMPLE.MULT },
                { E_KEY_SHARED_SIMPLE.DIV                           ,E_KEY_SIMPLE.DIV },
                { E_KEY_SHARED_SIMPLE.PARENTHESIS_A                 ,E_KEY_SIMPLE.PARENTHESIS_A },
                { E_KEY_SHARED_SIMPLE.PARENTHESIS_B                 ,E_KEY_SIMPLE.PARENTHESIS_B },
                { E_KEY_SHARED_SIMPLE.ABS                           ,E_KEY_SIMPLE.ABS },
                { E_KEY_SHARED_SIMPLE.COMMA                         ,E_KEY_SIMPLE.COMMA },
                { E_KEY_SHARED_SIMPLE.MINUS                         ,E_KEY_SIMPLE.MINUS },
                { E_KEY_SHARED_SIMPLE.DEGREE                        ,E_KEY_SIMPLE.DEGREE },
                { E_KEY_SHARED_SIMPLE.SIN                           ,E_KEY_SIMPLE.SIN },
                { E_KEY_SHARED_SIMPLE.SINH                          ,E_KEY_SIMPLE.SINH},
                { E_KEY_SHARED_SIMPLE.COS                           ,E_KEY_SIMPLE.COS},
                { E_KEY_SHARED_SIMPLE.COSH                          ,E_KEY_SIMPLE.COSH},
                { E_KEY_SHARED_SIMPLE.TAN                           ,E_KEY_SIMPLE.TAN},
                { E_KEY_SHARED_SIMPLE.TANH                          ,E_KEY_SIMPLE.TANH},
                { E_KEY_SHARED_SIMPLE.FRACTION                      ,E_KEY_SIMPLE.FRACTION},
                { E_KEY_SHARED_SIMPLE.ROOT_SQUARE                   ,E_KEY_SIMPLE.ROOT_SQUARE},
                { E_KEY_SHARED_SIMPLE.X_SQUARE                      ,E_KEY_SIMPLE.X_SQUARE},
                { E_KEY_SHARED_SIMPLE.CIRCUMFLEX                    ,E_KEY_SIMPLE.CIRCUMFLEX},
                { E_KEY_SHARED_SIMPLE.LOG                           ,E_KEY_SIMPLE.LOG},
                { E_KEY_SHARED_SIMPLE.LN                            ,E_KEY_SIMPLE.LN},
                { E_KEY_SHARED_SIMPLE.INTEGRAL_DX                   ,E_KEY_SIMPLE.INTEGRAL_DX},
                { E_KEY_SHARED_SIMPLE.X_INVERSE                     ,E_KEY_SIMPLE.X_INVERSE},
                { E_KEY_SHARED_SIMPLE.RAND_NUM                      ,E_KEY_SIMPLE.RAND_NUM},
                { E_KEY_SHARED_SIMPLE.PI                            ,E_KEY_SIMPLE.PI},
                { E_KEY_SHARED_SIMPLE.POL_FUNC                      ,E_KEY_SIMPLE.POL_FUNC},
                { E_KEY_SHARED_SIMPLE.REC_FUNC                      ,E_KEY_SIMPLE.REC_FUNC},
                { E_KEY_SHARED_SIMPLE.PERMUTATION                   ,E_KEY_SIMPLE.PERMUTATION},
                { E_KEY_SHARED_SIMPLE.COMBINATION                   ,E_KEY_SIMPLE.COMBINATION},
                { E_KEY_SHARED_SIMPLE.SEMICOLON                     ,E_KEY_SIMPLE.SEMICOLON},
                { E_KEY_SHARED_SIMPLE.SIN_INVERSE                   ,E_KEY_SIMPLE.SIN_INVERSE},
                { E_KEY_SHARED_SIMPLE.SINH_INVERSE                  ,E_KEY_SIMPLE.SINH_INVERSE},
                { E_KEY_SHARED_SIMPLE.COS_INVERSE                   ,E_KEY_SIMPLE.COS_INVERSE},
                { E_KEY_SHARED_SIMPLE.COSH_INVERSE                  ,E_KEY_SIMPLE.COSH_INVERSE},
                { E_KEY_SHARED_SIMPLE.TAN_INVERSE                   ,E_KEY_SIMPLE.TAN_INVERSE},
                { E_KEY_SHARED_SIMPLE.TANH_INVERSE                  ,E_KEY_SIMPLE.TANH_INVERSE},
                { E_KEY_SHARED_SIMPLE.ROOT_CUBE                     ,E_KEY_SIMPLE.ROOT_CUBE},
                { E_KEY_SHARED_SIMPLE.X_CUBE                        ,E_KEY_SIMPLE.X_CUBE},
                { E_KEY_SHARED_SIMPLE.ROOT_X                        ,E_KEY_SIMPLE.ROOT_X},
                { E_KEY_SHARED_SIMPLE.TEN_CIRCUMFLEX_X              ,E_KEY_SIMPLE.TEN_CIRCUMFLEX_X},
                { E_KEY_SHARED_SIMPLE.E_CIRCUMFLEX_X                ,E_KEY_SIMPLE.E_CIRCUMFLEX_X},
                { E_KEY_SHARED_SIMPLE.D_SLASH_DX                    ,E_KEY_SIMPLE.D_SLASH_DX},
                { E_KEY_SHARED_SIMPLE.FACTORIAL                     ,E_KEY_SIMPLE.FACTORIAL},
                { E_KEY_SHARED_SIMPLE.EULER_NUM                     ,E_KEY_SIMPLE.EULER_NUM},
                { E_KEY_SHARED_SIMPLE.EQUAL_SOLVE                   ,E_KEY_SIMPLE.EQUAL_SOLVE},
                { E_KEY_SHARED_SIMPLE.COLON                         ,E_KEY_SIMPLE.COLON},
                { E_KEY_SHARED_SIMPLE.INT                           ,E_KEY_SIMPLE.INT},
                { E_KEY_SHARED_SIMPLE.MOD                           ,E_KEY_SIMPLE.MOD},
                { E_KEY_SHARED_SIMPLE.RND_FUNC                      ,E_KEY_SIMPLE.RND_FUNC},
                { E_KEY_SHARED_SIMPLE.RAND_NUM_FUNC                 ,E_KEY_SIMPLE.RAND_NUM_FUNC},
                { E_KEY_SHARED_SIMPLE.SIGMA_SUM                     ,E_KEY_SIMPLE.SIGMA_SUM},
                { E_KEY_SHARED_SIMPLE.LOG_FUNC                      ,E_KEY_SIMPLE.LOG_FUNC},
                { E_KEY_SHARED_SIMPLE.PERCENT                       ,E_KEY_SIMPLE.PERCENT},
                { E_KEY_SHARED_SIMPLE.PERCENT_ADDITION              ,E_KEY_SIMPLE.PERCENT_ADDITION},
                { E_KEY_SHARED_SIMPLE.PERCENT_SUBTRACTION           ,E_KEY_SIMPLE.PERCENT_SUBTRACTION},
                { E_KEY_SHARED_SIMPLE.MEMORY_ADDITION               ,E_KEY_SIMPLE.MEMORY_ADDITION},
                { E_KEY_SHARED_SIMPLE.MEMORY_SUBTRACTION            ,E_KEY_SIMPLE.MEMORY_SUBTRACTION},
            };
        }
        /// <summary>
        /// Pairs the nine shared extended keys with the E_KEY_EXTEND members of the same names:
        /// NUMBER, DEGREE_MIX, DIGIT, the constant and conversion table keys, CONV_PREFIX, DRG and
        /// the two storable variable keys.
        /// </summary>
        static Dictionary<E_KEY_SHARED_EXTEND, object> CreateArrMatchExtend()
        {
            // The same rules apply as in the simple table: one entry per shared key, a duplicate
            // throws during initialization, and values are stored as object.
            return new Dictionary<E_KEY_SHARED_EXTEND, object>()
            {
                { E_KEY_SHARED_EXTEND.NUMBER                        ,E_KEY_EXTEND.NUMBER},
                { E_KEY_SHARED_EXTEND.DEGREE_MIX                    ,E_KEY_EXTEND.DEGREE_MIX},
                { E_KEY_SHARED_EXTEND.DIGIT                         ,E_KEY_EXTEND.DIGIT},
                { E_KEY_SHARED_EXTEND.CONST_TABLE                   ,E_KEY_EXTEND.CONST_TABLE},
                { E_KEY_SHARED_EXTEND.CONV_PREFIX                   ,E_KEY_EXTEND.CONV_PREFIX},
                { E_KEY_SHARED_EXTEND.DRG                           ,E_KEY_EXTEND.DRG},
                { E_KEY_SHARED_EXTEND.CONV_TABLE                    ,E_KEY_EXTEND.CONV_TABLE},
                { E_KEY_SHARED_EXTEND.STORABLE_VAR                  ,E_KEY_EXTEND.STORABLE_VAR},
                { E_KEY_SHARED_EXTEND.STORE_STORABLE_VAR            ,E_KEY_EXTEND.STORE_STORABLE_VAR},
            };
        }
    }
}
