using System.Diagnostics;
using System.IO;
using Telnorel;
using Xunit;
using static Runner.Tests.Programs;

namespace Runner.Tests
{
	public class StartTests
	{
		[Fact]
		public void StartedWithARelativeProgramTheRunnerEndsWithIt()
		{
			// Started as the README starts it, from the program's folder; the test host's display
			// is handed on.
			string written = Path.Combine(Dir, "start.txt");
			File.Delete(written);
			ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + typeof(Form1).Assembly.Location + "\" start.b4p");
			info.WorkingDirectory = Dir;
			info.UseShellExecute = false;
			using (Process runner = Process.Start(info))
			{
				bool exited = runner.WaitForExit(20000);
				if (!exited)
					runner.Kill();
				Assert.True(exited);
			}
			Assert.Equal("ended\n", File.ReadAllText(written));
		}
	}
}
