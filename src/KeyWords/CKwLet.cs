/*
 * Assigns the text value of the expression after "=" to a variable or to an element of a global
 * array, writing to the first scope that already holds the name.
 */
using System;

namespace Telnorel.KeyWords
{
    public class CkwLet:CkeyWords
    {
        public CkwLet(CRunner CRunner)
            : base(CRunner)
        { }

        public override MethodReturn Method(Place place, ref Locals locals)
        {
            Word ident = CRunner.nextWord(true,ref place);
            string vname = ident.Value;
            string sval;
            bool isArray = false;
            int ArrayI = 0;
            ident = CRunner.nextWord(true,ref place);
            // An index in brackets makes this an array element; the index is evaluated as a number
            // and truncated, so 2.9 selects element 2.
            if (ident.Value == "(")
            {
                isArray = true;
                RunReturn ret2 = CRunner.RunCode(place, false, true, ref locals);
                place = ret2.place;
                ArrayI = (int)ret2.vDouble;
                place.WordI++;
                ident = CRunner.nextWord(true,ref place);
            }
            if (ident.Value != "=")
            {
                throw new Exception("Syntax Error");
            }
            RunReturn ret=CRunner.RunCode(place,true, true,ref locals);
            place = ret.place;
            sval = ret.vString;
            if (isArray == true)
            {
                ((string[])CRunner.globals.Arrays[vname])[ArrayI] = sval;
            }
            else if (locals.Reg.Contains(vname))
            {
                // The current scope is tried before globals, so a local of the same name hides the
                // global.
                locals.Reg[vname] = sval;
            }
            else if (CRunner.globals.Reg.Contains(vname))
            {
                CRunner.globals.Reg[vname] = sval;
            }
            else
            {
                // A name found in neither scope is created in the current one.
                locals.Reg.Add(vname, sval);
            }
            return new MethodReturn(place);
        }
    }
}
