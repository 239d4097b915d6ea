/*
 * Windows Forms label with a public name field for script lookups.
 */
using System.Windows.Forms;

namespace Telnorel.EnhancedControls
{
    public class CEnhancedLabel : Label
	{
		public string name;

		public CEnhancedLabel()
		{
		}
	}
}
