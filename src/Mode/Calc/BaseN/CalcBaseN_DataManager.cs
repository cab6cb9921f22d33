/*
 * Data manager for base-N mode. It stores the selected number base in a plain property and
 * overrides numeric-variable lookup so that variable id 2 yields a random integer; every other id
 * goes to the base class lookup.
 */
using System;

namespace Calculator.Mode.Calc.BaseN
{
    internal class CalcBaseN_DataManager : CalcBase_DataManager
    {
        private E_BASE_N m_baseN;

        public E_BASE_N BaseN
        {
            get
            {
                return m_baseN;
            }

            set
            {
                m_baseN = value;
            }
        }

        public CalcBaseN_DataManager(KeySharedMap map, IModeKeyData modeKeyData) :
            base(map, modeKeyData)
        {
        }

        public override INumericData GetNumVar(NumberTypeDataManagerExtraInfo item)
        {
            // Id 2 draws from CalcRandom.Random on every call, so each read gives a new integer
            // rather than a stored value.
            if (item.IdNum == 2)
            {
                return SMathBasicBaseN.CreateInt(
                        CalcRandom.Random.Next()
                        );
            }

            return base.GetNumVar(item);
        }
    }
}
