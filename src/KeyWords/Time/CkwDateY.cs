/*
 * Returns the current local year as text; takes no arguments and leaves the position unchanged.
 */
using System;
using System.Windows.Forms;

namespace Telnorel.KeyWords.Time
{
    public class CkwDateY : CkeyWords
    {
        public CkwDateY(CRunner CRunner)
            : base(CRunner)
        { }

        public override MethodReturn Method(Place place, ref Locals locals)
        {
            return new MethodReturn(place,DateTime.Now.Year.ToString(), 0);
        }
    }
}
