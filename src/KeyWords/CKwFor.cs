namespace Telnorel.KeyWords
{
    /// <summary>
    /// Overrides no Method, so calls use the CkeyWords version.
    /// </summary>
    public class CkwFor : CkeyWords
    {
        public CkwFor(CRunner CRunner)
            : base(CRunner)
        { }
    }
}
