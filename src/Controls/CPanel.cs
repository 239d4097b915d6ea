using System;
using System.Drawing;
using System.Windows.Forms;

using Telnorel.EnhancedControls;

namespace Telnorel.Controls
{
	/// <summary>
	/// A container: controls whose parent field names a panel are placed inside it.
	/// </summary>
	public class CPanel : CControls
	{
		public CPanel(	CRunner CRunner):base(CRunner)
		{
		}

		protected override MethodReturn Property(string name,Place place,bool assign,ref Locals locals)
		{
			return SharedProperty(name,place,assign,ref locals);
		}

		/// <summary>
		/// Takes addImage's arguments: form, name, left, top, width and height. The panel keeps
		/// its parent's back colour.
		/// </summary>
		public MethodReturn addPanel(Place place,ref Locals locals)
		{
			string workFrm,s;
			Rectangle bounds=ReadBounds(ref place,ref locals,out workFrm,out s);
			place.WordI++;

			CEnhancedPanel pnl=new CEnhancedPanel();
			pnl.name=s;
			pnl.Bounds=bounds;
			AddToParent(pnl,s,workFrm);
			return new MethodReturn(place);
		}

		public void ShortAdd(string s)
		{
			CEnhancedPanel pnl=new CEnhancedPanel();

			string workFrm,name;
			int x,y,w,h;
			bool myEnabled,myVisible;
			Color bkColor;

			GetProperties(s,out workFrm,out name,out x,out y,out w,out h,out bkColor,out myEnabled,out myVisible);

			pnl.name=name;
			pnl.Bounds=new Rectangle(x,y,w,h);
			pnl.BackColor=bkColor;
			pnl.Enabled=myEnabled;
			pnl.Visible=myVisible;
			AddToParent(pnl,name,workFrm);
		}

		/// <summary>
		/// Layout: form,name,left,top,width,height,back color (three fields),enabled,visible.
		/// </summary>
		public static void GetProperties(string s,out string FrmName,out string Name,out int Left,out int Top,
		                                 out int Width,out int Height,out Color BackColor,out bool myEnabled,out bool myVisible)
		{
			string[] f=s.Split(',');
			FrmName=f[0];
			Name=f[1];
			Left=int.Parse(f[2]);
			Top=int.Parse(f[3]);
			Width=int.Parse(f[4]);
			Height=int.Parse(f[5]);
			BackColor=CRunner.getColorFromString(f[6]+","+f[7]+","+f[8]);
			myEnabled=bool.Parse(f[9]);
			myVisible=bool.Parse(f[10]);
		}
	}
}
