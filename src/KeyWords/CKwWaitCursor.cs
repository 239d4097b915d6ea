/*
 * Shows the wait cursor when its argument evaluates to "true" in any letter case, and the default
 * cursor for anything else.
 */
using System;
using System.Windows.Forms;
namespace Telnorel.KeyWords
{
    public class CkwWaitCursor : CkeyWords
    {
        public CkwWaitCursor(CRunner CRunner)
            : base(CRunner)
        { }

        public override MethodReturn Method(Place place, ref Locals locals)
        {
            place.WordI++;
            RunReturn ret = CRunner.RunCode(place, true, true, ref locals);
            place = ret.place;
            place.WordI++;
            if (ret.vString.ToLower() == "true")
            {
                // Cursor.Current holds only until the application next sets the cursor, such as
                // when it processes messages.
                Cursor.Current = Cursors.WaitCursor;
            }
            else
            {
            Cursor.Current = Cursors.Default;
            }

            return new MethodReturn(place);
        }
    }
}
