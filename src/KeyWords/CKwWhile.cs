namespace Telnorel.KeyWords
{
    /// <summary>
    /// Do While cond ... Loop; the condition is tested before each pass. CkwUntil runs the same
    /// loop while the condition is false.
    /// </summary>
    public class CkwWhile : CkeyWords
    {
        protected bool until = false;

        public CkwWhile(CRunner CRunner)
            : base(CRunner)
        { }

        public override MethodReturn Method(Place place, ref Locals locals)
        {
            Word open = CRunner.GetWord(place.LineI, place.WordI);
            Place end = place;
            CRunner.GotoWord(ref end, new Word[] { new Word((string)CRunner.htLoops[open.Value], open.Level) }, true);
            while (true)
            {
                Place p = place;
                if (CRunner.Condition(ref p, ref locals) == until)
                    break;
                CRunner.RunCode(p, STRING, false, ref locals);
                if (CRunner.blnExitFlag || CRunner.blnReturnFlag)
                {
                    // Exit ends this loop; Return and Goto unwind on to the sub, their flag
                    // still raised.
                    CRunner.blnExitFlag = false;
                    break;
                }
            }
            return new MethodReturn(end);
        }
    }
}
