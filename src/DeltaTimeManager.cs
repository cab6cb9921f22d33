/*
 * Advances one progress value per channel by elapsed time times that channel's speed, and reports
 * a channel as done once its value reaches 1, resetting it to 0.
 */
namespace Calculator
{
    internal class DeltaTimeManager
    {
        private float[] m_arrDeltaTime;
        private float[] m_arrSpeed;

        private const float LERP_MAX = 1.0f;
        private const float LERP_MIN = 0.0f;

        public DeltaTimeManager(float[] arrSpeed)
        {
            m_arrSpeed = arrSpeed;
            m_arrDeltaTime = new float[m_arrSpeed.Length];
        }

        public void Update(float deltaTime)
        {
            for (int i = 0; i < m_arrDeltaTime.Length; i++)
            {
                m_arrDeltaTime[i] += deltaTime * m_arrSpeed[i];
            }
        }

        public bool IsDoneAndResetWhenDone(int idx)
        {
            // Overshoot is dropped: with speed 2 and steps of 0.3, values 0.6 then 1.2 report done
            // and restart at 0.
            if (m_arrDeltaTime[idx] >= LERP_MAX)
            {
                m_arrDeltaTime[idx] = LERP_MIN;
                return true;
            }

            return false;
        }
    }
}
