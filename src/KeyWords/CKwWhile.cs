namespace Telnorel.KeyWords
{
    /// <summary>
    /// Overrides no Method, so calls use the CkeyWords version.
    /// </summary>
    public class CkwWhile : CkeyWords
    {
        public CkwWhile(CRunner CRunner)
            : base(CRunner)
        { }
    }
}
