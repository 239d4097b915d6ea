/*
 * Returns the current local month, 1 to 12, as text without a leading zero; takes no arguments.
 */
using System;
using System.Windows.Forms;

namespace Telnorel.KeyWords.Time
{
    public class CkwDateM : CkeyWords
    {
        public CkwDateM(CRunner CRunner)
            : base(CRunner)
        { }

        public override MethodReturn Method(Place place, ref Locals locals)
        {
            return new MethodReturn(place,DateTime.Now.Month.ToString(), 0);
        }
    }
}
