namespace Telnorel.KeyWords
{
    /// <summary>
    /// Overrides no Method, so calls use the CkeyWords version.
    /// </summary>
    public class CkwUntil : CkeyWords
    {
        public CkwUntil(CRunner CRunner)
            : base(CRunner)
        { }
    }
}
