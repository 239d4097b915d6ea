/*
 * Deletes a run of characters from a text, given the text, a zero-based start and a count.
 */
using System.Collections.Generic;
namespace Telnorel.KeyWords.CString
{
    public class CkwStrRemove : CkeyWords
    {
        public CkwStrRemove(CRunner CRunner)
            : base(CRunner)
        { }

        public override MethodReturn Method(Place place, ref Locals locals)
        {
            place.WordI++;
            RunReturn ret = CRunner.RunCode(place, true, true, ref locals);
            place = ret.place;
            string text = ret.vString;
            place.WordI++;
            ret = CRunner.RunCode(place, false, true, ref locals);
            place = ret.place;
            place.WordI++;
            int startIndex = (int)ret.vDouble;
            ret = CRunner.RunCode(place, false, true, ref locals);
            place = ret.place;
            place.WordI++;
            int count = (int)ret.vDouble;

            // StrRemove("abcdef", 1, 2) gives "adef"; a start or count reaching past the end
            // throws.
            return new MethodReturn(place, text.Remove(startIndex, count), 0);
        }
    }
}
