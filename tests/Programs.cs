using System;
using System.IO;
using System.Windows.Forms;
using Telnorel;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Runner.Tests
{
	/// <summary>
	/// CRunner's constructor fills the static constants table, so one runner serves every test.
	/// Each test loads its program from programs/ with OpenCompiled, as Form1 does.
	/// </summary>
	public static class Programs
	{
		public static readonly CRunner Runner = new CRunner();
		public static readonly string Dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "programs");

		public static CRunner Load(string name)
		{
			// A program left running by the test before is ended first, as closing its main form does.
			Form main = Runner.mainForm;
			if (main != null)
			{
				Runner.CloseProgram();
				main.Close();
			}
			CRunner.b4pDir = Dir;
			Runner.OpenCompiled(Path.Combine(Dir, name + ".b4p"));
			return Runner;
		}

		public static string Global(string name)
		{
			return (string)Runner.globals.Reg[name];
		}

		public static Control Control(string name)
		{
			return (Control)((WrapControl)Runner.htControls[name]).control;
		}
	}
}
