/*
 * PictureBox with public name, imageMode and picFile string fields.
 */
using System.Windows.Forms;

namespace Telnorel.EnhancedControls
{
	public class CEnhancedImage : PictureBox
	{
		public string name,imageMode="CNormalImage",picFile="";

		public CEnhancedImage()
		{
		}
	}
}
