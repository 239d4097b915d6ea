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

		

	}
}
