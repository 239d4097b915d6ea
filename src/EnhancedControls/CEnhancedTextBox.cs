/*
 * Text box with a name field; its constructor makes it accept Return and Tab and wrap words.
 */
using System.Windows.Forms;

namespace Telnorel.EnhancedControls
{
    public class CEnhancedTextBox : TextBox
    {
        public string name;

        public CEnhancedTextBox()
        {
            this.AcceptsReturn = true;
            this.AcceptsTab = true;
            this.WordWrap = true;
        }
    }
}
