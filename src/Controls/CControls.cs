using System.Windows.Forms;

using Telnorel.EnhancedControls;

namespace Telnorel.Controls
{
	public abstract class CControls
	{
		protected const bool MATH=false,STRING=true;
		protected CRunner CRunner;


		protected abstract MethodReturn Property(string name,Place place,bool assign,ref Locals locals);


		public CControls()
		{
		}

		public CControls(	CRunner CRunner)
		{
			this.CRunner=CRunner;
		}

		

		/// <summary>
		/// Public entry point for property access; it hands the same cursor, assign flag and locals
		/// to the subclass's Property.
		/// </summary>
		public MethodReturn Run(string name,Place place,bool assign,ref Locals locals)
		{
			return Property(name,place,assign,ref locals);
		}

		/// <summary>
		/// Property for controls that have only the shared properties, read as Cbutton reads them.
		/// </summary>
		protected MethodReturn SharedProperty(string name,Place place,bool assign,ref Locals locals)
		{
			Control control=(Control)((WrapControl)CRunner.htControls[name]).control;
			place.WordI++;
			string s=CRunner.nextWord(STRING,ref place).Value;
			if (assign)
				place.WordI++;
			if(CRunner.htSharedProperties.Contains(s))
				return CRunner.SharedProperties(control,s,ref place,assign,ref locals);
			return new MethodReturn(place);
		}

		/// <summary>
		/// Reads the Add keywords' first arguments: the parent and the control name, then left,
		/// top, width and height as numeric expressions, one word skipped before each.
		/// </summary>
		protected System.Drawing.Rectangle ReadBounds(ref Place place,ref Locals locals,out string parent,out string name)
		{
			place.WordI++;
			parent=CRunner.nextWord(STRING,ref place).Value;
			place.WordI++;
			name=CRunner.nextWord(STRING,ref place).Value;
			int[] v=new int[4];
			for (int i=0;i<4;i++)
			{
				place.WordI++;
				RunReturn r=CRunner.RunCode(place,MATH,true,ref locals);
				place=r.place;
				v[i]=(int)r.vDouble;
			}
			return new System.Drawing.Rectangle(v[0],v[1],v[2],v[3]);
		}

		/// <summary>
		/// Registers the control under name and places it inside the control registered as parent,
		/// a form or a panel.
		/// </summary>
		protected void AddToParent(Control control,string name,string parent)
		{
			CRunner.htControls.Add(name,new WrapControl(control,this));
			((Control)((WrapControl)CRunner.htControls[parent]).control).Controls.Add(control);
		}

		

	}
}
