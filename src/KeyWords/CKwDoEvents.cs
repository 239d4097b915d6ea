/*
 * Lets the Windows message loop handle pending events so the form stays responsive while a script
 * runs.
 */
using System.Windows.Forms;
namespace Telnorel.KeyWords
{
    public class CkwDoEvents : CkeyWords
    {
        public CkwDoEvents(CRunner CRunner)
            : base(CRunner)
        { }

        public override MethodReturn Method(Place place, ref Locals locals)
        {
            Application.DoEvents();
            return new MethodReturn(place);
        }
    }
}
