/*
 * Windows Forms check box with a public name field for script lookups.
 */
using System.Windows.Forms;

namespace Telnorel.EnhancedControls
{
	public class CEnhancedCheckBox : CheckBox
	{
		public string name;

		public CEnhancedCheckBox()
		{
		}
	}
}
