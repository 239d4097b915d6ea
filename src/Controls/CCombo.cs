/*
 * Runs the script side of drop-down lists. addCombo and ShortAdd create a CEnhancedCombo, register
 * it in CRunner.htControls and place it in a parent that is already registered. Property then
 * looks the box up by name and moves place through the script words to add, insert, remove, count,
 * clear, select or index items, or it passes the name to the runner's shared properties. A
 * selection change runs the name_selectionchanged sub, if that sub existed when the box was
 * created, and passes it the new index and item text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Telnorel.EnhancedControls;

namespace Telnorel.Controls
{
	public class CCombo : CControls
	{
		public CCombo(	CRunner CRunner):base(CRunner)
		{
		}

		protected override MethodReturn Property(string name,Place place,bool assign,ref Locals locals)
		{
			CEnhancedCombo cbo;
			RunReturn tRunReturn;

			WrapControl wControl=(WrapControl)this.CRunner.htControls[name];
			cbo=(CEnhancedCombo)wControl.control;

			place.WordI++;
			
			Word word=CRunner.nextWord(STRING,ref place);
			string s=word.Value;


			if (assign)	
				place.WordI++;

			// Shared properties are tried before the combo-specific names below, so a name found
			// in both is handled by the runner.
			if(CRunner.htSharedProperties.Contains(s))
				return CRunner.SharedProperties(cbo,s,ref place,assign,ref locals);


			switch (s)
			{
				case "add":
				{
					// GetWord checks the current word without advancing, and it must be "(" or an
					// error is reported. RunCode then evaluates the string argument from there,
					// and one more word is skipped after it.
					word=CRunner.GetWord(place.LineI,place.WordI);
					if (word.Value!="(")
						CRunner.ThrowError("Missing \"(\".",place.LineI);
					
					tRunReturn=CRunner.RunCode(place,STRING,true,ref locals);
					place=tRunReturn.place;

					place.WordI++;

					// Add an Item into the Combobox.
					cbo.Items.Add(tRunReturn.vString);

					return new MethodReturn(place);
				}

				case "insert":
				{
					
					word=CRunner.GetWord(place.LineI,place.WordI);
					if (word.Value!="(")
						CRunner.ThrowError("Missing \"(\".",place.LineI);

					
					// Insert first reads a numeric index, truncated to int, then the string.
					// Items.Insert throws if the index is below 0 or above Count.
					tRunReturn=CRunner.RunCode(place,MATH,true,ref locals);
					place=tRunReturn.place;

					place.WordI++;


					int i=(int)tRunReturn.vDouble;


					// Insert an Item into the Combobox
					tRunReturn=CRunner.RunCode(place,STRING,true,ref locals);
					place=tRunReturn.place;
					place.WordI++;
					cbo.Items.Insert(i,tRunReturn.vString);

					return new MethodReturn(place);
				}


				// Count and clear take no arguments and consume no further words.
				case "count":
				{
					// The number of Items in the Combobox
					return new MethodReturn(place,cbo.Items.Count.ToString(),0);

				}


				case "remove":
				{
					word=CRunner.GetWord(place.LineI,place.WordI);
					if (word.Value!="(")
						CRunner.ThrowError("Missing \"(\".",place.LineI);

					
					// Items.Remove drops the first item equal to the evaluated string; if nothing
					// matches, the list is left unchanged.
					tRunReturn=CRunner.RunCode(place,STRING,true,ref locals);
					place=tRunReturn.place;

					place.WordI++;

					// Remove an Item from the Combobox
					cbo.Items.Remove(tRunReturn.vString);

					return new MethodReturn(place);
				}


				case "selectedindex":
				{
					if (assign)
					{
						tRunReturn=CRunner.RunCode(place,MATH,true,ref locals);
						place=tRunReturn.place;

						
						// Set the Selection in the Combo Box
						cbo.SelectedIndex=(int)tRunReturn.vDouble;
						
						return new MethodReturn(place);
					}

					// The Selected Index of the Combobox
					return new MethodReturn(place,cbo.SelectedIndex.ToString(),0);
				}

				case "clear":
				{
					// Reset the Combo Box
					cbo.Items.Clear();

					return new MethodReturn(place);
				}


				case "item":
				{
					// Assignment evaluates the index, skips two words, then evaluates the new text
					// and replaces the item at that index.
					if (assign)
					{
						tRunReturn=CRunner.RunCode(place,MATH,true,ref locals);
						place=tRunReturn.place;


						int i=(int)tRunReturn.vDouble;


						// text
						place.WordI++;
						place.WordI++;
						tRunReturn=CRunner.RunCode(place,STRING,true,ref locals);
						place=tRunReturn.place;

						cbo.Items[i]=tRunReturn.vString;


						return new MethodReturn(place);
					}


					// The Item at the given index of the Combo Box
					place.WordI++;

					// Reading skips one word, evaluates the index, skips one more word and returns
					// that item's text.
					tRunReturn=CRunner.RunCode(place,MATH,true,ref locals);
					place=tRunReturn.place;

					int x=(int)tRunReturn.vDouble;

					place.WordI++;
					return new MethodReturn(place,cbo.Items[x].ToString(),0);

				}
			}

			// Unknown names return the default MethodReturn value, not one that carries the
			// advanced place.
			return default(MethodReturn);
		}

		/// <summary>
		/// Uses the same argument order as the other add methods but has no text argument: parent,
		/// name, left, top, width and height, then one skipped word. The box starts empty, white
		/// and visible.
		/// </summary>
		public MethodReturn addCombo(Place place,ref Locals locals)
		{
			CEnhancedCombo CBO;
			RunReturn tRunReturn;

			string s,workFrm;
			int x,y,w,h;
			Color c=Color.Black;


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

			// CText
			Color backColor = Color.White;
			place.WordI++;


			CBO=new CEnhancedCombo();

			CRunner.htControls.Add(s,new WrapControl(CBO,this));

			CBO.name=s;
			CBO.Left=x;
			CBO.Top=y;
			CBO.Height=h;
			CBO.Width=w;
			CBO.Text="";
			CBO.BackColor=backColor;
			CBO.ForeColor=c;
			CBO.Visible=true;

			Control parentControl;
			parentControl=(Control)((WrapControl)CRunner.htControls[workFrm]).control;

			parentControl.Controls.Add(CBO);
				
			AddEvents(CBO);

			return new MethodReturn(place);
		}
		
		private void AddEvents(CEnhancedCombo cmb)
		{		
			// Wired only if a name_selectionchanged sub exists when the box is created.
			if(CRunner.htSubs.Contains(cmb.name+"_selectionchanged"))
				cmb.SelectedIndexChanged+=new EventHandler(SelectedIndexChanged);
		}

		private void SelectedIndexChanged(object sender, EventArgs e)
		{
			CEnhancedCombo cmb=(CEnhancedCombo)sender;
			Place place=(Place)CRunner.htSubs[cmb.name+"_selectionchanged"];

			// The sub gets two values: the index as text and the selected item's text, which is
			// empty when nothing is selected (index -1).
			string[] vars={cmb.SelectedIndex.ToString(),cmb.SelectedItem==null ? "" : cmb.SelectedItem.ToString()};
			CRunner.StartSub(ref CRunner.nullPlace,vars,ref CRunner.nullLocals,place);
		}


		/// <summary>
		/// Creates a combo box from a definition string and fills it with the listed items before
		/// it is registered and shown in its parent.
		/// </summary>
		public void ShortAdd(string s)
		{
			CEnhancedCombo cbo=new CEnhancedCombo();

			string workFrm,cText,name;
			int x,y,w,h;
			bool myEnabled,myVisible;
			Color bkColor,foColor;

			string[] items;

			float FontSize;


			GetProperties(s,out workFrm,out name,out x,out y,out w,out h,out cText,out bkColor,out foColor,out myEnabled,out myVisible,out items,out FontSize);


			cbo.name=name;
			cbo.Left=x;
			cbo.Top=y;
			cbo.Width=w;
			cbo.Height=h;
			cbo.Text=cText;
			cbo.BackColor=bkColor;
			cbo.ForeColor=foColor;
			cbo.Enabled=myEnabled;
			cbo.Visible=myVisible;
			
			cbo.Font=new Font(cbo.Font.Name,FontSize,cbo.Font.Style);


			foreach(string o in items)
				cbo.Items.Add(o);


			CRunner.htControls.Add(cbo.name,new WrapControl(cbo,this));

			Control workControl=(Control)((WrapControl)CRunner.htControls[workFrm]).control;

			workControl.Controls.Add(cbo);

			AddEvents(cbo);
		}

		
		

		/// <summary>
		/// Walks the fields the same way as CCheckBox.GetProperties up to Visible. Then comes an
		/// item count, that many quoted items, and finally the font size.
		/// </summary>
		public static void GetProperties(string s,out string FrmName,out string Name,out int Left,out int Top,
		                                 out int Width,out int Height,out string Text,out Color BackColor,out Color ForeColor,
		                                 out bool myEnabled,out bool myVisible,out string[] items,out float FontSize)
		{
			int i,j;

			//Combobox.frm0,
			
			i=s.IndexOf(",");
			FrmName=s.Substring(0,i);


			//,combobox1,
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

			//30,
			j=s.IndexOf(",",i+1);
			Height=int.Parse(s.Substring(i+1,j-i-1));



			// &"""&"Test1"&"""&
			i=s.IndexOf("\"",j+2);
			// The text starts after the comma and an opening quote and ends at the next quote.
			Text=s.Substring(j+2,i-j-2);




			// BackColor,ForeColor
			j=s.IndexOf(",",i+2);
			j=s.IndexOf(",",j+1);
			j=s.IndexOf(",",j+1);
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

			j=s.IndexOf(",",i+1);
			// j ends on the comma after the count. Each item is then read as the next pair of
			// quotes after j, so items may contain commas but not quotes.
			int d=int.Parse(s.Substring(i+1,j-i-1));

			items =new string[d];

				// With items, j ends on the last item's closing quote, and j+2 skips that quote
				// and the following comma. With a count of 0, j moves back one, so j+2 starts just
				// after the count's comma.
				if (d>0)
				{
					for(int o=0;o<=d-1;o++)
					{
						i=s.IndexOf("\"",j+1);
						j=s.IndexOf("\"",i+1);
						items[o]=s.Substring(i+1,j-i-1);
					}
				}
			else
				j--;

			// Fontsize
			FontSize=float.Parse(s.Substring(j+2,s.Length-2-j));

		}
	
	}
}
