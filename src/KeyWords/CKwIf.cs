namespace Telnorel.KeyWords
{
    /// <summary>
    /// If cond Then ... [Else If cond Then ...]* [Else ...] End If, or on one line
    /// If cond Then statement [Else statement].
    /// </summary>
    public class CkwIf:CkeyWords
    {
        public CkwIf(CRunner CRunner)
            : base(CRunner)
        { }

        public override MethodReturn Method(Place place, ref Locals locals)
        {
            int level = CRunner.GetWord(place.LineI, place.WordI).Level;
            bool b = CRunner.Condition(ref place, ref locals);
            CRunner.nextWord(true, ref place); // "then"
            if (CRunner.CheckNextWord(place))
            {
                // RunCode runs the statement after Then, or after Else, and stops at a General
                // word such as Else.
                if (b || CRunner.GotoWord(ref place, new Word[] { new Word("else", level) }, false).Value == "else")
                    CRunner.RunCode(place, STRING, true, ref locals);
                place.WordI = ((Line)CRunner.lines[place.LineI]).words.Count - 1;
                return new MethodReturn(place);
            }
            // The middle and closing words carry the level of the If that opens the block.
            Word end = new Word((string)CRunner.htLoops["if"], level);
            Word[] branches = { new Word("else if", level), new Word("else", level), end };
            while (!b)
            {
                string w = CRunner.GotoWord(ref place, branches, true).Value;
                if (w == end.Value)
                    return new MethodReturn(place);
                b = true;
                if (w == "else if")
                {
                    b = CRunner.Condition(ref place, ref locals);
                    CRunner.nextWord(true, ref place); // "then"
                }
            }
            // A raised exit or return flag makes the caller unwind, wherever place is.
            CRunner.RunCode(place, STRING, false, ref locals);
            CRunner.GotoWord(ref place, new Word[] { end }, true);
            return new MethodReturn(place);
        }
    }
}
