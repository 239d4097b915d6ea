/*
 * Closes the runner's main form and returns the script position unchanged.
 */
using System.Windows.Forms;
namespace Telnorel.KeyWords
{
    public class CkwAppClose : CkeyWords
    {
        public CkwAppClose(CRunner CRunner)
            : base(CRunner)
        { }

        public override MethodReturn Method(Place place, ref Locals locals)
        {
            CRunner.mainForm.Close();
            return new MethodReturn(place);
        }
    }
}
