/*
 * Returns the tangent of one numeric argument taken in radians, formatted as text; Tan(0) gives
 * "0".
 */
using System;

namespace Telnorel.KeyWords.CMath
{
    public class CkwTan : CkeyWords
    {
        public CkwTan(CRunner CRunner)
            : base(CRunner)
        { }

        public override MethodReturn Method(Place place, ref Locals locals)
        {
            place.WordI++;
            RunReturn ret = CRunner.RunCode(place,false, true,ref locals);
            place = ret.place;
            place.WordI++;

            double v = ret.vDouble;

            return new MethodReturn(place, Math.Tan(v).ToString(), 0);
        }
    }
}
