/*
 * Returns the current local hour, 0 to 23, as text without a leading zero; takes no arguments.
 */
using System;
using System.Windows.Forms;

namespace Telnorel.KeyWords.Time
{
    public class CkwTimeH : CkeyWords
    {
        public CkwTimeH(CRunner CRunner)
            : base(CRunner)
        { }

        public override MethodReturn Method(Place place, ref Locals locals)
        {
            return new MethodReturn(place,DateTime.Now.Hour.ToString(), 0);
        }
    }
}
