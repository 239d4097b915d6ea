/*
 * Returns the current local day of the month as text, without a leading zero; takes no arguments.
 */
using System;
using System.Windows.Forms;

namespace Telnorel.KeyWords.Time
{
    public class CkwDateD : CkeyWords
    {
        public CkwDateD(CRunner CRunner)
            : base(CRunner)
        { }

        public override MethodReturn Method(Place place, ref Locals locals)
        {
            return new MethodReturn(place, DateTime.Now.Day.ToString(), 0);
        }
    }
}
