/*
 * Windows Forms button with a public name field, used to look up its subs.
 */
using System.Windows.Forms;

namespace Telnorel.EnhancedControls
{
    public class CEnhancedButton : Button
	{
		public string name;

		public CEnhancedButton()
		{
		}
	}
}
