/*
 * Marks a return by raising the runner's return flag and recording in ReturnPlace where it was
 * met.
 */
namespace Telnorel.KeyWords
{
    public class CkwReturn:CkeyWords
    {
        public CkwReturn(CRunner CRunner)
            : base(CRunner)
        { }

        public override MethodReturn Method(Place place, ref Locals locals)
        {
            CRunner.blnReturnFlag = true;
            CRunner.ReturnPlace = place;
            return new MethodReturn(place);
        }
    }
}
