namespace Telnorel.KeyWords
{
    /// <summary>
    /// Overrides no Method, so calls use the CkeyWords version.
    /// </summary>
    public class CkwSelect : CkeyWords
    {
        public CkwSelect(CRunner CRunner)
            : base(CRunner)
        { }
    }
}
