using System.Drawing;
using System.Windows.Forms;

namespace Telnorel.EnhancedControls
{
	/// <summary>
	/// A Windows Forms Form with the script name used for its htControls key and its event subs.
	/// Drawing goes through graphics into bitmap, which is painted on the form, so what is drawn
	/// stays until something is drawn over it.
	/// </summary>
	public class CEnhancedForm : Form
	{
		public string name;
		public Bitmap bitmap;
		public Graphics graphics;
		public Rectangle destRect;
		public bool activeState=false;
		public bool cancelClose=false;

		public CEnhancedForm()
		{
			// The bitmap covers the whole screen, so drawing stays whole when the form grows.
			bitmap=new Bitmap(Screen.PrimaryScreen.Bounds.Width,Screen.PrimaryScreen.Bounds.Height);
			graphics=Graphics.FromImage(bitmap);
			destRect=this.ClientRectangle;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.DrawImage(bitmap,0,0);
			base.OnPaint(e);
		}
	}
}
