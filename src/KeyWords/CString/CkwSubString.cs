/*
 * Returns part of a text given the text, a zero-based start and a length.
 */
namespace Telnorel.KeyWords.CString
{
    public class CkwSubString : CkeyWords
    {
        public CkwSubString(CRunner CRunner)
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
            ret = CRunner.RunCode(place, false, true, ref locals);
            place = ret.place;
            place.WordI++;
            int l = (int)ret.vDouble;

            // SubString("abcdef", 2, 3) gives "cde"; a start plus length beyond the text's length
            // throws.
            return new MethodReturn(place, text.Substring(i, l), 0);
        }
    }
}
