using Xamarin.Forms;

namespace Calculator
{
    /// <summary>
    /// Shared manager of the calculator pad; keeps the display grid it is handed.
    /// </summary>
    public class CalculatePadManager
    {
        private static CalculatePadManager s_instance;

        private Grid m_padDisp;

        public static CalculatePadManager Instance()
        {
            if (s_instance == null)
            {
                s_instance = new CalculatePadManager();
            }
            return s_instance;
        }

        public void ManagerInit(Grid paddisp)
        {
            m_padDisp = paddisp;
        }
    }
}
