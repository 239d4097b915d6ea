/*
 * Replaces every occurrence of one substring in a text with another; arguments are the text, the
 * old value and the new value.
 */
using System;
namespace Telnorel.KeyWords.CString
{
    public class CkwStrReplace : CkeyWords
    {
        public CkwStrReplace(CRunner CRunner)
            : base(CRunner)
        { }

        public override MethodReturn Method(Place place, ref Locals locals)
        {
            place.WordI++;
            RunReturn ret = CRunner.RunCode(place, true, true, ref locals);
            place = ret.place;
            string a = ret.vString;
            place.WordI++;
            ret = CRunner.RunCode(place, true, true, ref locals);
            place = ret.place;
            place.WordI++;
            string oldValue = ret.vString;
            ret = CRunner.RunCode(place, true, true, ref locals);
            place = ret.place;
            place.WordI++;
            string newValue = ret.vString;

            // StrReplace("aaa", "a", "bb") gives "bbbbbb"; matching is case-sensitive, and an
            // empty old value throws.
            return new MethodReturn(place, a.Replace(oldValue, newValue), 0);
        }
    }
}
