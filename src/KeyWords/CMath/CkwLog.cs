/*
 * Returns the base-10 logarithm of one numeric argument as text; Log(1000) gives "3".
 */
using System;

namespace Telnorel.KeyWords.CMath
{
   public class CkwLog : CkeyWords
    {
       public CkwLog(CRunner CRunner)
            : base(CRunner)
        { }

        public override MethodReturn Method(Place place, ref Locals locals)
        {
            place.WordI++;
            RunReturn ret = CRunner.RunCode(place,false, true,ref locals);
            place = ret.place;
            place.WordI++;

            double v = ret.vDouble;

            // Math.Log10 gives -Infinity for 0 and NaN for negatives.
            return new MethodReturn(place, Math.Log10(v).ToString(), 0);
        }
    }
}
