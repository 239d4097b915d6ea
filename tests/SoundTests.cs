using System;
using System.IO;
using System.Linq;
using Xunit;
using static Runner.Tests.Programs;

namespace Runner.Tests
{
	public class SoundTests
	{
		[Fact]
		public void SoundPlaysWhileTheProgramGoesOn()
		{
			// ALSA's default device writes what it plays into a file, as stubs/alsa.conf does.
			string raw = Path.Combine(Path.GetTempPath(), "runner-sound.raw");
			string conf = Path.Combine(Path.GetTempPath(), "runner-alsa.conf");
			File.Delete(raw);
			File.WriteAllText(conf, "pcm.!default { type file; slave.pcm { type null }; file \"" + raw + "\"; format \"raw\" }\n");
			Environment.SetEnvironmentVariable("ALSA_CONFIG_PATH", conf);

			Load("sound");
			Assert.Equal("after\n", File.ReadAllText(Path.Combine(Dir, "sound.txt")));
			byte[] samples = File.ReadAllBytes(Path.Combine(Dir, "beep.wav")).Skip(44).ToArray();
			// Mono's player hands the last samples on when it is finalized, once the sound's
			// thread has ended.
			DateTime end = DateTime.Now.AddSeconds(10);
			while ((!File.Exists(raw) || new FileInfo(raw).Length < samples.Length) && DateTime.Now < end)
			{
				System.Threading.Thread.Sleep(100);
				GC.Collect();
				GC.WaitForPendingFinalizers();
			}
			Assert.Equal(samples, File.ReadAllBytes(raw));
		}
	}
}
