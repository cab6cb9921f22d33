/*
 * Measures the seconds elapsed between consecutive Update calls from wall-clock time, the first
 * call measuring from construction.
 */
using System;

namespace Calculator
{
    internal class DeltaTimeUpdater
    {
        private DateTime m_time1, m_time2;
        private float m_deltaTime;

        public float DeltaTime => m_deltaTime;

        public DeltaTimeUpdater()
        {
            m_time1 = DateTime.Now;
            m_time2 = m_time1;
        }

        public void Update()
        {
            m_time2 = DateTime.Now;
            // Ticks are 100 ns units, so 160000 ticks give 0.016 seconds.
            m_deltaTime = (m_time2.Ticks - m_time1.Ticks) * 0.0000001f;
            m_time1 = m_time2;
        }
    }
}
