namespace Telnorel.KeyWords.CString
{
    public class CkwStrInsert : CkeyWords
    {
        public CkwStrInsert(CRunner CRunner)
            : base(CRunner)
        { }

        public override MethodReturn Method(Place place, ref Locals locals)
        {
            place.WordI++;
            RunReturn ret = CRunner.RunCode(place, true, true, ref locals);
            place = ret.place;
            string a = ret.vString;
            place.WordI++;
            ret = CRunner.RunCode(place, false, true, ref locals);
            place = ret.place;
            place.WordI++;
            string str2;
            int i = (int)ret.vDouble;
            ret = CRunner.RunCode(place, true, true, ref locals);
            place = ret.place;
            place.WordI++;
            str2 = ret.vString;

            // Arguments are the text, the index and the string to insert. "abc", 1, "X" gives
            // "aXbc". The index must be 0 to the length.
            return new MethodReturn(place, a.Insert(i, str2), 0);
        }
    }
}
