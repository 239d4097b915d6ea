/*
 * Windows Forms panel with a public name field for script lookups.
 */
using System.Windows.Forms;

namespace Telnorel.EnhancedControls
{
	public class CEnhancedPanel : Panel
	{
		public string name;

		public CEnhancedPanel()
		{
		}
	}
}
