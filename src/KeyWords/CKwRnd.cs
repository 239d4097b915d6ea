/*
 * Returns a random whole number from the first argument up to, but not including, the second, as
 * text.
 */
using System;

namespace Telnorel.KeyWords
{
    public class CkwRnd : CkeyWords
    {
        public CkwRnd(CRunner CRunner)
            : base(CRunner)
        {
            rnd = new Random();
        }

        private Random rnd;

        public override MethodReturn Method(Place place, ref Locals locals)
        {
            place.WordI++;
            RunReturn ret = this.CRunner.RunCode(place, false,true,ref locals);
            place = ret.place;
            place.WordI++;
            int min = (int)ret.vDouble;
            ret = this.CRunner.RunCode(place, false, true, ref locals);
            place = ret.place;
            place.WordI++;
            int max = (int)ret.vDouble;
            // Rnd(1, 7) gives 1 to 6; equal bounds give that bound, and a larger first bound
            // throws.
            return new MethodReturn(place, rnd.Next(min, max).ToString(), 0);
        }
    }
}
