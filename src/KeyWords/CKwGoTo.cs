/*
 * Jumps to a named label by looking it up in the runner's label table and leaving the jump to the
 * callers through flags.
 */
using System;

namespace Telnorel.KeyWords
{
    public class CkwGoto:CkeyWords
    {
        public CkwGoto(CRunner CRunner)
            : base(CRunner)
        { }

        public override MethodReturn Method(Place place, ref Locals locals)
        {
            string lname = (this.CRunner.nextWord(true,ref place)).Value;
            if (this.CRunner.htLabels.Contains(lname))
            {
                // The return flag is raised as well, so enclosing blocks unwind as they do for
                // Return.
                this.CRunner.blnGotoFlag = true;
                this.CRunner.blnReturnFlag = true;
                this.CRunner.gotoPlace = (Place)this.CRunner.htLabels[lname];
            }
            else
            {
                this.CRunner.ThrowError("Can't find Label: " + lname + ".",place.LineI);
            }
            return new MethodReturn(place);
        }
    }
}
