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
            Place end = BlockEnd(place);
            while (true)
            {
                Place p = place;
                if (CRunner.Condition(ref p, ref locals) == until || !RunBody(p, ref locals))
                    break;
            }
            return new MethodReturn(end);
        }
    }
}
