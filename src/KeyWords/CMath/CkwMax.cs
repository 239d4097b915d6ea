/*
 * Returns the larger of two numeric arguments as text.
 */
using System;

namespace Telnorel.KeyWords.CMath
{
    public class CkwMax : CkeyWords
    {
        public CkwMax(CRunner CRunner)
            : base(CRunner)
        { }

        public override MethodReturn Method(Place place, ref Locals locals)
        {
            place.WordI++;
            RunReturn ret = CRunner.RunCode(place, false, true,ref locals);
            place = ret.place;
            // Steps onto the comma between the arguments.
            place.WordI++;
            double d1 = ret.vDouble;
            ret = CRunner.RunCode(place,false, true,ref locals);
            place = ret.place;
            place.WordI++;
            double d2 = ret.vDouble;

            // If either value is NaN, Math.Max returns NaN.
            return new MethodReturn(place, Math.Max(d1, d2).ToString(), 0);
        }
    }
}
