/*
 * Interprets a tokenized program written in a line-based scripting language with BASIC-style
 * keywords. OpenCompiled reads labels, subs, tokenized lines and designer text from a file.
 * StartProgram then processes the designer entries, runs the "globals" sub and starts "app_start".
 * RunCode is the central evaluator: it walks words from a Place, hands keywords, controls, sub
 * calls and variables to the tables filled in the constructor, and produces either text or a
 * number. Keyword and control handlers call back into RunCode, Condition, GetVar, GetColor and the
 * word helpers using the same Place and Locals. The bln flags let return, exit, goto and shutdown
 * unwind nested RunCode calls, and numeric results come from cvrtStringToFormula and calcFormula,
 * which share the Num/Opr/pMAX/numI fields and must be called one right after the other.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using System.IO;
using Telnorel.Controls;
using Telnorel.KeyWords;
using Telnorel.EnhancedControls;


namespace Telnorel
{
	/// <summary>
	/// Summary description for CRunner.
	/// </summary>
	/// 
	public class CRunner
	{
		/// <summary>
		/// Stores form1 and then builds the same tables as the parameterless overload, which leaves
		/// form1 null.
		/// </summary>
		public CRunner(Form1 form1)
		{
			this.form1 = form1;
			newCRunner();
		}

		public CRunner()
		{
			newCRunner();
		}
			


		/// <summary>
		/// this functions adds all KeyWords and Controls to hash tables and such
		/// </summary>
		private void newCRunner()
		{
			// Both start empty here, and StartProgram replaces them again before each run, so
			// globals never carry over from one run to the next.
			globals.Arrays = new Hashtable();
			globals.Reg = new Hashtable();

			// Each control helper is handed this runner; BuildDesigner calls their ShortAdd for
			// each designer entry of that kind.
			Cbutton = new Controls.Cbutton(this);
			CtextBox = new Controls.CtextBox(this);
			Cform = new Controls.Cform(this);
			CCombo = new Controls.CCombo(this);
			CPanel = new Controls.CPanel(this);
			CRadioBtn = new Controls.CRadioBtn(this);
			CCheckBox = new Controls.CCheckBox(this);
			CLabel = new Controls.CLabel(this);
			CImage = new Controls.CImage(this);
			CTimer = new Controls.CTimer(this);

			

			// htKeyWords maps a keyword word to the handler whose Run RunCode calls when it meets
			// a KeyWord word. Lookup uses word.Value directly, so keys containing a space, such as
			// "do while", only match a single word whose Value holds the space.
			htKeyWords.Add("msgbox",new KeyWords.CkwMsgbox(this));
			htKeyWords.Add("let",new KeyWords.CkwLet(this));
			htKeyWords.Add("dim",new KeyWords.CkwDim(this));
			// "sub" is registered with no handler object; only the key is recorded.
			htKeyWords.Add("sub",null);
			htKeyWords.Add("if",new KeyWords.CkwIf(this));
			htKeyWords.Add("for",new KeyWords.CkwFor(this));
			htKeyWords.Add("do while",new KeyWords.CkwWhile(this));
			htKeyWords.Add("do until",new KeyWords.CkwUntil(this));
			htKeyWords.Add("select",new KeyWords.CkwSelect(this));
			htKeyWords.Add("exit",new KeyWords.CkwExit(this));
			htKeyWords.Add("sin",new KeyWords.CMath.CkwSin(this));
			htKeyWords.Add("cos",new KeyWords.CMath.CkwCos(this));
			htKeyWords.Add("tan",new KeyWords.CMath.CkwTan(this));

			htKeyWords.Add("addbutton",new KeyWords.AddObjects.CkwAddButton(this));
			htKeyWords.Add("addtextbox",new KeyWords.AddObjects.CkwAddTextBox(this));
			htKeyWords.Add("addform",new KeyWords.AddObjects.CkwAddForm(this));
			htKeyWords.Add("addcombobox",new KeyWords.AddObjects.CkwAddCombo(this));
			htKeyWords.Add("addpanel",new KeyWords.AddObjects.CkwAddPanel(this));
			htKeyWords.Add("addradiobtn",new KeyWords.AddObjects.CkwAddRadioBtn(this));
			htKeyWords.Add("addcheckbox",new KeyWords.AddObjects.CkwAddCheckBox(this));
			htKeyWords.Add("addimage",new KeyWords.AddObjects.CkwAddImage(this));
			htKeyWords.Add("addlabel",new KeyWords.AddObjects.CkwAddLabel(this));
			htKeyWords.Add("addtimer",new KeyWords.AddObjects.CkwAddTimer(this));

			htKeyWords.Add("round",new KeyWords.CMath.CkwRound(this));
			htKeyWords.Add("return",new KeyWords.CkwReturn(this));
			htKeyWords.Add("goto",new KeyWords.CkwGoto(this));
			htKeyWords.Add("doevents",new KeyWords.CkwDoEvents(this));


			htKeyWords.Add("strlength",new KeyWords.CString.CkwStrLength(this));
			htKeyWords.Add("strreplace",new KeyWords.CString.CkwStrReplace(this));
			htKeyWords.Add("strindexof",new KeyWords.CString.CkwStrIndexOf(this));
			htKeyWords.Add("strinsert",new KeyWords.CString.CkwStrInsert(this));
			htKeyWords.Add("strremove",new KeyWords.CString.CkwStrRemove(this));
			htKeyWords.Add("strat",new KeyWords.CString.CkwStrAt(this));
			htKeyWords.Add("strtolower",new KeyWords.CString.CkwStrToLower(this));
			htKeyWords.Add("strtoupper",new KeyWords.CString.CkwStrToUpper(this));
			htKeyWords.Add("substring",new KeyWords.CString.CkwSubString(this));

			htKeyWords.Add("fileopen",new KeyWords.CFiles.CkwFileOpen(this));
			htKeyWords.Add("fileread",new KeyWords.CFiles.CkwFileRead(this));
			htKeyWords.Add("filereadtoend",new KeyWords.CFiles.CkwFileReadToEnd(this));
			htKeyWords.Add("filewrite",new KeyWords.CFiles.CkwFileWrite(this));
			htKeyWords.Add("fileclose",new KeyWords.CFiles.CkwFileClose(this));
			htKeyWords.Add("fileexist",new KeyWords.CFiles.CkwFileExist(this));

			htKeyWords.Add("appclose",new KeyWords.CkwAppClose(this));
			htKeyWords.Add("asin",new KeyWords.CMath.CkwASin(this));
			htKeyWords.Add("acos",new KeyWords.CMath.CkwACos(this));
			htKeyWords.Add("atan",new KeyWords.CMath.CkwATan(this));
			htKeyWords.Add("log",new KeyWords.CMath.CkwLog(this));
			htKeyWords.Add("ln",new KeyWords.CMath.CkwLN(this));
			htKeyWords.Add("int",new KeyWords.CMath.CkwInt(this));
			htKeyWords.Add("max",new KeyWords.CMath.CkwMax(this));
			htKeyWords.Add("min",new KeyWords.CMath.CkwMin(this));
			htKeyWords.Add("abs",new KeyWords.CMath.CkwAbs(this));
			htKeyWords.Add("rnd",new KeyWords.CkwRnd(this));

			htKeyWords.Add("times",new KeyWords.Time.CkwTimeS(this));
			htKeyWords.Add("timem",new KeyWords.Time.CkwTimeM(this));
			htKeyWords.Add("timeh",new KeyWords.Time.CkwTimeH(this));
			htKeyWords.Add("dated",new KeyWords.Time.CkwDateD(this));
			htKeyWords.Add("datem",new KeyWords.Time.CkwDateM(this));
			htKeyWords.Add("datey",new KeyWords.Time.CkwDateY(this));

			htKeyWords.Add("sound",new KeyWords.CkwSound(this));

			htKeyWords.Add("waitcursor", new KeyWords.CkwWaitCursor(this));



			// Pairs each block-opening word with the word that closes its block, for example "for"
			// with "next", and both "do" forms with "loop".
			htLoops.Add("sub","end sub");
			htLoops.Add("for","next");
			htLoops.Add("if","end if");
			htLoops.Add("do while","loop");
			htLoops.Add("do until","loop");
			htLoops.Add("select","end select");

			// Each structural word is stored as its own value.
			htGeneralKW.Add("case","case");
			htGeneralKW.Add("to","to");
			htGeneralKW.Add("end","end");
			htGeneralKW.Add("then","then");
			htGeneralKW.Add("else","else");
			htGeneralKW.Add("next","next");
			htGeneralKW.Add("step","step");
			htGeneralKW.Add("else if","else if");
			htGeneralKW.Add("do","do");

			
			

			// htConstants is static, so this chain adds to one table shared by every CRunner.
			// Hashtable.Add throws ArgumentException on an existing key, so only the first CRunner
			// built in a process gets through this block. "true" and "false" are plain strings,
			// which matches the lowercased "true"/"false" that SharedProperties returns when
			// reading visible or enabled.
			htConstants.Add("true",new Constant("true",Word.WordType.String));
			htConstants.Add("false",new Constant("false",Word.WordType.String));

			// Each colour constant holds the colour's packed ARGB integer as decimal text, typed
			// Number. GetColor's single-value path and getColorFromString can then turn it back
			// into a Color with Color.FromArgb.
			htConstants.Add("cred",new Constant(System.Drawing.Color.Red.ToArgb().ToString(),Word.WordType.Number));
			htConstants.Add("cblue",new Constant(System.Drawing.Color.Blue.ToArgb().ToString(),Word.WordType.Number));
			htConstants.Add("cyellow",new Constant(System.Drawing.Color.Yellow.ToArgb().ToString(),Word.WordType.Number));
			htConstants.Add("cgreen",new Constant(System.Drawing.Color.Green.ToArgb().ToString(),Word.WordType.Number));
			htConstants.Add("cpurple",new Constant(System.Drawing.Color.Purple.ToArgb().ToString(),Word.WordType.Number));
			htConstants.Add("cblack",new Constant(System.Drawing.Color.Black.ToArgb().ToString(),Word.WordType.Number));
			htConstants.Add("cbrown",new Constant(System.Drawing.Color.Brown.ToArgb().ToString(),Word.WordType.Number));
			htConstants.Add("cwhite",new Constant(System.Drawing.Color.White.ToArgb().ToString(),Word.WordType.Number));
			htConstants.Add("cpink",new Constant(System.Drawing.Color.Pink.ToArgb().ToString(),Word.WordType.Number));
			htConstants.Add("cgray",new Constant(System.Drawing.Color.Gray.ToArgb().ToString(),Word.WordType.Number));
			htConstants.Add("cbeige",new Constant(System.Drawing.Color.Beige.ToArgb().ToString(),Word.WordType.Number));
			htConstants.Add("ccyan",new Constant(System.Drawing.Color.Cyan.ToArgb().ToString(),Word.WordType.Number));
			htConstants.Add("corange",new Constant(System.Drawing.Color.Orange.ToArgb().ToString(),Word.WordType.Number));
			htConstants.Add("csilver",new Constant(System.Drawing.Color.Silver.ToArgb().ToString(),Word.WordType.Number));
			htConstants.Add("cgold",new Constant(System.Drawing.Color.Gold.ToArgb().ToString(),Word.WordType.Number));
			htConstants.Add("cpi",new Constant(Math.PI.ToString(),Word.WordType.Number));
			htConstants.Add("ce",new Constant(Math.E.ToString(),Word.WordType.Number));

			// These hold real control characters, not escape text.
			htConstants.Add("crlf",new Constant("\r\n",Word.WordType.String));
			htConstants.Add("ctab",new Constant("\t",Word.WordType.String));

			// Key constants are the integer values of the Keys enum, stored as decimal text.
			htConstants.Add("cleftkey",new Constant(((int)System.Windows.Forms.Keys.Left).ToString(),Word.WordType.Number));
			htConstants.Add("crightkey",new Constant(((int)System.Windows.Forms.Keys.Right).ToString(),Word.WordType.Number));
			htConstants.Add("cupkey",new Constant(((int)System.Windows.Forms.Keys.Up).ToString(),Word.WordType.Number));
			htConstants.Add("cdownkey",new Constant(((int)System.Windows.Forms.Keys.Down).ToString(),Word.WordType.Number));
			// cmiddlekey is bound to Keys.Enter.
			htConstants.Add("cmiddlekey",new Constant(((int)System.Windows.Forms.Keys.Enter).ToString(),Word.WordType.Number));


			htConstants.Add("version",new Constant(VERSION,Word.WordType.String));

			// cwrite and cread are the strings "1" and "0", typed String rather than Number; eof
			// is the marker text "@eof@".
			htConstants.Add("cwrite",new Constant("1",Word.WordType.String));
			htConstants.Add("cread",new Constant("0",Word.WordType.String));
			htConstants.Add("eof",new Constant("@eof@",Word.WordType.String));

			// Each image constant's value is the same text as its name.
			htConstants.Add("cstretchimage",new Constant("cstretchimage",Word.WordType.String));
			htConstants.Add("cnormalimage",new Constant("cnormalimage",Word.WordType.String));
			htConstants.Add("ccenterimage",new Constant("ccenterimage",Word.WordType.String));

			// Dialog results, message box button sets and icons are stored as the decimal text of
			// their enum integers, so they can be compared and passed as ordinary numbers.
			htConstants.Add("cyes",new Constant(((int)DialogResult.Yes).ToString(),Word.WordType.Number));
			htConstants.Add("cno",new Constant(((int)DialogResult.No).ToString(),Word.WordType.Number));
			htConstants.Add("ccancel",new Constant(((int)DialogResult.Cancel).ToString(),Word.WordType.Number));
			htConstants.Add("cabort",new Constant(((int)DialogResult.Abort).ToString(),Word.WordType.Number));
			htConstants.Add("cretry",new Constant(((int)DialogResult.Retry).ToString(),Word.WordType.Number));
			htConstants.Add("cok",new Constant(((int)DialogResult.OK).ToString(),Word.WordType.Number));
			htConstants.Add("cignore",new Constant(((int)DialogResult.Ignore).ToString(),Word.WordType.Number));


			htConstants.Add("cmsgboxok",new Constant(((int)MessageBoxButtons.OK).ToString(),Word.WordType.Number));
			htConstants.Add("cmsgboxabortretryignore",new Constant(((int)MessageBoxButtons.AbortRetryIgnore).ToString(),Word.WordType.Number));
			htConstants.Add("cmsgboxokcancel",new Constant(((int)MessageBoxButtons.OKCancel).ToString(),Word.WordType.Number));
			htConstants.Add("cmsgboxretrycancel",new Constant(((int)MessageBoxButtons.RetryCancel).ToString(),Word.WordType.Number));
			htConstants.Add("cmsgboxyesno",new Constant(((int)MessageBoxButtons.YesNo).ToString(),Word.WordType.Number));
			htConstants.Add("cmsgboxyesnocancel",new Constant(((int)MessageBoxButtons.YesNoCancel).ToString(),Word.WordType.Number));

			htConstants.Add("cmsgboxasterisk",new Constant(((int)MessageBoxIcon.Asterisk).ToString(),Word.WordType.Number));
			htConstants.Add("cmsgboxexclamation",new Constant(((int)MessageBoxIcon.Exclamation).ToString(),Word.WordType.Number));
			htConstants.Add("cmsgboxhand",new Constant(((int)MessageBoxIcon.Hand).ToString(),Word.WordType.Number));
			htConstants.Add("cmsgboxnone",new Constant(((int)MessageBoxIcon.None).ToString(),Word.WordType.Number));
			htConstants.Add("cmsgboxquestion",new Constant(((int)MessageBoxIcon.Question).ToString(),Word.WordType.Number));





			// Each of these 13 keys has a matching case in SharedProperties; the values are null
			// and only the keys are stored.
			htSharedProperties.Add("text",null);
			htSharedProperties.Add("left",null);
			htSharedProperties.Add("top",null);
			htSharedProperties.Add("width",null);
			htSharedProperties.Add("height",null);
			htSharedProperties.Add("visible",null);
			htSharedProperties.Add("enabled",null);
			htSharedProperties.Add("focus",null);
			htSharedProperties.Add("bringtofront",null);
			htSharedProperties.Add("color",null);
			htSharedProperties.Add("fontcolor",null);
			htSharedProperties.Add("fontsize",null);
			htSharedProperties.Add("refresh",null);
			
		}

		/// <summary>
		/// Starts the evaluation with an empty builder.
		/// </summary>
		public RunReturn RunCode(Place place,bool returnType, bool stopAtEndOfLine, ref Locals locals)
		{
			return RunCode(place,returnType,stopAtEndOfLine,new StringBuilder(),ref locals);
		}

		/// <summary>
		/// this function runs the line of code
		/// </summary>
		public RunReturn RunCode(Place place,bool returnType, bool stopAtEndOfLine, StringBuilder s, ref Locals locals)
		{
			//returnType : false - return val
			//			   true - return a string

			try
			{
				// place points at the word before the first one to read, because nextWord(true)
				// increments WordI before reading. s collects the result; in numeric mode it
				// becomes a formula string. sVar always holds the last operand appended to s, and
				// the text-mode operator branch relies on that.
				Line l = new Line();
				string sVar = null;
				double dVar = 0;
				
				// Bracket depth. "(" is counted only in numeric mode, while ")" is counted in both
				// modes; a negative depth means the ")" belongs to a caller such as GetArray or
				// StartSub.
				int parentheses=0;

				Word word = new Word();

				// When stopAtEndOfLine is false the walk continues across lines, as sub and
				// globals bodies need, until a General word, a stopping operator or the last line
				// ends it.
				while (place.LineI <lines.Count)
				{
					l = (Line) lines[place.LineI];


					// Runs only while the current line still has a next word.
					while (place.WordI < l.words.Count-1)
					{
						word = nextWord(true,ref place);

						// A General word ends the expression. Stepping back leaves it as the next
						// word for the caller, and it is returned in RunReturn.word so StartSub
						// can check for "end sub".
						if (word.wordType == Word.WordType.General)
						{
							place.WordI--;
							goto EndFor;
						}
						else if (word.wordType == Word.WordType.String)
						{
							sVar = word.Value;
							s.Append(sVar);
						}
						else if (word.wordType == Word.WordType.Number)
						{
							sVar = word.Value;
							s.Append(sVar);
						}
						else if (word.wordType == Word.WordType.KeyWord)
						{
							KeyWords.CkeyWords  kw = (KeyWords.CkeyWords)htKeyWords[word.Value];
							
							// The handler parses onward from place and returns where it stopped,
							// along with any text result.
							MethodReturn mr = kw.Run(place,ref locals);

							// Once a handler has left blnExitFlag or blnReturnFlag set, returning
							// at once with an empty result unwinds every nested RunCode up to
							// StartSub, which reads the flags and ignores this value.
							if (blnExitFlag || blnReturnFlag)
								return new RunReturn(place,"",0,new Word());

							place = mr.place;
							sVar = mr.vString;
							s.Append(sVar);
							// The handler may have moved place to another line, so l is reloaded
							// to keep the loop bound on the right word count.
							l = (Line) lines[place.LineI];
				
						}
						else if (htControls.Contains(word.Value))
						{
							Controls.CControls cont = ((WrapControl)htControls[word.Value]).cControl;
							bool assign;
							// Uses the same test as for variables below: a control name that
							// starts the line, or follows "for", "then" or "else", is assigned to;
							// anywhere else it is read.
							if (place.WordI == 0)
							{
								assign = true;
							}
							else
							{
								string sfind = GetWord(place.LineI,place.WordI-1).Value;
								if (sfind == "for" || sfind == "then" || sfind == "else")
								{
									assign = true;
								}
								else
								{
									assign = false;
								}
							}

							MethodReturn mr = cont.Run(word.Value,place,assign,ref locals);
							place = mr.place;
							sVar = mr.vString;
							s.Append(sVar);
							l = (Line) lines[place.LineI];
						}
						else if (word.wordType == Word.WordType.Operator)
						{
							if (word.Value == "&")
							{
								// In text mode "&" only concatenates, which appending already
								// does; what follows starts a new operand. In numeric mode it ends
								// the formula so the text caller can keep joining.
								if (returnType) //if we are only returning strings, skip this operator ( for function calls )
								{
									// Clearing sVar stops the next arithmetic operator from
									// cutting the text before "&" out of s. For "ab" & -3, the "-"
									// starts a subcall with "0-", which yields "ab-3".
									sVar = null;
									continue;
								}
								else //return to main runcode
								{
									// In numeric mode, stepping back leaves "&" as the next word
									// for the text-mode caller that joins the pieces.
									place.WordI--;
									goto EndFor;
								}
							}
							else if ("+-/*^()".IndexOf(word.Value)>-1 || word.Value =="mod")  //if returntype == operator
							{
								// In text mode "(" is not counted here, because it is passed to
								// the numeric subcall below, which counts it itself.
								if (word.Value=="(" && !returnType)
								{
									parentheses++;
								}
								else if (word.Value == ")")
								{
									parentheses--;
								}

								if (parentheses <0)
								{
									// Stepping back leaves the unmatched ")" for the caller to
									// consume, as GetArray does with its closing bracket.
									place.WordI--;
									goto EndFor;
								}
								else if (!returnType)
								{
									// In numeric mode the operator text is appended unchanged and
									// becomes part of the formula.
									sVar = word.Value;
									s.Append(sVar);
								}
								else if (returnType)
								{
									// Text mode switches to numeric for the rest of the
									// arithmetic: a subcall evaluates from here, and its number
									// replaces the last operand. For "(", stepping back and
									// clearing sVar and word.Value makes the subcall start from an
									// empty builder and read the "(" itself.
									if (word.Value == "(")
									{
										sVar = null;
										place.WordI--;
										word.Value = null;
									}
									else
									{
										// With no operand before the operator, "0" is used, so a
										// leading "-5" becomes "0-5". Otherwise the last operand
										// is cut from s and passed along: if x holds "5", the text
										// "x + 1" leaves s empty and starts the subcall with "5+",
										// which reads "1" and returns 6.
										if (sVar == null || sVar == "")
										{
											sVar = "0";
										}
										else
										{
											s.Remove(s.Length-sVar.Length,sVar.Length);
										}
									}
									// The subcall runs in numeric mode, limited to this line, and
									// stops at a General word, "&", an unmatched ")" or the end of
									// the line. Its number is turned back into text with
									// double.ToString.
									RunReturn r = RunCode(place,false,true,new StringBuilder(sVar+word.Value),ref locals); 
									sVar = r.vDouble.ToString();
									place = r.place;
									l = (Line) lines[place.LineI];


									s.Append(sVar);
								}
							}
						}
						else if (htSubs.Contains(word.Value)) //call sub
						{
							// If blnReturnFlag is already set, the current sub is unwinding, so no
							// new sub is started.
							if (blnReturnFlag)
								return new RunReturn(place,"",0,new Word());
							// StartSub parses the call's arguments from place, moves place past
							// them, runs the sub in its own locals and returns the sub's return
							// value as text.
							sVar = StartSub(ref place,nullVars,ref locals,(Place)htSubs[word.Value]);
							s.Append(sVar);
						}
						else if (word.wordType == Word.WordType.Variable)
						{
							// A variable that starts the line, or follows "for", "then" or "else",
							// is an assignment target, such as i in "for i = 1 to 10" or b in "if
							// a = 1 then b = 2"; anywhere else its value is read.
							bool assign;
							if (place.WordI == 0)
							{
								assign = true;
							}
							else
							{
								string sfind = GetWord(place.LineI,place.WordI-1).Value;
								if (sfind == "for" || sfind == "then" || sfind == "else")
								{
									assign = true;
								}
								else
								{
									assign = false;
								}
							}
							

							if (assign)
							{
								// Stepping back lets the "let" handler see the variable name as
								// its next word, exactly as if "let" had been written.
								place.WordI--;
								CkeyWords k = (CkeyWords)htKeyWords["let"];
								MethodReturn mr = k.Run(place,ref locals);
								place = mr.place;
								sVar = mr.vString;
								s.Append(sVar);
								l = (Line) lines[place.LineI];
							}
							else
							{
								// GetVar gives null for a name found in neither locals nor
								// globals. Numeric mode turns null or empty into "0" so the
								// formula still parses, while text mode appends nothing.
								sVar = GetVar(ref place,ref locals,word.Value);
								if (sVar=="" || sVar == null)
								{
									if (!returnType)
									{
										sVar = "0";
									}
								}
								s.Append(sVar);
							}
						}

					}
					// Single-line callers stop here. Otherwise WordI is set to -1 so the first
					// nextWord(true) reads word 0 of the next line.
					if (stopAtEndOfLine)
					{
						break;
					}
					place.WordI = -1;
					place.LineI++;
				}
				EndFor:

				if (!returnType)
				{
					// Text with an operator or bracket goes through cvrtStringToFormula and
					// calcFormula, and anything else is parsed as a plain number. An empty s
					// becomes "0+", which splits into two parts, so it reaches double.Parse("")
					// and throws; the catch below reports that.
					sVar = s.ToString();
					if (cvrtStringToFormula(sVar))
					{
						dVar = calcFormula();
					}
					else
					{
						dVar = double.Parse(sVar);
					}
				}
				// Text mode returns 0 as the number; numeric mode still returns the formula text
				// in vString.
				return new RunReturn(place,s.ToString(),dVar,word);

			}
			catch (CException ce)
			{
				// A CException already carries the line text and number from ThrowError, so it is
				// passed on unchanged instead of being wrapped a second time.
				throw ce;
			}
			catch (Exception ex)
			{
				// Any other failure, such as a non-numeric formula or a word index past the end of
				// a line, becomes a script error on the current line. ThrowError always throws, so
				// the return below is never reached.
				ThrowError(ex.Message,place.LineI);
				return new RunReturn();
			}
		}

		/// <summary>
		/// Entry point for calling a sub. Given a real call site, it evaluates the bracketed
		/// arguments found there, each one in text mode, and moves currentPlace past the closing
		/// ")". Given nullPlace, it passes vars through unchanged. Any exception is shown through
		/// ShowError, and "" is returned so the caller can continue.
		/// </summary>
		public string StartSub(ref Place currentPlace,string[] vars,ref Locals locals,Place subsPlace)
		{
			try
			{
				// A real place never equals nullPlace, whose LineI is 0, because OpenCompiled
				// stores null at lines[0] and code lines start at index 1.
				if (!currentPlace.Equals(nullPlace)) //then try to get values from currentPlace
				{
					if (CheckNextWord(currentPlace))
					{
						Word pn = nextWord(false,ref currentPlace);
						
						if (pn.Value == "(")
						{
							ArrayList a = new ArrayList(4);
							// Skips the "(" so the first argument starts right after it, with the
							// depth already at 1.
							currentPlace.WordI++;
							int parentheses = 1;
							int i = 0;
							while (true)
							{
								// Each argument ends wherever RunCode stops, and the word after it
								// is then consumed. Only ")" ends the list, so any other word
								// there acts as a separator.
								RunReturn r = RunCode(currentPlace,true,true,ref locals);
								currentPlace = r.place;
								a.Add(r.vString);
								Word w = nextWord(true,ref currentPlace);			
								i++;

								if (w.Value == ")")
								{
									parentheses--;
									if (parentheses <= 0)
									{
										break;
									}
								}
							}
							// Copies the arguments into a string array in call order.
							vars = new string[a.Count];
							i = 0;
							foreach (string s in a)
							{
								vars[i] = s;
								i++;
							}

							return StartSub(subsPlace,vars);
						}
					}
					// A call without "(" runs the sub with vars null.
					return StartSub(subsPlace,null); //if no values to pass
				}
				return StartSub(subsPlace,vars);
				
			}
			catch (Exception ex)
			{
				// Finds the failing sub's name by matching its start Place against the values in
				// htSubs; "?????" remains when nothing matches.
				string subName ="?????";

				try
				{
					foreach (DictionaryEntry de in htSubs)
					{
						if (((Place)de.Value).Equals(subsPlace))
						{
							subName = (string)de.Key;
							break;
						}
					}
				}
				catch {}

				ShowError(ex,subName);
				return "";
			}

		}

		private string StartSub(Place subsPlace,string[] vars)
		{
			// The flag is cleared so that a flag still set from earlier code does not make the new
			// body unwind at its first keyword.
			blnReturnFlag = false;
			Word w;
			// Each call gets a fresh Locals with its own Reg. Parameters are stored there, and
			// GetVar checks it before globals.
			Locals l = new Locals();
			l.Reg = new Hashtable(4);
			// If the header continues after subsPlace, the next word must be "(", followed by
			// pairs of parameter name and separator. vars[i] binds parameter i; supplying fewer
			// arguments or a null vars throws, and so does a repeated parameter name, through
			// Hashtable.Add. The public overload's catch reports these errors.
			if (CheckNextWord(subsPlace))
			{
				if (nextWord(true,ref subsPlace).Value != "(")
				{
					throw new Exception("Missing \"(\"");
				}
				
				int parentheses=1;
				int i = 0;
				while (true)
				{
					w = nextWord(true,ref subsPlace);
					l.Reg.Add(w.Value,vars[i]);
					w = nextWord(true,ref subsPlace); // then look for "," or ")"
					i++;
					if (w.Value==")")
					{
						parentheses--;
						if (parentheses <=0)break;
					}
				}
			}
#region start sub

			// start sub
			string s = "";
			// The body runs until RunCode stops, either at a General word or because a keyword
			// left blnReturnFlag set.
			while (true)
			{
				RunReturn rr = RunCode(subsPlace,true,false,ref l);
				s = "";
				if (blnReturnFlag)
				{
					// During shutdown the flag is left set, so every enclosing sub unwinds as
					// well.
					if (blnQuitFlag)
					{
						break;
					}
					blnReturnFlag = false;
					 
					// A goto resumes the body at gotoPlace with the same locals; the loop then
					// runs it again from that point.
					if (blnGotoFlag)
					{
						blnGotoFlag = false;
						subsPlace = this.gotoPlace;
					}
					else
					{
						// A plain return evaluates the expression stored at ReturnPlace, one line
						// in text mode, and uses it as the sub's result.
						rr = RunCode(ReturnPlace,true,true,ref l);
						s = rr.vString;
						break;
					}
				}
				else
				{
					// A normal stop must fall on "end sub"; any other General word is reported as
					// a syntax error on the line where RunCode stopped.
					if (rr.word.Value !="end sub")
					{
						ThrowError("Syntax Error",rr.place.LineI);
					}
				break;
				}
				
			}
			#endregion
			// Stays "" unless a return supplied a value.
			return s; //RrunCode return value
			//if return were used, than when RunCode finishes we break;
			//otherwise when "end sub" finished we break;
		}


		/// <summary>
		/// 1) builds designer
		/// 2) finds and starts 'app_start' 
		/// </summary>
		public void StartProgram()
		{
			// Each run starts with no controls and no globals. Streams left open by a previous run
			// are closed and dropped, and all flags are cleared so an earlier quit or return
			// cannot stop the new code.
			htControls = new Hashtable();
			globals.Arrays = new Hashtable();
			globals.Reg = new Hashtable();

			//clear streams
			if (htStreams!=null && htStreams.Count > 0)
			{
				foreach (DictionaryEntry de in htStreams)
				{
					((IStream)de.Value).Close();
				}
			}
			htStreams = new Hashtable(0);

			blnExitFlag = false;
			blnGotoFlag = false;
			blnReturnFlag = false;
			blnQuitFlag= false;

			try
			{
				// Designer entries are processed before any script code runs.
				BuildDesigner(designText);
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

				//Get and run Globals
				if (htSubs.Contains("globals"))
				{
					// The "globals" sub body runs with globals passed as its Locals, across lines
					// until RunCode stops.
					Place placeG = (Place)htSubs["globals"];
					RunCode(placeG,true,false,ref globals);
				}
				//call app_start sub
				Place place = (Place)htSubs["app_start"];

				// app_start receives nullPlace, so no arguments are parsed. If no "app_start" sub
				// exists, unboxing the null entry throws, and the catch below shows it as a load
				// error.
				StartSub(ref nullPlace,nullVars,ref nullLocals,place); 
			}
			catch (Exception e)
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				System.Windows.Forms.MessageBox.Show("Error loading program.\r\n" + e.ToString());
			}
		}

		/// <summary>
		/// throws runtime error
		/// </summary>
		/// <param name="message"></param>
		/// <param name="line"></param>
		public void ThrowError(string message, int line)
		{
			// Always throws. The message gives the line's source number and text; lines read by
			// OpenCompiled have empty text, so only the number and the description appear. Code
			// placed after a ThrowError call is never reached.
			throw new CException("Line number: " + ((Line)lines[line]).number + "\r\n\r\n" + ((Line)lines[line]).text + "\r\nError description: \r\n" + message);
		}

		public void ShowError(Exception ex,string subName)
		{
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			// Nothing is shown while the program is shutting down.
			if (!blnQuitFlag)
			{
				// Enabled timers are switched off and remembered so they cannot fire while the
				// modal message box waits. Answering Yes turns back on exactly those timers;
				// answering No closes mainForm.
				ArrayList a = new ArrayList();

				//disable timers
				foreach (DictionaryEntry de in htControls)
				{
					WrapControl w = (WrapControl)de.Value;
					if (w.cControl is CTimer && ((CEnhancedTimer)w.control).Enabled)
					{
						((CEnhancedTimer)w.control).Enabled = false;
						a.Add(w.control);
					}
				}

				if (MessageBox.Show("An error occured on sub " + subName +".\r\n\r\n" + ex.Message + "\r\nContinue?",
					"Basic4ppc",MessageBoxButtons.YesNo,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1) == DialogResult.No)
				{
					mainForm.Close(); // close main form to end program
				}
				else //enable timers
				{
					foreach (CEnhancedTimer ct in a)
					{
						ct.Enabled = true;
					}
				}
			}
		}

		public void CloseProgram()
		{
			// With both flags set, every running RunCode returns after its next keyword and
			// StartSub stops looping. blnQuitFlag also keeps ShowError silent.
			blnQuitFlag = true;
			this.blnReturnFlag = true;

			if (htStreams.Count > 0)
			{
				foreach (DictionaryEntry de in htStreams)
				{
					((IStream)de.Value).Close();
				}
				htStreams.Clear();
			}

			foreach (DictionaryEntry dh in htControls)
			{
				WrapControl w = (WrapControl)dh.Value;

				if (w.cControl is Controls.Cform)
				{
					// Secondary forms are closed here, while mainForm is left alone.
					if (w.control != mainForm) //windows automatically deletes these, but we need to stop the code
					{
						((EnhancedControls.CEnhancedForm)w.control).Close();
					}
				}
				else if (w.cControl is Controls.CTimer) 
				{
					((CEnhancedTimer)w.control).Enabled=false;
				}
			}
			// htControls stays null until StartProgram creates a new table.
			htControls = null;

			mainForm = null;

			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			
		}



		/// <summary>
		/// reads the designer and creates the controls
		/// </summary>
		/// <param name="s">the designer text</param>
		/// <returns></returns>

		public void BuildDesigner(string s)
		{
			// b4pDir is static and receives the startup path only while it is still empty.
			if (b4pDir == "" )b4pDir += Application.StartupPath;
			
			int iIndex =0;
			// Each designer entry has the form "\naddNAME(args)@". cmd is the text between "\nadd"
			// and "(", and the arguments run up to ")@". The first search starts at index 12, and
			// each later search starts 12 characters past the previous "\nadd".
			for (;;)
			{
				//find next addObject
				iIndex = s.IndexOf("\nadd",iIndex + 12);

				if (iIndex == -1)
				{
					break;
				}

				int i = s.IndexOf("(",iIndex+1);

				// For "\naddbutton(", cmd is "button". The argument offset is 4 for "\nadd" plus 6
				// for the name plus 1 for "(", which gives 11, the constant used in the "button"
				// case.
				string cmd = s.Substring(iIndex+4,i-iIndex-4);
				

				i = s.IndexOf(")@",iIndex+12);//less a few characters to improve performance a bit
				

				// Names without a case are skipped.
				switch(cmd)
				{
					case "form": // form
						Cform.ShortAdd(s.Substring(iIndex+9,i-iIndex-9));
						break;
					case "panel":
						CPanel.ShortAdd(s.Substring(iIndex+10,i-iIndex-10));
						break;
					case "button":
						Cbutton.ShortAdd(s.Substring(iIndex+11,i-iIndex-11));
						break;
					case "textbox":
						CtextBox.ShortAdd(s.Substring(iIndex+12,i-iIndex-12));
						break;
					case "combo":
						CCombo.ShortAdd(s.Substring(iIndex+10,i-iIndex-10));
						break;
					case "radiobtn":
						CRadioBtn.ShortAdd(s.Substring(iIndex+13,i-iIndex-13));
						break;
					case "checkbox":
						CCheckBox.ShortAdd(s.Substring(iIndex+13,i-iIndex-13));
						break;
					case "image":
						CImage.ShortAdd(s.Substring(iIndex+10,i-iIndex-10));
						break;
					case "label":
						CLabel.ShortAdd(s.Substring(iIndex+10,i-iIndex-10));
						break;
					case "timer":
						CTimer.ShortAdd(s.Substring(iIndex+10,i-iIndex-10));
						break;
				}
			}
		}

		/// <summary>
		/// gets variable or array element
		/// </summary>
		/// <param name="word"></param>
		/// <param name="place"></param>
		/// <returns></returns>
		public string GetVar(ref Place place,ref Locals locals, string varName)
		{
			string s;
				 
			// A "(" after the name means an array element, looked up only in globals.Arrays; an
			// undeclared array throws. Otherwise locals are checked before globals, and a name
			// found in neither gives null from the Hashtable indexer.
			if (CheckNextWord(place) && nextWord(false,ref place).Value=="(")
			{
				if (globals.Arrays.Contains(varName))
				{
					s = GetArray(ref place,ref locals,varName);
				}
				else throw new Exception("Use of undeclared array");
			}
			else if (locals.Reg.Contains(varName))
			{
				s = ((string)locals.Reg[varName]);
			}
			else
			{
				s = ((string)globals.Reg[varName]);
			}
			return s;
		}

		
		/// <summary>
		/// gets an array from the registry
		/// </summary>
		/// <param name="word"></param>
		/// <param name="place"></param>
		/// <returns></returns>
		private string GetArray(ref Place place,ref Locals locals, string varName)
		{
			// The index is evaluated numerically on this line. The closing ")" takes the depth
			// below zero, so RunCode stops in front of it. The cast truncates, so 2.7 reads
			// element 2, and an index outside the array throws.
			place.WordI++; //skip over "(";
			RunReturn r = RunCode(place,false,true,ref locals);
			place = r.place;
			int i = (int)r.vDouble;
			string[] arr = ((string[])globals.Arrays[varName]);
			// An element that was never set becomes "", so a read never returns null.
			if (arr[i] == null) arr[i] = "";

			nextWord(true,ref place);//get ")";
			
			return arr[i];
		}


		/// <summary>
		/// for conditional statements, runs "if x > 7" for example , will run as long as there are no and or or's
		/// </summary>
		/// <param name="place">the location of the code. must start on a conditional</param>
		/// <returns>boolean of if statement</returns>
		public bool Condition(ref Place place,ref Locals locals)
		{
			string s1,s2,op;
			bool b;
			Place firstPlace;
			Place secondPlace;

			// Several comparisons are combined strictly left to right with no precedence, so "a or
			// b and c" means (a or b) and c. Every comparison is evaluated, since |= and &= do not
			// short-circuit, and that also moves place past each one.
			ConditionMethod(ref place,ref locals,out s1, out op ,out s2,out firstPlace,out secondPlace);
			b = Compare(s1,op,s2,firstPlace,secondPlace);
			
			
			while (CheckNextWord(place))
			{
				Word w = nextWord(false,ref place);

				if (w.Value == "or")
				{
					place.WordI++;
					ConditionMethod(ref place,ref locals,out s1, out op ,out s2,out firstPlace,out secondPlace);
					b |= Compare(s1,op,s2,firstPlace,secondPlace);
				}
				else if (w.Value == "and")
				{
					place.WordI++;
					ConditionMethod(ref place,ref locals,out s1, out op ,out s2,out firstPlace,out secondPlace);

					b &= Compare(s1,op,s2,firstPlace,secondPlace);
				}
				else 
				{
					break;
				}
			}

			return b;

		}


		/// <summary>
		/// this is another method that helps with conditonal statements
		/// </summary>
		/// <param name="lSide"></param>
		/// <param name="opr"></param>
		/// <param name="rSide"></param>
		/// <param name="lFirstWord"></param>
		/// <param name="rFirstWord"></param>
		private void ConditionMethod(ref Place place,ref Locals locals,out string lSide, out string opr, out string rSide, out Place lFirstPlace, out Place rFirstPlace)
		{
			// WordI + 1 is the first word of each side, because RunCode reads from the word after
			// place. Compare uses these positions to check whether a side began with a variable.
			lFirstPlace = new Place(place.LineI,place.WordI + 1,0);
			RunReturn r = RunCode(place,true,true,ref locals);
			place = r.place;
			lSide = r.vString;

			// The comparison operator is the word just after the point where the left side's
			// evaluation stopped.
			opr = nextWord(true,ref place).Value;

			rFirstPlace = new Place(place.LineI,place.WordI + 1,0);
			r = RunCode(place,true,true,ref locals);
			place = r.place;
			rSide = r.vString;
		}
		
		/// <summary>
		/// compares if equations == opperators, therefore forming a boolean value
		/// </summary>
		/// <param name="lSide"></param>
		/// <param name="opr"></param>
		/// <param name="rSide"></param>
		/// <param name="lFirstWord"></param>
		/// <param name="rFirstWord"></param>
		/// <returns></returns>
		public bool Compare(string lSide , string opr , string rSide,Place lFirstPlace,Place rFirstPlace)
		{

			switch(opr)
			{
				case ">":
					// Ordering comparisons treat an empty side as 0, and double.Parse throws for
					// non-numeric text.
					if (lSide == "") lSide = "0";
					if (rSide=="") rSide = "0";
					return (double.Parse(lSide) > double.Parse(rSide));

				case "<":
					if (lSide == "") lSide = "0";
					if (rSide=="") rSide = "0";
					return (double.Parse(lSide) < double.Parse(rSide));

				case "=":
					// "=" compares text exactly, so "1.0" and "1" differ. The special case lets an
					// empty side that begins with a variable equal "0": if x was never set, "x =
					// 0" gives lSide "" and rSide "0" and returns true. "<>" mirrors this rule.
					if (lSide == "0" || rSide == "0")
					{
						if (lSide == "" && GetWord(lFirstPlace.LineI,lFirstPlace.WordI).wordType == Word.WordType.Variable
							|| rSide =="" && GetWord(rFirstPlace.LineI,rFirstPlace.WordI).wordType == Word.WordType.Variable)
						{
							return true;
						}
					}
					return (lSide == rSide);
				
				case "<>":
					if (lSide == "0" || rSide == "0")
					{
						if (lSide == "" && GetWord(lFirstPlace.LineI,lFirstPlace.WordI).wordType == Word.WordType.Variable
							|| rSide =="" && GetWord(rFirstPlace.LineI,rFirstPlace.WordI).wordType == Word.WordType.Variable)
						{
							return false;
						}
					}
					return (lSide != rSide);

				case "<=":
				// "=<" and "=>" are accepted as spellings of "<=" and ">=".
				case "=<":
					if (lSide == "") lSide = "0";
					if (rSide=="") rSide = "0";
					return (double.Parse(lSide) <= double.Parse(rSide));

				case ">=":
				case "=>":
					if (lSide == "") lSide = "0";
					if (rSide=="") rSide = "0";
					return (double.Parse(lSide) >= double.Parse(rSide));

				default:
					ThrowError("Not a comparision character.",lFirstPlace.LineI);
					return false;
			}
		}

		/// <summary>
		/// returns the next word in a line, nows considers line breaks
		/// </summary>
		/// <param name="line"></param>
		/// <param name="word"></param>
		/// <param name="procceed"></param>
		/// <returns></returns>
		public Word nextWord(bool procceed,ref Place place)
		{
			// Never crosses lines. procceed true moves place to the word it returns, while false
			// only peeks. Reading past the last word of the line throws
			// ArgumentOutOfRangeException.
			Line l = (Line)lines[place.LineI];
			if (procceed)
			{
				place.WordI++;
				return (Word)l.words[place.WordI];
			}
			
			return (Word)l.words[place.WordI+1];
		}



		/// <summary>
		/// returns the next word in a line, nows considers line breaks
		/// </summary>
		/// <param name="line"></param>
		/// <param name="word"></param>
		/// <param name="procceed"></param>
		/// <returns></returns>
		public Word nextWordLine(bool procceed, ref Place place,bool jumpLines)
		{
			// Place is a value type, so p is a copy, and place changes only when procceed is true.
			// With jumpLines and WordI of 0 or more, this always moves to word 0 of the next line.
			// Otherwise it moves within the line and wraps only after the last word: on a 4-word
			// line, (5,2) gives (5,3) and (5,3) gives (6,0).
			Line l = (Line)lines[place.LineI];
			Place p = place;

			if ( (jumpLines && place.WordI >= 0) || p.WordI>=l.words.Count-1)
			{
				p.LineI++;
				l=(Line)lines[p.LineI];
				p.WordI = -1;
			}
			p.WordI++;

			if (procceed)
			{
				place = p;
			}
				
			return (Word)l.words[p.WordI];
		}


		/// <summary>
		/// gets a word at location
		/// </summary>
		/// <param name="lineI"></param>
		/// <param name="wordI"></param>
		/// <returns></returns>
		public Word GetWord(int lineI, int wordI)
		{
			return (Word)((Line)lines[lineI]).words[wordI];
		}
		
		/// <summary>
		/// see if there is another word on the line
		/// </summary>
		/// <param name="lineI"></param>
		/// <param name="wordI"></param>
		/// <param name="lineIMax"></param>
		/// <returns></returns> 

		public bool CheckNextWord(Place place)
		{
			// WordI -1 on a line with any words counts as having a next word.
			if (place.WordI < ((Line) lines[place.LineI]).words.Count-1)
			{
				return true;
			}
			return false;
		}

		/// <summary> goes from place to the next word, that is any word that is listed in words, returns that word, moves place reference to that location
		/// :usefull for parsing a for or do loop, it needs to work with next words line after line, look for certain words to set stop marks,
		/// :set place to the next line where that word is, and then return the found word
		/// </summary>
		/// <param name="lineI"></param>
		/// <param name="wordI"></param>
		/// <param name="words"></param>
		/// <returns></returns>
		public Word GotoWord(ref Place place,Word[] words,bool jumpLines)
		{
			try
			{
				// The returned value is the matching entry from words, and place is left on the
				// word that matched. With jumpLines false, an empty Word comes back when the line
				// runs out.
				while (true)
				{
					if (!jumpLines && !CheckNextWord(place))
					{
						return new Word();
					}
					Word w = nextWordLine(true,ref place,jumpLines);

					foreach (Word word in words)
					{
						if (word.Equals(w))
						{
							return word;//returns "next" place
						}
					}
				}
			}
			catch
			{
				// Scanning past the last line throws inside nextWordLine. The error then names the
				// list's final entry as the missing word, on the line where the scan stopped.
				ThrowError("Missing \"" + words[words.Length-1].Value + "\"",place.LineI);
				return new Word();
			}
		}

		/// <summary>
		/// retrieves rgb values for color controls, either 1 value or 3 values
		/// </summary>
		/// <param name="place"></param>
		/// <returns></returns>
		public Color GetColor(ref Place place,ref Locals locals)
		{
			RunReturn r;
			int R = 0;int G = 0;int B = 0;

			// Accepts either one value, taken as a packed ARGB integer, or three values, R, G and
			// B. Each value is evaluated numerically and truncated to int.
			r = RunCode(place,false,true,ref locals);
			place = r.place;
			R=(int)r.vDouble;
			
			// A comma followed by "b", "bf" or "f" does not belong to the colour, so stepping back
			// leaves that comma for the caller.
			if (CheckNextWord(place) && nextWord(false,ref place).Value == ",")
			{
				place.WordI++;
				Word w = nextWord(false,ref place);
				if (w.Value == "b" || w.Value == "bf" || w.Value == "f")
				{
					place.WordI--;
					return Color.FromArgb(R);
				}
		
				
				r = RunCode(place,false,true,ref locals);
				place = r.place;
				G=(int)r.vDouble;
				
				
				if (nextWord(true,ref place).Value != ",")
				{
					ThrowError("Missing \",\"",place.LineI);
				}

				r = RunCode(place,false,true,ref locals);
				place = r.place;
				B=(int)r.vDouble;
				// Color.FromArgb with three arguments throws ArgumentException for a component
				// outside 0 to 255.
				return Color.FromArgb(R,G,B);
			}
			return Color.FromArgb(R);

		}

		/// <summary>
		/// converts a string of "red$,green$,blue$" to a color
		/// or it looks up a constant value "cred" etc
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		public static System.Drawing.Color getColorFromString(string s)
		{
			// For "255,128,0": i is 3 and j is 7, so r is "255", g is Substring(4,3) = "128" and b
			// is Substring(8,1) = "0". Text with no comma that is not a constant reaches
			// Substring(0,-1), which throws ArgumentOutOfRangeException.
			int r,g,b;
			int i = s.IndexOf(",",0);
			if (i == -1)
			{
				//could be a Constant Color
				if (htConstants.Contains(s)) 
				{
					return Color.FromArgb(int.Parse(((Constant)htConstants[s]).Value));
				}
			}
			
			r = int.Parse(s.Substring(0,i));
			int j = s.IndexOf(",",i+1);
			g = int.Parse(s.Substring(i+1,j-i-1));
			b = int.Parse(s.Substring(j+1,s.Length-j-1));

			return Color.FromArgb(r,g,b);
		}

		/// <summary>
		/// changes text into cBasicLanguage Format and then calls OpenAsciiFile for it
		/// cBasic is still the runtime language, the intermediate language is in the file format
		/// </summary>
		/// <param name="fileName"></param>
		public void OpenCompiled(string fileName)
		{
			//clear all
			htSubs = new System.Collections.Hashtable();
			// lines[0] is null, so index 1 holds the first code line and no real Place has LineI
			// 0.
			lines = new ArrayList();
			htLabels = new Hashtable();
			designText = "";
			lines.Add(null);
			
			Cursor.Current = Cursors.WaitCursor;

			try
			{
				using (System.IO.StreamReader sr = new System.IO.StreamReader(fileName,System.Text.Encoding.ASCII))
				{
					// The rest of the file, read as ASCII, has four parts in order: labels, subs,
					// tokenized lines, then designer text.
					sr.ReadLine(); //first line is separator '@'
					
					string s;
					Place p;
					
					for (;;)
					{
						s = sr.ReadLine();
						// Each label is a name followed by its LineI, WordI and Level, one value
						// per line, until the end marker.
						if (s == "@EndOfhtLabels@")
							break;
						p.LineI = int.Parse(sr.ReadLine());
						p.WordI = int.Parse(sr.ReadLine());
						p.Level = int.Parse(sr.ReadLine());
						htLabels.Add(s,p);

					}

					// Subs use the same layout as labels and map a sub name to the Place of its
					// header.
					for (;;)
					{
						s = sr.ReadLine();
						if (s == "@EndOfhtSubs@")
							break;
						p.LineI = int.Parse(sr.ReadLine());
						p.WordI = int.Parse(sr.ReadLine());
						p.Level = int.Parse(sr.ReadLine());
						htSubs.Add(s,p);
					}

					
					
					Line l;
					Word w = new Word();

					// Each code line starts with its source number. Each word follows as three
					// lines, value, level and type code, until "@EndOfLine@", and the lines
					// section ends at "@EndOflines@".
					for(;;)
					{
						s = sr.ReadLine();
						if (s == "@EndOflines@")
							break;
						l = new Line();
						l.number = int.Parse(s);
						l.text = "";
						l.words = new ArrayList();
						
						for (;;)
						{
							s = sr.ReadLine();
							// A word that is a line break is stored as the four characters \r\n,
							// because ReadLine would split a real one. It is turned back into CR
							// LF before the end-marker check.
							if (s == @"\r\n")
								s = "\r\n";
							if (s == "@EndOfLine@")
								break;
							w.Value = s;
							
							w.Level = int.Parse(sr.ReadLine());
							
							s = sr.ReadLine();
							// Each stored type code maps to one Word.WordType; any other code
							// stops the load with "Error reading file".
							switch (s)
							{
								case "1":
									w.wordType = Word.WordType.KeyWord;
									break;
								case "8":
									w.wordType = Word.WordType.String;
									break;
								case "16":
									w.wordType = Word.WordType.Variable;
									break;
								case "2":
									w.wordType = Word.WordType.Operator;
									break;
								case "128":
									w.wordType = Word.WordType.General;
									break;
								case "256":
									w.wordType = Word.WordType.Number;
									break;
								case "512":
									w.wordType = Word.WordType.Label;
									break;
								case "4":
									w.wordType = Word.WordType.Condition;
									break;
								case "32":
									w.wordType = Word.WordType.Comment;
									break;
								case "64":
									w.wordType = Word.WordType.Psik;
									break;
								default:
									w.wordType = Word.WordType.Operator;
									throw new Exception("Error reading file");
							}
							l.words.Add(w);
						}
						
						lines.Add(l);
						l.text = "";
					}
					// Everything left in the file is designer text, which StartProgram passes to
					// BuildDesigner.
					designText = sr.ReadToEnd();
					sr.Close();
					// StartProgram catches its own exceptions, so the catch below reports only
					// errors from reading and parsing the file.
					StartProgram();
				}
			}
			catch (Exception e)
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				MessageBox.Show("Error loading file: \n\r" + e.ToString(),"Basic4ppc",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}

			
		}


		

		public MethodReturn SharedProperties(System.Windows.Forms.Control control,string property,ref Place place, bool assign, ref Locals locals)
		{
			RunReturn r;
			// Reading a property returns it as text. Assigning evaluates the rest of the line:
			// text, visible and enabled in text mode, and the size and position values in numeric
			// mode, truncated to int, so 10.9 gives 10.
			switch(property)
			{
				case "text":
					if (assign)
					{
						r= RunCode(place,true,true,ref locals);
						place = r.place;
						control.Text = r.vString;
						return new MethodReturn(place);
					}
					else
						return new MethodReturn(place,control.Text,0);
				// focus, refresh and bringtofront act the same whether read or assigned, and read
				// no value.
				case "focus":
					control.Focus();
					return new MethodReturn(place);
				case "refresh":
					control.Refresh();
					return new MethodReturn(place);
				case "bringtofront":
					control.BringToFront();
					return new MethodReturn(place);

				case "width":
					if (assign)
					{
						r = RunCode(place,false,true,ref locals);
						place = r.place;
						control.Width = (int)r.vDouble;
						return new MethodReturn(place);
					}
					else
						return new MethodReturn(place,control.Width.ToString(),0);

				case "height":
					if (assign)
					{
						r = RunCode(place,false,true,ref locals);
						place = r.place;
						control.Height = (int)r.vDouble;
						return new MethodReturn(place);
					}
					else
						return new MethodReturn(place,control.Height.ToString(),0);

				case "left":
					if (assign)
					{
						r = RunCode(place,false,true,ref locals);
						place = r.place;
						control.Left = (int)r.vDouble;
						return new MethodReturn(place);
					}
					else
						return new MethodReturn(place,control.Left.ToString(),0);

				case "top":
					if (assign)
					{
						r = RunCode(place,false,true,ref locals);
						place = r.place;
						control.Top = (int)r.vDouble;
						return new MethodReturn(place);
					}
					else
						return new MethodReturn(place,control.Top.ToString(),0);


				case "visible":
					if (assign)
					{
						r= RunCode(place,true,true,ref locals);
						place = r.place;
						// Accepts "true"/"1" and "false"/"0", and anything else is a syntax error.
						// Reading returns lowercased text, so the result compares equal to the
						// true and false constants.
						if (r.vString == "false"  || r.vString=="0")
						{
							control.Visible=false;
							return new MethodReturn(place);
						}
						else if (r.vString == "true" || r.vString=="1")
						{
							control.Visible=true;
							return new MethodReturn(place);
						}
						else
						{
							ThrowError("Syntax error",place.LineI);
						}
					}
					else
						return new MethodReturn(place,control.Visible.ToString().ToLower(),0);
					break;


				case "enabled":
					if (assign)
					{
						r= RunCode(place,true,true,ref locals);
						place = r.place;
						if (r.vString == "false"  || r.vString=="0")
						{
							control.Enabled=false;
							return new MethodReturn(place);
						}
						else if (r.vString == "true" || r.vString=="1")
						{
							control.Enabled=true;
							return new MethodReturn(place);
						}
						else
						{
							ThrowError("Syntax error",place.LineI);
						}
					}
					else
						return new MethodReturn(place,control.Enabled.ToString().ToLower(),0);
					break;
					

				case "color":
					if (assign)
					{
						
						// The colour is read through GetColor. Reading returns the packed ARGB
						// text, which GetColor's single-value form accepts back.
						control.BackColor = GetColor(ref place,ref locals);
						return new MethodReturn(place);
					}
					else
						return new MethodReturn(place,control.BackColor.ToArgb().ToString(),0);


				case "fontcolor":
					if (assign)
					{
						
						control.ForeColor = GetColor(ref place,ref locals);
						return new MethodReturn(place);
					}
					else
						return new MethodReturn(place,control.ForeColor.ToArgb().ToString(),0);


				case "fontsize":
					if (assign)
					{
						r = RunCode(place,false,true,ref locals);
						place = r.place;
						
						// Only the size changes; the font name and style are kept.
						control.Font = new Font(control.Font.Name, (float)r.vDouble, control.Font.Style); 
						return new MethodReturn(place);
					}
					else
						return new MethodReturn(place,control.Font.Size.ToString(),0);
				


				// An unknown property leaves place where it was.
				default:
					return new MethodReturn(place);
			}
			return new MethodReturn(place);

		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="fmla"></param>
		/// <returns></returns>
		private bool cvrtStringToFormula(string fmla) //always oprates on global ints Num[i], and Opr[i]
		{
			// Turns an arithmetic string into the shared Num/Opr/pMAX/numI state that calcFormula
			// reads. Returns false when the string holds no operator or bracket, so the caller parses
			// it as a plain number. Num[n] holds an operand and the priority of the operator to its
			// right, and Opr[n] holds that operator's code.
			int i,iSign,numOfNUMtype;
			int iSignCurr;
			fmla = fmla.ToLower();
			// The "0+" prefix makes every string start with an operand and an operator, so "5"
			// splits into two parts and a leading sign such as "-5" becomes "0+-5".
			fmla = "0+" + fmla;
			// Negating a bracket becomes a multiplication, so "-(2)" turns into "-1*(2)".
			fmla = fmla.Replace("-(","-1*(");//chance -(# -> -1*(#

			// double.ToString writes "E+" or "E-" for very large or very small values, lowercased
			// above. Each becomes a one-character operator so the split keeps the exponent:
			// "1.5e+3" becomes "1.5F3", which calcBinOpr works out as 1.5 times 10 to the 3rd.
			// "mod" likewise becomes "m".
			fmla = fmla.Replace("e+","F"); //fully scientific notation
			fmla = fmla.Replace("e-","f"); 
			fmla = fmla.Replace("mod","m");

			// PRIvBase gives each character a bracket bonus of 4 per nesting level, and the
			// brackets themselves are removed. Removing ")" and stepping i back gives the
			// character before it the outer level. An operator reads its bonus from the character
			// just before it, so in "(3+4)*2" the "*" is not raised. 4 is above the highest
			// operator priority, 3, so anything one bracket deeper always runs first.
			int[] PRIvBase = new int[fmla.Length];
			iSign=fmla.IndexOf("(");
			if (iSign>-1)
			{
				iSignCurr=4; 
				
				fmla = fmla.Remove(iSign,1);
				PRIvBase[iSign] = iSignCurr;
				for(i=iSign;i <= fmla.Length-1;i++)
				{
					if (fmla[i] == '(')
					{
						iSignCurr += 4;
						fmla = fmla.Remove(i,1);
						i--;
					}
					else if (fmla[i] == ')')
					{
						iSignCurr -= 4;
						fmla = fmla.Remove(i,1);
						i--;
					}
					PRIvBase[i] = iSignCurr;
				}
			}

			// Splitting on the operator characters leaves the operands in order.
			string[] fmlaSplit = fmla.Split(new char[] {'+','-','*','/','f','F','m','^'});
			numOfNUMtype = fmlaSplit.GetLength(0);
			// Two parts means only the "+" added above, so the caller's text had no operator. With
			// brackets, as in "(5)", the caller can't parse its text, so "0+5" is worked out here.
			if (numOfNUMtype == 2 && iSign == -1)
			{
				return false;
			}

			
			// Index 0 of Num is never used, so an owned value of 0 means "not merged yet", and
			// operands are numbered from 1.
			Num = new NUMtype[numOfNUMtype + 1];
			iSign=-1;
			oprI=0;
			numI=0;
			for (i=0;i<numOfNUMtype -1; i++)
			{
				string part = fmlaSplit[i];
				// Two operators in a row leave an empty part. For "2*-3" the parts are
				// "0","2","","3"; iSign is still on "*", so fmla[iSign+1] is "-" and the next part
				// becomes "-3". iSign does not move, since the sign now belongs to that part.
				if (part.Length == 0)
				{ //fix :joining e+/- and +/-
					fmlaSplit[i+1]=fmla[iSign+1]+fmlaSplit[i+1];
					continue;
				}
				numI++;
				// Moves iSign past this operand to the operator that follows it.
				iSign += part.Length + 1;
				Num[numI].val = double.Parse(part);
				Opr[numI] = CvrtOprToInt(fmla[iSign]);
				// Priority is the bracket bonus of the character before the operator plus the
				// operator's own priority, and pMAX records the highest value seen.
				Num[numI].pri = PRIvBase[iSign-1] + calcPRI(Opr[numI]);
				if (Num[numI].pri > pMAX)
				{
					pMAX = Num[numI].pri;
				}
			}
			// The last operand has no operator to its right, and calcFormula never reads its
			// priority. Opr has 40 slots with index 0 unused, so a formula can hold at most 39
			// operators, counting the added "+".
			oprI=numI;
			numI++;
			Num[numI].val = double.Parse(fmlaSplit[i]);
			Num[numI].pri = PRIvBase[iSign-1];
			return true;
		}


		private double calcFormula() //always oprates on global ints Num[i], Opr[i], pMAX, oprI, numI
		{
			int k,i;
			double ansD =0;
			// Works from priority pMAX down to 0, and left to right within a level, so "2^3^2"
			// gives 64. For "0+2*(3+4)" the priorities are 0, 1 and 4: 3+4 gives 7, then 2*7 gives
			// 14, then 0+14 gives 14. Every merge flows leftward, so Num[1] ends up holding the
			// total.
			for (k=pMAX;k>=0;k--)
			{
				for(i=1;i<=numI-1;i++)
				{
					if (Num[i].pri == k)
					{
							calcBinOpr(i,Opr[i],i+1);
							// The right operand is marked as absorbed into i, so later operators
							// that reach it are redirected to i's chain.
							Num[i+1].owned = i;
							ansD = Num[1].val;
					}
				}
			}
			// pMAX is reset so the next cvrtStringToFormula starts counting from 0.
			pMAX=0;
			return ansD;
		}

		private void calcBinOpr(int a, int opr , int b) //always oprates on global ints Num[i]
		{
			// Follows owned links to the operand that currently holds a merged value. In "0+1*2*3"
			// the first "*" merges operand 3 into operand 2, giving 2; the second "*" starts from
			// operand 3, is redirected to operand 2 and gives 6.
			while (Num[a].owned!=0) //e.g. #1 -> #3 then b=1*2=2
			{
				a=Num[a].owned;
			}

			while (Num[b].owned!=0) //e.g. #1 -> #3 then b=1*2=2
			{
				b=Num[b].owned;
			}
			// Double arithmetic gives infinity or NaN on division by zero instead of throwing.
			switch (opr)
			{
				case 1:
					Num[a].val+=Num[b].val;
					break;
				case 2:
					Num[a].val-=Num[b].val;
					break;
				case 3:
					Num[a].val*=Num[b].val;
					break;
				case 4:
					Num[a].val/=Num[b].val;
					break;
				case 5:
					Num[a].val = Math.Pow(Num[a].val,Num[b].val);
					break;
				case 15:
					Num[a].val*=Math.Pow(10,Num[b].val);
					break;
				case 16:
					Num[a].val*=Math.Pow(10,-Num[b].val);
					break;
				case 17:
					Num[a].val%=Num[b].val;
					break;
			}
		}


		private int CvrtOprToInt(char oprS)  //always oprates on global ints Num[i], and Opr[i]
		{
			// Codes: 1 "+", 2 "-", 3 "*", 4 "/", 5 "^", 15 and 16 the exponent operators, 17 "m".
			// Anything else gives -1.
			switch (oprS)
			{
				case '+':
					return 1;
				case '-':
					return 2;
				case '*':
					return 3;
				case '/':
					return 4;
				case '^':
					return 5;
				case 'F':
					return 15;
				case 'f':
					return 16;
				case 'm':
					return 17;
				default:
					return -1;
			}
		}

		private int calcPRI(int I)  //always oprates on global ints Num[i], and Opr[i]
		{
			// Priorities: "+" and "-" get 0, "*", "/" and "m" get 1, "^" gets 2, and the exponent
			// operators get 3.
			switch (I)
			{
				case 1:
					return 0;
				case 2:
					return 0;
				case 3:
					return 1;
				case 4:
					return 1;
				case 5:
					return 2;
				case 15:
					return 3;
				case 16:
					return 3;
				case 17:
					return 1;
				default:
					return -1;
			}
		}

		/// <summary>
		/// Num is reallocated for each formula; numI is the index of its last operand, and pMAX is
		/// its highest priority.
		/// </summary>
		private NUMtype[] Num;
		private int[] Opr = new int[40];
		int numI;
		int oprI;
		int pMAX=0;


		/// <summary>
		/// Misc
		/// </summary>

		#region Misc

		private const bool MATH = false;
		/// <summary>
		/// Names for RunCode's returnType values: false means numeric, true means text.
		/// </summary>
		private const bool STRING = true;

		//boolean returns
		public bool blnReturnFlag = false;
		/// <summary>
		/// blnReturnFlag makes RunCode unwind to StartSub; exit and quit also end it, and
		/// blnGotoFlag makes StartSub resume at gotoPlace.
		/// </summary>
		public bool blnExitFlag = false;
		public bool blnQuitFlag = false;
		public bool blnGotoFlag = false;
		public Place gotoPlace = new Place();

		/// <summary>
		/// Static, so all runners share one constants table.
		/// </summary>
		public static Hashtable htConstants = new Hashtable();
		public Hashtable htGeneralKW= new Hashtable();
		public Hashtable htKeyWords = new Hashtable();
		public Hashtable htLoops = new Hashtable();

		/// <summary>
		/// Scripts can read this through the "version" constant.
		/// </summary>
		public readonly string VERSION = "1.1";

		/// <summary>
		/// Passed to StartSub when there is no call site, so no arguments are parsed.
		/// </summary>
		public Place nullPlace = new Place();
		public Locals nullLocals = new Locals();
		public string[] nullVars = new string[0];

		#endregion



		
		//
		// all this controls are here, so that we only need one instance class for them.. they only have static variables and functions
		//
		public Controls.Cbutton Cbutton;
		public Controls.CtextBox CtextBox;
		public Controls.Cform Cform;
		public Controls.CCombo CCombo;
		public Controls.CPanel CPanel;
		public Controls.CRadioBtn CRadioBtn;
		public Controls.CCheckBox CCheckBox;
		public Controls.CImage CImage;
		public Controls.CLabel CLabel;		
		public Controls.CTimer CTimer;

		/// <summary>
		/// After a return, StartSub evaluates the sub's result from here, one line in text mode.
		/// </summary>
		public Place ReturnPlace;
		
		public static string b4pDir = "";

		#region General variables
		/// <summary>
		/// Index 0 is null; code lines start at index 1.
		/// </summary>
		public ArrayList lines; //list of lines with code
		/// <summary>
		/// Maps a control name to its WrapControl, and is null after CloseProgram.
		/// </summary>
		public Hashtable htControls; //list of controls


		public Locals globals;

		/// <summary>
		/// Maps a sub name to the boxed Place of its header.
		/// </summary>
		public Hashtable htSubs; //a hash of GOSUBS, points to line v_index in lines
		public Hashtable htLabels; //a hash of goto lables
		private Form1 form1;
		public Telnorel.EnhancedControls.CEnhancedForm mainForm;
		#endregion

		#region i/o streams
		/// <summary>
		/// Values are IStream objects, closed by StartProgram and CloseProgram.
		/// </summary>
		public Hashtable htStreams;
		#endregion

		#region designer   
		/// <summary>
		/// Set by OpenCompiled from the last section of the file, and read by BuildDesigner.
		/// </summary>
		public string designText; //the text string of the designer
		#endregion

		#region constants

		
		
		public Hashtable htSharedProperties = new Hashtable();

		#endregion
	}

}
