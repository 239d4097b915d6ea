/*
 * Declares comma-separated names: a plain name becomes an empty-string variable in the current
 * scope, and a name followed by a bracketed size becomes a global string array.
 */
using System;

namespace Telnorel.KeyWords
{
    public class CkwDim : CkeyWords
    {
        public CkwDim(CRunner CRunner)
            : base(CRunner)
        { }

        public override MethodReturn Method(Place place, ref Locals locals)
        {
            while (true)
            {
                Word vName = CRunner.nextWord(true,ref place);
                string sName = vName.Value;
                // A name ending the line is the last declaration.
                if (!CRunner.CheckNextWord(place))
                {
                    locals.Reg.Add(sName, "");
                    break;
                }
                if (CRunner.nextWord(true,ref place).Value == ",")
                {
                    locals.Reg.Add(sName, "");
                }
                else
                {
                    if (locals.Equals(CRunner.globals))
                    {
                        // The size is one literal word parsed as an integer, not an evaluated
                        // expression; "b(10)" gives ten null elements, b(0) to b(9).
                        int i = int.Parse((CRunner.nextWord(true,ref place)).Value);
                        string[] array = new string[i];
                        locals.Arrays.Add(sName, array);
                        place.WordI++;
                        if (!CRunner.CheckNextWord(place))
                        {
                            break;
                        }
                        // Steps onto the comma before the next name.
                        place.WordI++;
                    }
                    else
                    {
                        throw new Exception("Arrays can be declared only as global variables.");
                    }
                }
            }
            return new MethodReturn(place);
        }
    }
}
