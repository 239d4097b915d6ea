/*
 * Windows Forms radio button with a public name field for script lookups.
 */
using System.Windows.Forms;

namespace Telnorel.EnhancedControls
{
	public class CEnhancedRadioBtn : RadioButton
	{
		public string name;

		public CEnhancedRadioBtn()
		{
		}
	}
}
