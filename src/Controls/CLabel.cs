using System;
using System.Drawing;
using System.Windows.Forms;

using Telnorel.EnhancedControls;

namespace Telnorel.Controls
{
	public class CLabel : CControls
	{
		public CLabel(	CRunner CRunner):base(CRunner)
		{
		}

		protected override MethodReturn Property(string name,Place place,bool assign,ref Locals locals)
		{
			return SharedProperty(name,place,assign,ref locals);
		}

		/// <summary>
		/// Takes addButton's arguments: form, name, left, top, width, height and text. The label
		/// keeps its parent's back colour and writes in black.
		/// </summary>
		public MethodReturn addLabel(Place place,ref Locals locals)
		{
			string workFrm,s;
			Rectangle bounds=ReadBounds(ref place,ref locals,out workFrm,out s);

			// text
			place.WordI++;
			RunReturn tRunReturn=CRunner.RunCode(place,STRING,true,ref locals);
			place=tRunReturn.place;
			place.WordI++;

			CEnhancedLabel lbl=new CEnhancedLabel();
			lbl.name=s;
			lbl.Bounds=bounds;
			lbl.Text=tRunReturn.vString;
			lbl.ForeColor=Color.Black;
			AddToParent(lbl,s,workFrm);
			return new MethodReturn(place);
		}

		/// <summary>
		/// Builds a label from the button's designer layout (see Cbutton.GetProperties).
		/// </summary>
		public void ShortAdd(string s)
		{
			CEnhancedLabel lbl=new CEnhancedLabel();

			string workFrm,text,name;
			int x,y,w,h;
			bool myEnabled,myVisible;
			Color bkColor,foColor;
			float FontSize;

			Cbutton.GetProperties(s,out workFrm,out name,out x,out y,out w,out h,out text,out bkColor,out foColor,out myEnabled,out myVisible,out FontSize);

			lbl.name=name;
			lbl.Bounds=new Rectangle(x,y,w,h);
			lbl.Text=text;
			lbl.BackColor=bkColor;
			lbl.ForeColor=foColor;
			lbl.Enabled=myEnabled;
			lbl.Visible=myVisible;
			lbl.Font=new Font(lbl.Font.Name,FontSize,lbl.Font.Style);
			AddToParent(lbl,name,workFrm);
		}
	}
}
