/*
 * Handles the timer-adding keyword by passing the position to the runner's timer object and
 * resuming at the place it returns.
 */
using System.Windows.Forms;

namespace Telnorel.KeyWords.AddObjects
{
    public class CkwAddTimer : CkeyWords
    {
        public CkwAddTimer(CRunner CRunner)
            : base(CRunner)
        { }

        public override MethodReturn Method(Place place, ref Locals locals)
        {
            return new MethodReturn(CRunner.CTimer.addTimer(place,ref locals).place);
        }
    }
}
