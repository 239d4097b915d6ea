/*
 * Lets scripts create text boxes on an existing form, read and set their properties, and run a
 * script sub on each key press. addTextBox builds a box by evaluating its position, size and text
 * from the script, while ShortAdd builds one from a single comma-separated string. Both register
 * the box in CRunner.htControls under its name, add it to the form registered under FrmName, and
 * then hook the key handler. Property resolves the control by name and serves shared properties
 * through CRunner before its own.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Telnorel.EnhancedControls;

namespace Telnorel.Controls
{
	/// <summary>
	/// Summary description of TextBox.
	/// </summary>
	public class CtextBox:CControls
	{

		public CtextBox(Telnorel.CRunner CRunner):base(CRunner) {}
		/// <summary>
		/// When no "." follows, the property defaults to text, so a bare control name reads or
		/// assigns the box's text; otherwise the word after the dot is the property name.
		/// </summary>
		protected override MethodReturn Property(string name,Place place,bool assign,ref Locals locals)
		{
			WrapControl wControl=(WrapControl)CRunner.htControls[name];
			CEnhancedTextBox txt=(CEnhancedTextBox)wControl.control;
			string prop;
			//Read the property
			if(CRunner.CheckNextWord(place)) {
				Word v=CRunner.nextWord(false,ref place);
				if(v.Value!=".")
					prop="text";
				else{
					place.WordI+=1;
					v=CRunner.nextWord(true,ref place);
					prop=v.Value;
				}
			}

			else{
				prop="text";}
			if(assign)
				place.WordI+=1;
			// Shared property names are checked first, so they take precedence over the cases
			// below.
			if(CRunner.htSharedProperties.Contains(prop))
				return CRunner.SharedProperties(txt,prop,ref place,assign,ref locals);
			switch(prop){
				case "multiline":
					if(assign) {
						RunReturn rn=CRunner.RunCode(place,true,true,ref locals);
						place=rn.place;
						// Switching multiline on also turns on a vertical scroll bar, and
						// switching it off removes the scroll bars.
						txt.Multiline=bool.Parse(rn.vString);
						if(txt.Multiline)
							txt.ScrollBars=ScrollBars.Vertical;
						else
							txt.ScrollBars=ScrollBars.None;
						
						return new MethodReturn(place);
					}
					else
						return new MethodReturn(place,txt.Multiline.ToString().ToLower(),0);
				// This is an action rather than a value: it runs whether or not an assignment is
				// in progress and returns no value.
				case "scrolltocaret":
					txt.ScrollToCaret();
					return new MethodReturn(place);
				case "selectionstart":{
					if(assign) {
						RunReturn rn=CRunner.RunCode(place,false,true,ref locals);
						place=rn.place;
						// Truncated toward zero, so 3.9 gives 3.
						txt.SelectionStart=(int)rn.vDouble;
						return new MethodReturn(place);
					}
					else
						return new MethodReturn(place,txt.SelectionStart.ToString(),0);
									  }
				case "selectionlength":{
					if(assign) {
						RunReturn rn=CRunner.RunCode(place,false,true,ref locals);
						place=rn.place;
						txt.SelectionLength=(int)rn.vDouble;
						return new MethodReturn(place);
					}
					else
						return new MethodReturn(place,txt.SelectionLength.ToString(),0);
									   }
			}
			return new MethodReturn();
		}
		/// <summary>
		/// Reads the form and control names as plain words, then Left, Top, Width and Height as
		/// numeric expressions and Text as a string expression, stepping one word between each.
		/// Back and fore colours are fixed at white and black here.
		/// </summary>
		public MethodReturn addTextBox(Place place,ref Locals locals)
		{
			//TextBox(FrmName,Name,Left,Top,Width,Height,Text,[Color,ForeColor])
			place.WordI+=1;
			string FrmName=CRunner.nextWord(true,ref place).Value;
			place.WordI+=1;
			string Name=CRunner.nextWord(true,ref place).Value;
			place.WordI+=1;
			string text;
			RunReturn rn=CRunner.RunCode(place,false,true,ref locals);
			place=rn.place;
			int Left=(int)rn.vDouble;
			place.WordI+=1;
			rn=CRunner.RunCode(place,false,true,ref locals);
			place=rn.place;
			int Top=(int)rn.vDouble;
			place.WordI+=1;
			rn=CRunner.RunCode(place,false,true,ref locals);
			place=rn.place;
			int Width=(int)rn.vDouble;
			place.WordI+=1;
			rn=CRunner.RunCode(place,false,true,ref locals);
			place=rn.place;
			int Height=(int)rn.vDouble;
			place.WordI+=1;
			rn=CRunner.RunCode(place,true,true,ref locals);
			place=rn.place;
			text=rn.vString;

			Color Color       =Color.White;
			Color ForeColor   =Color.Black;
			place.WordI+=1;
			{
				CEnhancedTextBox txt=new CEnhancedTextBox();
				// Registration happens first, so a duplicate name throws before anything is
				// created on the form.
				CRunner.htControls.Add(Name,new WrapControl(txt,this));
				txt.name=Name;
				txt.Left=Left;
				txt.Top=Top;
				txt.Height=Height;
				txt.Width=Width;
				txt.Text=text;
				txt.BackColor=Color;
				txt.ForeColor=ForeColor;
				txt.Visible=true;
				// The form must already be in htControls under FrmName and wrap a Control; a
				// missing key yields null, and unboxing it to WrapControl throws.
				Control f=(Control)((WrapControl)CRunner.htControls[FrmName]).control;
				f.Controls.Add(txt);
				AddEvents(txt);
			}
			return new MethodReturn(place);

		}
		private void AddEvents(CEnhancedTextBox txt)
		{
			// Hooked only when a sub named after the box plus _keypress, for example
			// txt1_keypress, exists at creation time.
			if(CRunner.htSubs.Contains(txt.name+"_keypress")) {
				txt.KeyPress+=new KeyPressEventHandler(KeyPress);
			}
		}
		private void KeyPress(object sender,KeyPressEventArgs e)
		{
			// The pressed character is passed as the sub's one string argument.
			string[] stringVariables=new string[1];
			stringVariables[0]=e.KeyChar.ToString();
			CEnhancedTextBox txt=(CEnhancedTextBox)sender;
			Place place1=(Place)CRunner.htSubs[txt.name+"_keypress"];
			CRunner.StartSub(ref CRunner.nullPlace,stringVariables,ref CRunner.nullLocals,place1);

		}

		//TextBox(FrmName,Name,Left,Top,Width,Height,Text,BackColor,ForeColor,Enabled,Visible,MultiLine,FontSize)
		public void ShortAdd(string s)//FrmName,Name,Left,Top,Width,Height,Text,BackColor,ForeColor,Enabled,Visible,MultiLine,FontSize
		{
			// Takes its fields in the order of the comment above. Unlike addTextBox, it also sets
			// the colours, enabled, visible, multiline and font size.
			CEnhancedTextBox txt=new CEnhancedTextBox();

			string FrmName,Name,Text;
			int Left,Top,Width,Height;
			System.Drawing.Color BackColor,ForeColor;
			bool myEnabled,myVisible;
			bool MultiLine;
			float FontSize;
			GetProperties(s,out FrmName, out Name, out Left,out Top,out Width,out Height,
				out Text,out BackColor, out ForeColor, out myEnabled,out myVisible,
				out MultiLine,out FontSize);
			txt.name=Name;
			txt.Left=Left;
			txt.Top=Top;
			txt.Width=Width;
			txt.Height=Height;
			txt.Text=Text;
			txt.BackColor=BackColor;
			txt.ForeColor=ForeColor;
			txt.Enabled=myEnabled;
			txt.Visible=myVisible;
			txt.Multiline=MultiLine;
			// Scroll bars are set only when multiline is on; otherwise the control's default is
			// kept.
			if(MultiLine)
				txt.ScrollBars=ScrollBars.Vertical;
			// Only the size changes; the current font name and style are kept.
			txt.Font=new Font(txt.Font.Name,FontSize,txt.Font.Style);
			CRunner.htControls.Add(txt.name,new WrapControl(txt,this));
			Control f=(Control)((WrapControl)CRunner.htControls[FrmName]).control;
			f.Controls.Add(txt);
			AddEvents(txt);



		}

		/// <summary>
		/// Walks the string comma by comma. Text must be wrapped in double quotes and may hold
		/// commas but not a quote, since the next quote ends it. Each colour spans three
		/// comma-separated parts, so the search skips three commas for each. FontSize runs to the
		/// end of the string.
		/// </summary>
		public static void GetProperties(string s, out string FrmName, out string Name, out int Left, out int Top, out int Width, out int Height, out string Text, out System.Drawing.Color BackColor, out System.Drawing.Color ForeColor, out bool myEnabled, out bool myVisible, out bool MultiLine, out float FontSize)
		{
			int i1,i2;
			i1=s.IndexOf(",");
			FrmName=s.Substring(0,i1);
			i2=s.IndexOf(",",i1+1);
			Name=s.Substring(i1+1,i2-i1-1);
			i1=s.IndexOf(",",i2+1);
			Left=int.Parse(s.Substring(i2+1,i1-i2-1));
			i2=s.IndexOf(",",i1+1);
			Top=int.Parse(s.Substring(i1+1,i2-i1-1));
			i1=s.IndexOf(",",i2+1);
			Width=int.Parse(s.Substring(i2+1,i1-i2-1));
			i2=s.IndexOf(",",i1+1);
			Height=int.Parse(s.Substring(i1+1,i2-i1-1));
			// For input such as ...,20,"hi",... i2 sits on the comma before the opening quote, so
			// the text starts two characters later and ends just before the closing quote found
			// from there.
			i1=s.IndexOf("\"",i2+2);
			Text=s.Substring(i2+2,i1-i2-2);
			i2=s.IndexOf(",",i1+2);
			i2=s.IndexOf(",",i2+1);
			i2=s.IndexOf(",",i2+1);
			// The colour text starts two characters after the closing quote, past the comma, and
			// ends at the third comma after that.
			BackColor=Telnorel.CRunner.getColorFromString(s.Substring(i1+2,i2-i1-2));
			i1=s.IndexOf(",",i2+1);
			i1=s.IndexOf(",",i1+1);
			i1=s.IndexOf(",",i1+1);
			ForeColor=Telnorel.CRunner.getColorFromString(s.Substring(i2+1,i1-i2-1));
			i2=s.IndexOf(",",i1+1);
			// bool.Parse accepts true or false in any case, and float.Parse below uses the current
			// culture's number format.
			myEnabled=bool.Parse(s.Substring(i1+1,i2-i1-1));
			i1=s.IndexOf(",",i2+1);
			myVisible=bool.Parse(s.Substring(i2+1,i1-i2-1));
			i2=s.IndexOf(",",i1+1);
			MultiLine=bool.Parse(s.Substring(i1+1,i2-i1-1));
			FontSize=float.Parse(s.Substring(i2+1,s.Length-1-i2));
			
		}
	}
}
