namespace Telnorel.KeyWords
{
    /// <summary>
    /// Do Until cond ... Loop: the Do While loop, run while the condition is false.
    /// </summary>
    public class CkwUntil : CkwWhile
    {
        public CkwUntil(CRunner CRunner)
            : base(CRunner)
        {
            until = true;
        }
    }
}
