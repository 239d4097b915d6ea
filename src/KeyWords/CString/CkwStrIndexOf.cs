/*
 * Finds where a substring first occurs in a text at or after a start position, returning its
 * zero-based index or -1.
 */
using System;
namespace Telnorel.KeyWords.CString
{
    public class CkwStrIndexOf : CkeyWords
    {
        public CkwStrIndexOf(CRunner CRunner)
            : base(CRunner)
        { }

        public override MethodReturn Method(Place place, ref Locals locals)
        {
            place.WordI++;
            RunReturn ret = CRunner.RunCode(place, true, true, ref locals);
            place = ret.place;
            string text = ret.vString;
            place.WordI++;
            ret = CRunner.RunCode(place, true, true, ref locals);
            place = ret.place;
            place.WordI++;
            string str = ret.vString;
            ret = CRunner.RunCode(place, false, true, ref locals);
            place = ret.place;
            place.WordI++;
            int l = (int)ret.vDouble;

            // StrIndexOf("abcabc", "c", 3) gives 5; the start must lie from 0 to the text's
            // length, else it throws.
            return new MethodReturn(place, text.IndexOf(str, l).ToString(), 0);
        }
    }
}
