/*
 * A prompt sub-mode that always permits prompt navigation and never intercepts a key, so every key
 * takes SmPrompt's shared Click handling.
 */
namespace Calculator.Mode.Calc
{
    internal class SmNavPrompt : SmPrompt
    {
        public SmNavPrompt(CalcBase mode, PromptMulti promptMulti)
            : base(mode, promptMulti)
        {
        }
        protected override bool IsAllowNav
        {
            get { return true; }
        }
        protected override bool CheckSolve(E_BTN_HARD btn)
        {
            return false;
        }
    }
}
