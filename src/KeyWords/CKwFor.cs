namespace Telnorel.KeyWords
{
    /// <summary>
    /// For v = a To b [Step s] ... Next. The body runs while v &lt;= b (v &gt;= b for a negative
    /// step), and v grows by s, 1 without Step, after each pass.
    /// </summary>
    public class CkwFor : CkeyWords
    {
        public CkwFor(CRunner CRunner)
            : base(CRunner)
        { }

        public override MethodReturn Method(Place place, ref Locals locals)
        {
            Place end = BlockEnd(place);
            string name = CRunner.GetWord(place.LineI, place.WordI + 1).Value;
            // RunCode takes the name after "for" as an assignment, set as Let sets it, and stops
            // at "to".
            RunReturn r = CRunner.RunCode(place, STRING, true, ref locals);
            place = r.place;
            place.WordI++;
            r = CRunner.RunCode(place, MATH, true, ref locals);
            place = r.place;
            double last = r.vDouble;
            double step = 1;
            if (CRunner.CheckNextWord(place)) // "step"
            {
                place.WordI++;
                r = CRunner.RunCode(place, MATH, true, ref locals);
                place = r.place;
                step = r.vDouble;
            }
            // place is at the end of the For line, so GetVar reads the plain variable.
            Place p = place;
            double v = double.Parse(CRunner.GetVar(ref p, ref locals, name));
            while ((step < 0 ? v >= last : v <= last) && RunBody(place, ref locals))
            {
                v = double.Parse(CRunner.GetVar(ref p, ref locals, name)) + step;
                if (locals.Reg.Contains(name))
                    locals.Reg[name] = v.ToString();
                else
                    CRunner.globals.Reg[name] = v.ToString();
            }
            return new MethodReturn(end);
        }
    }
}
