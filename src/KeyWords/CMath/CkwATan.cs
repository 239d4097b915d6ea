/*
 * Returns the arc tangent, in radians between -π/2 and π/2, of one numeric argument, formatted as
 * text.
 */
using System;

namespace Telnorel.KeyWords.CMath
{
    public class CkwATan : CkeyWords
    {
        public CkwATan(CRunner CRunner)
            : base(CRunner)
        { }

        public override MethodReturn Method(Place place, ref Locals locals)
        {
            place.WordI++;
            RunReturn ret = CRunner.RunCode(place, false,true,ref locals);
            place = ret.place;
            place.WordI++;

            double v = ret.vDouble;

            return new MethodReturn(place, Math.Atan(v).ToString(), 0);
        }
    }
}
