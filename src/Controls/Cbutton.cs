/*
 * Runs the script side of push buttons. addButton and ShortAdd create a CEnhancedButton, register
 * it in CRunner.htControls under its name and add it to a parent that is already registered.
 * Property hands every property name to the runner's shared properties. AddEvents wires Click and
 * KeyPress only when the matching name_click or name_keypress sub exists at creation, and each
 * handler runs that sub through CRunner.StartSub.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Telnorel.EnhancedControls;

namespace Telnorel.Controls
{
	public class Cbutton : CControls
	{
		public Cbutton(	CRunner CRunner):base(CRunner)
		{
		}

		/// <summary>
		/// Buttons have only the runner's shared properties; any other name just returns the
		/// advanced place.
		/// </summary>
		protected override MethodReturn Property(string name,Place place,bool assign,ref Locals locals)
		{
			string s;

			CEnhancedButton btn=(CEnhancedButton)((WrapControl)CRunner.htControls[name]).control;

			place.WordI++;

			s=CRunner.nextWord(STRING,ref place).Value;

			if (assign)	
				place.WordI++;
		

			if(CRunner.htSharedProperties.Contains(s))
				return CRunner.SharedProperties(btn,s,ref place,assign,ref locals);

			return new MethodReturn(place);
		}


		/// <summary>
		/// Reads parent, name, left, top, width, height and text, each after one skipped word, with
		/// numbers truncated to int. It then skips one more word and gives the button fixed
		/// colours.
		/// </summary>
		public MethodReturn addButton(Place place,ref Locals locals)
		{
			CEnhancedButton btn;
			Color c=Color.Black;
			RunReturn tRunReturn;

			string s,workFrm;
			int x,y,h,w;


			place.WordI++;
			workFrm=CRunner.nextWord(STRING,ref place).Value;

			place.WordI++;
			s=CRunner.nextWord(STRING,ref place).Value;


			// Left,
			place.WordI++;
			tRunReturn=CRunner.RunCode(place,MATH,true,ref locals);
			place=tRunReturn.place;
			x=(int)tRunReturn.vDouble;

			// Top,
			place.WordI++;
			tRunReturn=CRunner.RunCode(place,MATH,true,ref locals);
			place=tRunReturn.place;
			y=(int)tRunReturn.vDouble;

			// Width,
			place.WordI++;
			tRunReturn=CRunner.RunCode(place,MATH,true,ref locals);
			place=tRunReturn.place;
			w=(int)tRunReturn.vDouble;

			// Height,
			place.WordI++;
			tRunReturn=CRunner.RunCode(place,MATH,true,ref locals);
			place=tRunReturn.place;
			h=(int)tRunReturn.vDouble;

			// text
			place.WordI++;
			tRunReturn=CRunner.RunCode(place,STRING,true,ref locals);
			place=tRunReturn.place;
			string txt=tRunReturn.vString;

			// color
			// btnColor
			Color cBColor = Color.FromArgb(-2830136);
			place.WordI++;

			btn=new CEnhancedButton();

			// The name registered here is also the prefix AddEvents uses to find the button's
			// subs.
			CRunner.htControls.Add(s,new WrapControl(btn,this));

			btn.name=s;
			btn.Left=x;
			btn.Top=y;
			btn.Height=h;
			btn.Width=w;
			btn.Text=txt;
			btn.BackColor=cBColor;
			btn.ForeColor=c;
			btn.Visible=true;

			Control parentControl;
			parentControl=(Control)((WrapControl)CRunner.htControls[workFrm]).control;

			parentControl.Controls.Add(btn);


			AddEvents(btn);
			 
			return new MethodReturn(place);
		}

		private void AddEvents(CEnhancedButton btn)
		{
			// Each event is checked on its own, once, at creation; subs that appear later are not
			// wired.
			if(CRunner.htSubs.Contains(btn.name+"_click"))
				btn.Click+=new EventHandler(Click);

			if(CRunner.htSubs.Contains(btn.name+"_keypress"))
				btn.KeyPress+=new KeyPressEventHandler(KeyPress);
		}

		private void Click(object sender, EventArgs e)
		{
			CEnhancedButton btn=(CEnhancedButton)sender;
			Place place=(Place)CRunner.htSubs[btn.name+"_click"];


			// Click passes the runner's null variables, so the sub gets no arguments.
			CRunner.StartSub(ref CRunner.nullPlace,CRunner.nullVars,ref CRunner.nullLocals,place);


		}


		private void KeyPress(object sender,KeyPressEventArgs e)
		{
			CEnhancedButton btn=(CEnhancedButton)sender;
			Place place=(Place)CRunner.htSubs[btn.name+"_keypress"];


			// The pressed character is passed as the sub's only argument.
			string[] vars={e.KeyChar.ToString()};
				
			CRunner.StartSub(ref CRunner.nullPlace,vars,ref CRunner.nullLocals,place);
		}


		/// <summary>
		/// Builds a button from a definition string that also sets the colours, enabled, visible
		/// and font size, keeping the default font's name and style.
		/// </summary>
		public void ShortAdd(string s)
		{
			CEnhancedButton btn=new CEnhancedButton();

			string workFrm,text,name;
			int x,y,w,h;
			bool myEnabled,myVisible;
			Color bkColor,foColor;

			float FontSize;


			GetProperties(s,out workFrm,out name,out x,out y,out w,out h,out text,out bkColor,out foColor,out myEnabled,out myVisible,out FontSize);


			btn.name=name;
			btn.Left=x;
			btn.Top=y;
			btn.Width=w;
			btn.Height=h;
			btn.Text=text;
			btn.BackColor=bkColor;
			btn.ForeColor=foColor;
			btn.Enabled=myEnabled;
			btn.Visible=myVisible;
			
			btn.Font=new Font(btn.Font.Name,FontSize,btn.Font.Style);


			
			CRunner.htControls.Add(btn.name,new WrapControl(btn,this));

			Control workControl;
			workControl=(Control)((WrapControl)CRunner.htControls[workFrm]).control;
			
			workControl.Controls.Add(btn);


			AddEvents(btn);
		}

		

		/// <summary>
		/// Uses the same field layout as the check box definition but without Checked, so the font
		/// size is everything after the Visible comma.
		/// </summary>
		public static void GetProperties(string s,out string FrmName,out string Name,out int Left,out int Top,
		                                 out int Width,out int Height,out string Text,out Color BackColor,out Color ForeColor,
		                                 out bool myEnabled,out bool myVisible,out float FontSize)
		{
			int i,j;

			//CButton.frm0,
			
			i=s.IndexOf(",");
			FrmName=s.Substring(0,i);
			
			// ,Button1,
			j=s.IndexOf(",",i+1);
			Name=s.Substring(i+1,j-i-1);

			//0,
			i=s.IndexOf(",",j+1);
			Left=int.Parse(s.Substring(j+1,i-j-1));

			//35,
			j=s.IndexOf(",",i+1);
			Top=int.Parse(s.Substring(i+1,j-i-1));
			
			//80,
			i=s.IndexOf(",",j+1);
			Width=int.Parse(s.Substring(j+1,i-j-1));

			//24,
			j=s.IndexOf(",",i+1);
			Height=int.Parse(s.Substring(i+1,j-i-1));


			i=s.IndexOf("\"",j+2);
			// The text starts after the comma and an opening quote and ends at the next quote.
			Text=s.Substring(j+2,i-j-2);



			// BackColor,ForeColor
			j=s.IndexOf(",",i+2);
			j=s.IndexOf(",",j+1);
			j=s.IndexOf(",",j+1);
			// Each colour string runs up to the third comma after its start, so it holds two
			// commas of its own.
			BackColor=CRunner.getColorFromString(s.Substring(i+2,j-i-2));

			//ForeColor,Enabled,Visible,Fontsize
			i=s.IndexOf(",",j+1);
			i=s.IndexOf(",",i+1);
			i=s.IndexOf(",",i+1);
			ForeColor=CRunner.getColorFromString(s.Substring(j+1,i-j-1));

			//Enabled,
			j=s.IndexOf(",",i+1);
			myEnabled=bool.Parse(s.Substring(i+1,j-i-1));

			// Visible,
			i=s.IndexOf(",",j+1);
			myVisible=bool.Parse(s.Substring(j+1,i-j-1));

			// Fontsize
			FontSize=float.Parse(s.Substring(i+1,s.Length-1-i));

		}

	}

}
