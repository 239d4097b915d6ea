/*
 * xUnit tests of the scripting language. Each test loads a named script program and compares
 * string globals the script built against expected text. These cover declarations, expressions,
 * subs, string and maths keywords, file keywords and every block form. The last test runs a broken
 * sub directly and checks the reported error.
 */
using System.IO;
using Telnorel;
using Xunit;
using static Runner.Tests.Programs;

namespace Runner.Tests
{
	public class LanguageTests
	{
		[Fact]
		public void OpenCompiledRunsGlobalsThenAppStart()
		{
			Load("basics");
			Assert.Equal("gs", Global("order"));
		}

		[Fact]
		public void DimArraysAndExpressions()
		{
			Load("basics");
			// The dimension values and "[]" are concatenated into one string by the script.
			Assert.Equal("510[]", Global("rdim"));
			Assert.Equal("14,20,2,7,-1.5,t=-5,5-3,a-5,4", Global("rexpr"));
		}

		[Fact]
		public void SubsWithArguments()
		{
			Load("basics");
			Assert.Equal("6+xa+b", Global("rsub"));
		}

		[Fact]
		public void StringMathsAndTimeKeywords()
		{
			Load("basics");
			Assert.Equal("5ABcdcdey2a+b+caXbcadef", Global("rstr"));
			Assert.Equal("2.5,3,2.57,8,3,0,1,0,3.1415926535898,0,0,2,0,rnd", Global("rmath"));
			string[] t = Global("rtime").Split(',');
			// The fields depend on the clock, so only their ranges are checked.
			Assert.True(int.Parse(t[0]) >= 2026 && int.Parse(t[1]) <= 12 && int.Parse(t[2]) <= 31);
			Assert.True(int.Parse(t[3]) < 24 && int.Parse(t[4]) < 60 && int.Parse(t[5]) < 60);
		}

		[Fact]
		public void FileKeywords()
		{
			Load("files");
			Assert.Equal("one;two;one\ntwo\ntruefalse", Global("rfiles"));
		}

		[Fact]
		public void IfElseIfElseAndOneLineIf()
		{
			Load("blocks");
			Assert.Equal("aFbFcT", Global("rif"));
		}

		[Fact]
		public void ForWithNegativeStep()
		{
			Load("blocks");
			// Expects four passes, with the value falling by 3 each time.
			Assert.Equal("10,7,4,1,", Global("rfor"));
		}

		[Fact]
		public void DoWhile()
		{
			Load("blocks");
			Assert.Equal("123", Global("rwhile"));
		}

		[Fact]
		public void DoUntilWithSelectInside()
		{
			Load("blocks");
			Assert.Equal("ooz", Global("runtil"));
		}

		[Fact]
		public void SelectWithCaseListsAndCaseElse()
		{
			Load("blocks");
			Assert.Equal("twomme", Global("rselect"));
		}

		[Fact]
		public void ExitLeavesOnlyTheInnermostLoop()
		{
			Load("blocks");
			// Exit must end only the innermost loop, so the outer loop goes on and the later
			// values still appear.
			Assert.Equal("111-3", Global("rexit"));
		}

		[Fact]
		public void ReturnFromNestedLoops()
		{
			Load("blocks");
			// Return inside nested loops must leave the whole sub and skip the rest of both loops.
			Assert.Equal("14", Global("rreturn"));
		}

		[Fact]
		public void GotoOutOfALoop()
		{
			Load("blocks");
			// Goto jumps out of the loop to a label, so the loop's output is followed by "!".
			Assert.Equal("123!", Global("rgoto"));
		}

		[Fact]
		public void MissingClosingWordIsReportedWithItsLine()
		{
			CRunner runner = Load("blocks");
			// Fresh locals with no parent and an empty table, so the broken sub runs without any
			// caller scope.
			Locals locals = new Locals(null, new System.Collections.Hashtable());
			// The sub is run directly from its entry in htSubs; the block with no matching "next"
			// must raise CException rather than return.
			CException e = Assert.Throws<CException>(() => runner.RunCode((Place)runner.htSubs["broken"], true, false, ref locals));
			// The message names the missing closing word.
			Assert.Contains("Missing \"next\"", e.Message);
			// The search runs out on blocks.bas's last line, 92, the 88th compiled line.
			Assert.StartsWith("Line number: 92\r\n", e.Message);
		}
	}
}
