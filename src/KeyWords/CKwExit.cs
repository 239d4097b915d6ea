/*
 * Raises the runner's exit flag and returns without moving; callers unwind when they see it.
 */
using System.Windows.Forms;
namespace Telnorel.KeyWords
{
    public class CkwExit : CkeyWords
    {
        public CkwExit(CRunner CRunner)
            : base(CRunner)
        { }

        public override MethodReturn Method(Place place, ref Locals locals)
        {
            CRunner.blnExitFlag = true;
            return new MethodReturn(place);
        }
    }
}
