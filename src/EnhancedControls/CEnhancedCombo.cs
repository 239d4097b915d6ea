/*
 * Windows Forms combo box with a public name field for script lookups.
 */
using System.Windows.Forms;

namespace Telnorel.EnhancedControls
{
	public class CEnhancedCombo : ComboBox
	{
		public string name;

		public CEnhancedCombo()
		{
		}
	}
}
