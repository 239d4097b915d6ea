/*
 * Evaluates the numeric argument after the keyword, steps over the word that ends it, and returns
 * its arc cosine in radians as text; a value outside -1 to 1 gives NaN.
 */
using System;


namespace Telnorel.KeyWords.CMath {
    public class CkwACos : CkeyWords {

        public CkwACos(CRunner CRunner) : base(CRunner) { }

        public override MethodReturn Method(Place place, ref Locals locals) {
            place.WordI++;
            RunReturn RunReturn;
            RunReturn = CRunner.RunCode(place, MATH, true, ref locals);
            place = RunReturn.place;
            place.WordI++;
            double val = RunReturn.vDouble;
            return new MethodReturn(place, Math.Acos(val).ToString());
        }
    }
}
