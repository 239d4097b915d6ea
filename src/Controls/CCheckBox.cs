/*
 * Runs the script side of check boxes. addCheckBox and ShortAdd create a CEnhancedCheckBox,
 * register it in CRunner.htControls under its script name and add it to a parent that is already
 * registered there, so the parent has to be created first. Property later finds the box by that
 * name and either reads or sets its checked state or hands the name to the runner's shared
 * properties. AddEvents wires Click only when a sub named name_click exists at creation, and Click
 * then runs that sub through CRunner.StartSub.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Telnorel.EnhancedControls;


namespace Telnorel.Controls
{
	public class CCheckBox : CControls
	{
		public CCheckBox(	CRunner CRunner):base(CRunner)
		{
		}

		protected override MethodReturn Property(string name,Place place,bool assign,ref Locals locals)
		{
			string s;
			WrapControl wControl=(WrapControl)this.CRunner.htControls[name];
			CEnhancedCheckBox CheckBox=(CEnhancedCheckBox)wControl.control;

			// If no word follows, the bare control name means its checked state. A following word
			// other than "." also falls back to "checked", while a "." is skipped so that the word
			// after it names the property.
			if(CRunner.CheckNextWord(place))
			{
				Word word=CRunner.nextWord(MATH,ref place);

				if (word.Value!=".")
					s="checked";
				else
				{
					place.WordI++;

					word=CRunner.nextWord(STRING,ref place);

					s=word.Value;
				}
			}
			else
				s="checked";

			// On assignment, the word between the property and its value is skipped before the
			// value is evaluated.
			if (assign)
				place.WordI++;

				switch (s)
				{
					case "checked":
					{
						if (assign)
						{
							RunReturn tRunReturn=CRunner.RunCode(place,STRING,true,ref locals);
							place=tRunReturn.place;

							// Only "false", "0", "true" and "1" are accepted. Anything else
							// reports a syntax error and breaks out of the switch instead of
							// returning here.
							if (tRunReturn.vString=="false" || tRunReturn.vString=="0")
								CheckBox.Checked=false;
							else if (tRunReturn.vString=="true" || tRunReturn.vString=="1")
								CheckBox.Checked=true;
							else 
							{
								this.CRunner.ThrowError("Syntax error",place.LineI);
								break;
							}

							return new MethodReturn(place);
						}
						// Reading yields lower-case "true" or "false", which are strings the
						// assignment branch accepts back.
						return new MethodReturn(place,CheckBox.Checked.ToString().ToLower(),0);
					}
				}

			// Names the switch does not handle go to the runner's shared properties. Names unknown
			// there too return place with no value.
			if(CRunner.htSharedProperties.Contains(s))
				return CRunner.SharedProperties(CheckBox,s,ref place,assign,ref locals);
			
			return new MethodReturn(place);
		}  							 							 						 			


		/// <summary>
		/// Arguments are read in a fixed order: parent name, control name, left, top, width, height
		/// and text, each after one skipped separator word. Numeric ones are expressions truncated
		/// to int, so 12.9 gives 12.
		/// </summary>
		public MethodReturn addCheckBox(Place place,ref Locals locals)
		{
			CEnhancedCheckBox CheckBox;
			Color c=Color.Black;
			RunReturn tRunReturn;

			string s,workFrm;
			int x,y,w,h;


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
			// CheckBoxColor
			Color cBColor = Color.FromArgb(-2830136);
			// Skips the word after the text argument. Both colours are fixed here and are not read
			// from the script.
			place.WordI++;

			CheckBox=new CEnhancedCheckBox();

			// The script name is the key that Property and the name_click sub lookup use later.
			CRunner.htControls.Add(s,new WrapControl(CheckBox,this));

			CheckBox.name=s;
			CheckBox.Left=x;
			CheckBox.Top=y;
			CheckBox.Height=h;
			CheckBox.Width=w;
			CheckBox.Text=txt;
			CheckBox.BackColor=cBColor;
			CheckBox.ForeColor=c;
			CheckBox.Visible=true;

			Control parentControl;
			parentControl=(Control)((WrapControl)CRunner.htControls[workFrm]).control;

			parentControl.Controls.Add(CheckBox);

			AddEvents(CheckBox);
			 
			return new MethodReturn(place);
		}

		private void AddEvents(CEnhancedCheckBox chk)
		{		
			// Checked once, at creation, so a name_click sub that appears afterwards is not wired.
			if(CRunner.htSubs.Contains(chk.name+"_click"))
				chk.Click+=new EventHandler(Click);
		}

		private void Click(object sender, EventArgs e)
		{
			CEnhancedCheckBox chk=(CEnhancedCheckBox)sender;

			// Clicks are ignored while the owning form is inactive. A box placed directly on a
			// form checks that form; otherwise the code takes the parent's parent as the
			// CEnhancedForm, as for a panel on a form.
			if (chk.Parent is System.Windows.Forms.Form)
			{
				if (!((CEnhancedForm)chk.Parent).activeState)
					return;
			}else if (!((CEnhancedForm)chk.Parent.Parent).activeState)
					return;

																	
			Place place=(Place)CRunner.htSubs[chk.name+"_click"];

			// The sub starts with the runner's null place, variables and locals, so it gets no
			// arguments.
			CRunner.StartSub(ref CRunner.nullPlace,CRunner.nullVars,ref CRunner.nullLocals,place);
		}

		
		/// <summary>
		/// Builds a check box from one definition string. Unlike addCheckBox, this string also
		/// supplies the colours, enabled, visible, checked and font size.
		/// </summary>
		public void ShortAdd(string s)
		{
			CEnhancedCheckBox chk=new CEnhancedCheckBox();

			string workFrm,text,name;
			int x,y,w,h;
			bool myEnabled,myVisible,myChecked;
			Color bkColor,foColor;

			float FontSize;


			GetProperties(s,out workFrm,out name,out x,out y,out w,out h,out text,out bkColor,out foColor,out myEnabled,out myVisible,out myChecked,out FontSize);


			chk.name=name;
			chk.Left=x;
			chk.Top=y;
			chk.Width=w;
			chk.Height=h;
			chk.Text=text;
			chk.BackColor=bkColor;
			chk.ForeColor=foColor;
			chk.Enabled=myEnabled;
			chk.Visible=myVisible;
			chk.Checked=myChecked;
			// Only the size changes; the default font's name and style are kept.
			chk.Font=new Font(chk.Font.Name,FontSize,chk.Font.Style);

			CRunner.htControls.Add(chk.name,new WrapControl(chk,this));

			Control workControl=(Control)((WrapControl)CRunner.htControls[workFrm]).control;

			workControl.Controls.Add(chk);


			AddEvents(chk);
		}

		

		/// <summary>
		/// Walks the comma-separated definition by moving the i and j cursors alternately from
		/// comma to comma. If a comma is missing, IndexOf returns -1 and the next Substring or
		/// Parse throws.
		/// </summary>
		public static void GetProperties(string s,out string FrmName,out string Name,out int Left,out int Top,
		                                 out int Width,out int Height,out string Text,out Color BackColor,out Color ForeColor,
		                                 out bool myEnabled,out bool myVisible,out bool myChecked,out float FontSize)
		{
			int i,j;

			//CheckBox.frm0,
			
			i=s.IndexOf(",");
			FrmName=s.Substring(0,i);
			
			// ,CheckBox1,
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


			// The text starts two characters past the comma, skipping an opening quote, and ends
			// at the next quote, so it cannot itself contain a quote.
			i=s.IndexOf("\"",j+2);
			Text=s.Substring(j+2,i-j-2);



			// BackColor,ForeColor
			j=s.IndexOf(",",i+2);
			j=s.IndexOf(",",j+1);
			j=s.IndexOf(",",j+1);
			// The slice runs from just after the text's closing quote and comma up to the third
			// comma, so each colour string holds two commas of its own.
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

			// Checked
			j=s.IndexOf(",",i+1);
			// Checked is the last comma-ended field; the font size is everything after it to the
			// end of the string.
			myChecked=bool.Parse(s.Substring(i+1,j-i-1));

			// Fontsize
			FontSize=float.Parse(s.Substring(j+1,s.Length-1-j));

		}

	}

}
