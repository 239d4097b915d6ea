/*
 * Returns the largest whole number not above the argument, as text.
 */
using System;

namespace Telnorel.KeyWords.CMath
{
    public class CkwInt : CkeyWords
    {
        public CkwInt(CRunner CRunner)
            : base(CRunner)
        { }

        public override MethodReturn Method(Place place, ref Locals locals)
        {
            place.WordI++;
            RunReturn ret = CRunner.RunCode(place,false, true,ref locals);
            place = ret.place;
            place.WordI++;

            double v = ret.vDouble;

            // Math.Floor rounds down, not toward zero, so -2.5 gives -3.
            return new MethodReturn(place, Math.Floor(v).ToString(), 0);
        }
    }
}
