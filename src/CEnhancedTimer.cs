/*
 * Windows Forms timer subclass that carries a public name string.
 */
using System.Windows.Forms;

namespace Telnorel
{
    public class CEnhancedTimer : Timer
	{
		public string name;

		public CEnhancedTimer()
		{
		}
	}
}
