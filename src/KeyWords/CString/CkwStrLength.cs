/*
 * Returns the number of characters in the text its argument evaluates to; an empty text gives 0.
 */
namespace Telnorel.KeyWords.CString
{
    public class CkwStrLength : CkeyWords
    {
        public CkwStrLength(CRunner CRunner)
            : base(CRunner)
        { }

        public override MethodReturn Method(Place place, ref Locals locals)
        {
            place.WordI++;
            RunReturn ret = CRunner.RunCode(place, true, true, ref locals);
            place = ret.place;
            place.WordI++;
            return new MethodReturn(place, ret.vString.Length.ToString(), 0);
        }
    }
}
