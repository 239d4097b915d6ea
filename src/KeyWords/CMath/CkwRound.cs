/*
 * Rounds a numeric argument to an optional number of decimal places, zero by default, and returns
 * it as text.
 */
using System;

namespace Telnorel.KeyWords.CMath
{
    public class CkwRound : CkeyWords
    {
        public CkwRound(CRunner CRunner)
            : base(CRunner)
        { }

        public override MethodReturn Method(Place place, ref Locals locals)
        {
            Word word = CRunner.nextWord(true,ref place);
            if (word.Value != "(")
            {
                throw new Exception("Missing \"(\"");
            }
            RunReturn ret = CRunner.RunCode(place,false,true, ref locals);
            place = ret.place;
            double v = ret.vDouble;
            int digits = 0;
            // A comma introduces the decimal-places argument, truncated to an int.
            if (CRunner.nextWord(false,ref place).Value == ",")
            {
                place.WordI++;
                ret = CRunner.RunCode(place,false, true,ref locals);
                place = ret.place;
                digits = (int)ret.vDouble;
            }
            place.WordI++;
            // Math.Round rounds halves to the even neighbour, so 2.5 gives 2; decimal places
            // outside 0 to 15 throw.
            return new MethodReturn(place, Math.Round(v, digits).ToString(), 0);
        }
    }
}
