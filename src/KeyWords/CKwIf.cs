namespace Telnorel.KeyWords
{
    /// <summary>
    /// Overrides no Method, so calls use the CkeyWords version.
    /// </summary>
    public class CkwIf:CkeyWords
    {
        public CkwIf(CRunner CRunner)
            : base(CRunner)
        { }

    }
}
