/*
 * Returns its text argument in upper case, following the current culture's casing rules, for
 * example "AbC" gives "ABC".
 */
using System;
namespace Telnorel.KeyWords.CString
{
    public class CkwStrToUpper : CkeyWords
    {
        public CkwStrToUpper(CRunner CRunner)
            : base(CRunner)
        { }

        public override MethodReturn Method(Place place, ref Locals locals)
        {
            place.WordI++;
            RunReturn ret = CRunner.RunCode(place, true, true, ref locals);
            place = ret.place;
            string a = ret.vString;
            place.WordI++;

            return new MethodReturn(place, a.ToUpper(), 0);
        }
    }
}
