/*
 * Returns the natural logarithm of one numeric argument as text.
 */
using System;

namespace Telnorel.KeyWords.CMath
{
    public class CkwLN : CkeyWords
    {
        public CkwLN(CRunner CRunner)
            : base(CRunner)
        { }

        public override MethodReturn Method(Place place, ref Locals locals)
        {
            place.WordI++;
            RunReturn ret = CRunner.RunCode(place,false, true,ref locals);
            place = ret.place;
            place.WordI++;

            double v = ret.vDouble;

            // Math.Log gives -Infinity for 0 and NaN for negatives rather than an error.
            return new MethodReturn(place, Math.Log(v).ToString(), 0);
        }
    }
}
