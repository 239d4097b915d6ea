/*
 * Returns the current local minute, 0 to 59, as text without a leading zero; takes no arguments.
 */
using System;
using System.Windows.Forms;

namespace Telnorel.KeyWords.Time
{
    public class CkwTimeM : CkeyWords
    {
        public CkwTimeM(CRunner CRunner)
            : base(CRunner)
        { }

        public override MethodReturn Method(Place place, ref Locals locals)
        {
            return new MethodReturn(place, DateTime.Now.Minute.ToString(), 0);
        }
    }
}
