namespace Telnorel.KeyWords
{
    /// <summary>
    /// Select expr / Case v[, v]* / Case Else / End Select: the first Case with a value equal to
    /// expr's text, as "=" compares, runs, else Case Else.
    /// </summary>
    public class CkwSelect : CkeyWords
    {
        public CkwSelect(CRunner CRunner)
            : base(CRunner)
        { }

        public override MethodReturn Method(Place place, ref Locals locals)
        {
            Place endPlace = BlockEnd(place);
            Word end = CRunner.GetWord(endPlace.LineI, endPlace.WordI);
            Place first = new Place(place.LineI, place.WordI + 1, 0);
            RunReturn r = CRunner.RunCode(place, STRING, true, ref locals);
            place = r.place;
            string value = r.vString;
            Word[] cases = { new Word("case", end.Level), end };
            while (CRunner.GotoWord(ref place, cases, true).Value != end.Value)
            {
                bool match = CRunner.nextWord(false, ref place).Value == "else";
                while (!match)
                {
                    Place casePlace = new Place(place.LineI, place.WordI + 1, 0);
                    r = CRunner.RunCode(place, STRING, true, ref locals);
                    place = r.place;
                    match = CRunner.Compare(value, "=", r.vString, first, casePlace);
                    if (!CRunner.CheckNextWord(place))
                        break;
                    place.WordI++; // ","
                }
                if (match)
                {
                    // A raised exit or return flag makes the caller unwind, wherever place is.
                    place.WordI = ((Line)CRunner.lines[place.LineI]).words.Count - 1;
                    CRunner.RunCode(place, STRING, false, ref locals);
                    break;
                }
            }
            return new MethodReturn(endPlace);
        }
    }
}
