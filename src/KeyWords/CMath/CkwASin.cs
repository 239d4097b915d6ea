/*
 * Returns the arc sine, in radians, of a bracketed numeric argument as text; values outside -1 to
 * 1 give NaN.
 */
using System;

namespace Telnorel.KeyWords.CMath
{
    public class CkwASin : CkeyWords
    {
        public CkwASin(CRunner CRunner)
            : base(CRunner)
        { }

        public override MethodReturn Method(Place place, ref Locals locals)
        {
            // Checks that an opening bracket follows before evaluating the argument.
            Word word = CRunner.nextWord(true, ref place);
            if (word.Value != "(")
            {
                CRunner.ThrowError("Missing \"(\"",place.LineI);
            }
            RunReturn ret = CRunner.RunCode(place,false, true,ref locals);
            place = ret.place;
            place.WordI++;

            double v = ret.vDouble;

            return new MethodReturn(place, Math.Asin(v).ToString(), 0);
        }
    }
}
