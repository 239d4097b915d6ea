/*
 * Evaluates the numeric argument after the keyword, steps over the word that ends it, and returns
 * its absolute value as text; for example, -2.5 gives 2.5.
 */
using System;


namespace Telnorel.KeyWords.CMath {
    public class CkwAbs : CkeyWords {

        public CkwAbs(CRunner CRunner) : base(CRunner) { }

        public override MethodReturn Method(Place place, ref Locals locals) {
            place.WordI++;
            RunReturn RunReturn;
            RunReturn = CRunner.RunCode(place, MATH, true, ref locals);
            place = RunReturn.place;
            place.WordI++;
            double val = RunReturn.vDouble;
            return new MethodReturn(place, Math.Abs(val).ToString());
        }
    }
}
