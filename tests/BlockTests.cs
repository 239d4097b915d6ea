using Xunit;
using static Runner.Tests.Programs;

namespace Runner.Tests
{
	public class BlockTests
	{
		[Fact]
		public void Blocks()
		{
			Load("blocks");
			Assert.Equal("aFbFcT", Global("rif"));
			Assert.Equal("10,7,4,1,", Global("rfor"));
			Assert.Equal("123", Global("rwhile"));
			Assert.Equal("ooz", Global("runtil"));
			Assert.Equal("111-3", Global("rexit"));
			Assert.Equal("14", Global("rreturn"));
			Assert.Equal("123!", Global("rgoto"));
		}
	}
}
