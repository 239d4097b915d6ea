/*
 * Runs radio buttons for the script runner: the runner sends property reads and writes for a named
 * button to Property, and addRadioBtn and ShortAdd create buttons, either from script words or
 * from a designer layout string. Both creation paths set the button's fields, attach it to its
 * parent form through AddToParent, and only then call AddEvents. AddEvents hooks Click only if a
 * sub named name plus "_click" already exists in htSubs. That handler runs the sub with the
 * runner's null context, and only while the owning form is active.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Telnorel.EnhancedControls;

namespace Telnorel.Controls
{
	public class CRadioBtn : CControls
	{
		public CRadioBtn(	CRunner CRunner):base(CRunner)
		{
		}

		/// <summary>
		/// As with the check box, a bare name reads or sets checked; ".name" picks another
		/// property.
		/// </summary>
		protected override MethodReturn Property(string name,Place place,bool assign,ref Locals locals)
		{
			// The name must be registered in htControls with a radio button inside its wrapper;
			// any other entry makes the cast or the member access throw.
			CEnhancedRadioBtn rdo=(CEnhancedRadioBtn)((WrapControl)CRunner.htControls[name]).control;
			string s="checked";

			// The next word is taken as a property name only when a word follows and it is ".";
			// for example "r1.text" makes s "text", while a bare "r1" keeps "checked".
			if(CRunner.CheckNextWord(place) && CRunner.nextWord(MATH,ref place).Value==".")
			{
				place.WordI++;
				s=CRunner.nextWord(STRING,ref place).Value;
			}

			// On assignment, one word is stepped over so that place points at the value
			// expression.
			if (assign)
				place.WordI++;

			if (s=="checked")
			{
				if (!assign)
					return new MethodReturn(place,rdo.Checked.ToString().ToLower(),0);

				// The value is evaluated as a string, and only "true", "false", "1" or "0" are
				// accepted; anything else, such as "yes", reports a syntax error on the current
				// line.
				RunReturn tRunReturn=CRunner.RunCode(place,STRING,true,ref locals);
				place=tRunReturn.place;
				if (tRunReturn.vString=="false" || tRunReturn.vString=="0")
					rdo.Checked=false;
				else if (tRunReturn.vString=="true" || tRunReturn.vString=="1")
					rdo.Checked=true;
				else
					CRunner.ThrowError("Syntax error",place.LineI);
				return new MethodReturn(place);
			}

			// Other names go to the shared property handler; a name it does not know is ignored,
			// and place comes back unchanged.
			if(CRunner.htSharedProperties.Contains(s))
				return CRunner.SharedProperties(rdo,s,ref place,assign,ref locals);

			return new MethodReturn(place);
		}

		/// <summary>
		/// Takes addCheckBox's arguments and colours; the button starts unchecked.
		/// </summary>
		public MethodReturn addRadioBtn(Place place,ref Locals locals)
		{
			string workFrm,s;
			// ReadBounds also yields the parent form's name in workFrm and the control's name in
			// s.
			Rectangle bounds=ReadBounds(ref place,ref locals,out workFrm,out s);

			// text
			place.WordI++;
			// Steps over the separator, evaluates the caption as a string, then steps over the
			// word that follows it.
			RunReturn tRunReturn=CRunner.RunCode(place,STRING,true,ref locals);
			place=tRunReturn.place;
			place.WordI++;

			CEnhancedRadioBtn rdo=new CEnhancedRadioBtn();
			rdo.name=s;
			rdo.Bounds=bounds;
			rdo.Text=tRunReturn.vString;
			rdo.BackColor=Color.FromArgb(-2830136);
			rdo.ForeColor=Color.Black;
			AddToParent(rdo,s,workFrm);
			AddEvents(rdo);
			return new MethodReturn(place);
		}

		private void AddEvents(CEnhancedRadioBtn rdo)
		{
			// The handler is hooked only if the sub exists when the button is created; a sub that
			// appears later is never connected.
			if(CRunner.htSubs.Contains(rdo.name+"_click"))
				rdo.Click+=new EventHandler(Click);
		}

		private void Click(object sender, EventArgs e)
		{
			CEnhancedRadioBtn rdo=(CEnhancedRadioBtn)sender;

			// As with the check box, the sub runs only while the owning form is active.
			if (!((CEnhancedForm)rdo.FindForm()).activeState)
				return;

			Place place=(Place)CRunner.htSubs[rdo.name+"_click"];

			// The sub gets no caller place, arguments or locals.
			CRunner.StartSub(ref CRunner.nullPlace,CRunner.nullVars,ref CRunner.nullLocals,place);
		}

		/// <summary>
		/// Builds a radio button from the check box's designer layout (see
		/// CCheckBox.GetProperties).
		/// </summary>
		public void ShortAdd(string s)
		{
			CEnhancedRadioBtn rdo=new CEnhancedRadioBtn();

			string workFrm,text,name;
			int x,y,w,h;
			bool myEnabled,myVisible,myChecked;
			Color bkColor,foColor;
			float FontSize;

			CCheckBox.GetProperties(s,out workFrm,out name,out x,out y,out w,out h,out text,out bkColor,out foColor,out myEnabled,out myVisible,out myChecked,out FontSize);

			rdo.name=name;
			rdo.Bounds=new Rectangle(x,y,w,h);
			rdo.Text=text;
			rdo.BackColor=bkColor;
			rdo.ForeColor=foColor;
			rdo.Enabled=myEnabled;
			rdo.Visible=myVisible;
			rdo.Checked=myChecked;
			// Only the size changes; the default font's name and style are kept.
			rdo.Font=new Font(rdo.Font.Name,FontSize,rdo.Font.Style);
			AddToParent(rdo,name,workFrm);
			AddEvents(rdo);
		}
	}
}
