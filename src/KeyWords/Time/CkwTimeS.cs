/*
 * Returns the current local second, 0 to 59, as text without a leading zero; takes no arguments.
 */
using System;
using System.Windows.Forms;

namespace Telnorel.KeyWords.Time
{
    public class CkwTimeS : CkeyWords
    {
        public CkwTimeS(CRunner CRunner)
            : base(CRunner)
        { }

        public override MethodReturn Method(Place place, ref Locals locals)
        {
            return new MethodReturn(place, DateTime.Now.Second.ToString(), 0);
        }
    }
}
