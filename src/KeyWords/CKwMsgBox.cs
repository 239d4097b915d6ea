/*
 * Shows a message box and returns the pressed button as a number in text. Arguments are the
 * message, then optionally a title, a button code and an icon code, separated by commas; an icon
 * code can follow only a button code.
 */
using System.Windows.Forms;
namespace Telnorel.KeyWords
{
    public class CkwMsgbox : CkeyWords
    {
        public CkwMsgbox(CRunner CRunner)
            : base(CRunner)
        { }

        public override MethodReturn Method(Place place, ref Locals locals)
        {
            place.WordI++;
            RunReturn ret = CRunner.RunCode(place, true, true, ref locals);
            string msg = ret.vString;
            string title = "";
            place = ret.place;
            // Defaults when codes are left out: an OK button and the question-mark icon.
            MessageBoxButtons btn = MessageBoxButtons.OK;
            MessageBoxIcon icon = MessageBoxIcon.Question;

            // nextWord(false) only looks at the next word; the WordI++ below then steps onto the
            // comma.
            if(CRunner.nextWord(false,ref place).Value == ",")
            {
                place.WordI++;
                ret=CRunner.RunCode(place,true,true,ref locals);
                place = ret.place;
                title = ret.vString;
                if(CRunner.nextWord(false,ref place).Value == ",")
                {
                    place.WordI++;
                    ret=CRunner.RunCode(place,false,true,ref locals);
                    place = ret.place;
                    // Button codes: 0 OK, 1 OK and Cancel, 2 Abort, Retry and Ignore, 3 Yes, No
                    // and Cancel, 4 Yes and No, 5 Retry and Cancel; any other code keeps OK, and
                    // 1.7 acts as 1.
                    switch ((int)ret.vDouble)
                    {

                        case 2:
                            btn = MessageBoxButtons.AbortRetryIgnore;
                            break;
                        case 0:
                            btn = MessageBoxButtons.OK;
                            break;
                        case 1:
                            btn = MessageBoxButtons.OKCancel;
                            break;
                        case 5:
                            btn = MessageBoxButtons.RetryCancel;
                            break;
                        case 4:
                            btn = MessageBoxButtons.YesNo;
                            break;
                        case 3:
                            btn = MessageBoxButtons.YesNoCancel;
                            break;

                    }

                }
                if(CRunner.nextWord(false,ref place).Value == ",")
                {
                    place.WordI++;
                    ret=CRunner.RunCode(place,false,true,ref locals);
                    place = ret.place;
                    // Icon codes 0, 16, 32, 48 and 64 give no icon, a stop sign, a question mark,
                    // a warning and an information icon; other codes keep the question mark.
                    switch ((int)ret.vDouble)
                    {
                        case 48:
                            icon = MessageBoxIcon.Warning;
                            break;
                        case 16:
                            icon = MessageBoxIcon.Hand;
                            break;
                        case 0:
                            icon = MessageBoxIcon.None;
                            break;
                        case 32:
                            icon = MessageBoxIcon.Question;
                            break;
                        case 64:
                            icon = MessageBoxIcon.Information;
                            break;

                    }
                }

            }
            // Steps onto the word that closes the argument list.
            place.WordI++;





            // The DialogResult is cast to its number, for example 1 for OK, 2 for Cancel, 6 for
            // Yes and 7 for No.
            int retInt = (int)MessageBox.Show(msg, title, btn, icon, MessageBoxDefaultButton.Button1);
            return new MethodReturn(place,retInt.ToString(), 0);
        }
    }
}
