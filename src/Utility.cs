/*
 * Declares a Close-only interface for the ASCII stream classes, plus the Line and NUMtype structs.
 */
using System.Collections;
using Telnorel;
namespace Telnorel
{
	public interface IStream
	{
		void Close();
	}
	public struct Line{
		public ArrayList words;
		public int number;
		public string text;
	}
	public struct NUMtype {
		public int pri;
		public double val;
		public int owned;
	}

}
