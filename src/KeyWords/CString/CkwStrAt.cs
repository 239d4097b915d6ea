/*
 * Returns the single character at a zero-based position in a text; StrAt("abc", 1) gives "b".
 */
namespace Telnorel.KeyWords.CString
{
    public class CkwStrAt : CkeyWords
    {
        public CkwStrAt(CRunner CRunner)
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
            int i = (int)ret.vDouble;

            // The index is truncated to an int and must be from 0 to length minus 1, else indexing
            // throws.
            return new MethodReturn(place, text[i].ToString(), 0);
        }
    }
}
