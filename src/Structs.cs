/*
 * Declares the small value types that the interpreter passes between its parser and control
 * handlers: words and positions, results of evaluation, control wrappers, local tables and
 * constants, plus two ASCII file streams. Because Place and the return types are structs, they are
 * copied on assignment. That is why handlers pass Place by ref or hand back an updated copy.
 */
using System;
using System.Collections;
namespace Telnorel{
	/// <summary>
	/// A single token of a script line, with its kind and nesting level; the two-argument
	/// constructor makes it General.
	/// </summary>
	public struct Word
	{
		public Word(Word.WordType type,string Value,int level)
		{
			Level=level;
			wordType=type;
			this.Value=Value;


		}
		public Word(string Value,int level)
		{
			Level=level;
			wordType = Word.WordType.General;

			this.Value=Value;
		}
		public string Value;
		public WordType wordType ;
		public int Level;
		/// <summary>
		/// Each kind is a distinct power of two.
		/// </summary>
		public enum WordType{
			KeyWord=1,Operator=2,Condition = 4,String=8,Variable=16,Comment=32,Psik=64,General=128,Number=256,Label=512
		}
	}
	/// <summary>
	/// A position in the program, made of a line index, a word index within the line and a level;
	/// ToString leaves out Level.
	/// </summary>
	public struct Place{
		public int LineI;
		public int WordI;
		public int Level;
		public Place(int lineI,int wordI,int Level)
		{
			LineI=lineI;
			WordI=wordI;
			this.Level=Level;
		}
		public override string ToString()
		{
			return "LineI = " + LineI.ToString() +"\n\rWordI = "+WordI.ToString();
		}

	}
	/// <summary>
	/// The result of evaluating code: the place after it, the value as both a string and a number,
	/// and a word.
	/// </summary>
	public struct RunReturn{
		public Place place;
		public string vString;
		public double vDouble;
		public Word word;
		public RunReturn(Place place,string vString,double vDouble,Word word)
		{
			this.place=place;
			this.vString=vString;
			this.vDouble=vDouble;
			this.word=word;

		}
	}
	/// <summary>
	/// The result of a method or property call: the place to continue from, plus an optional value.
	/// </summary>
	public struct MethodReturn
	{
		public Place place ;
		public string vString;
		public double vDouble;
		public MethodReturn(Place place,string vString,double vDouble)
		{
			this.place=place;
			this.vDouble=vDouble;
			this.vString=vString;
		}
		public MethodReturn(Place place,string vString):this(place,vString,0)
		{
		}
		/// <summary>
		/// Carries no value: vString is null and vDouble is zero, as property handlers return after
		/// an assignment.
		/// </summary>
		public MethodReturn(Place place)
		{
			this.place=place;
			this.vDouble=0;
			this.vString=null;
		}
	}
	/// <summary>
	/// Pairs a control with the CControls handler that created it; stored in htControls under the
	/// control's name.
	/// </summary>
	public struct WrapControl{
		public System.Object control;
		public Telnorel.Controls.CControls cControl;
		public WrapControl(System.Object control,Telnorel.Controls.CControls cControl)
		{
			this.control=control;
			this.cControl=cControl;
		}
	}
	/// <summary>
	/// Holds the two tables named Arrays and Reg together.
	/// </summary>
	public struct Locals{
		public Hashtable Arrays;
		public Hashtable Reg;
		public Locals(Hashtable Arrays,Hashtable Reg)
		{
			this.Arrays=Arrays;
			this.Reg=Reg;
		}
	}
	public struct Constant{
		public string Value;
		public Word.WordType wordType;
		public Constant(string Value,Word.WordType wordType)
		{
			this.Value=Value;
			this.wordType=wordType;
		}
	}
	/// <summary>
	/// Both streams use ASCII and implement IStream, whose Close is met by the inherited method.
	/// </summary>
	public class CStreamReader:System.IO.StreamReader,IStream
	{
		public CStreamReader(string path):base(path,System.Text.Encoding.ASCII)
		{
		}
	}
	public class CStreamWriter:System.IO.StreamWriter,IStream
	{
		public CStreamWriter(string path,bool append):base(path,append,System.Text.Encoding.ASCII)
		{
		}
	}
}
