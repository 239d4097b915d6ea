/*
 * Evaluates an expression as text and writes it, followed by a line break, to the writer opened
 * under the given connection name.
 */
using System.IO;
namespace Telnorel.KeyWords.CFiles
{
    public class CkwFileWrite : CkeyWords
    {
        public CkwFileWrite(CRunner CRunner)
            : base(CRunner)
        { }

        public override MethodReturn Method(Place place, ref Locals locals)
        {
            place.WordI++;
            string ident = CRunner.nextWord(true,ref place).Value;
            place.WordI++;
            RunReturn ret = CRunner.RunCode(place, true,true ,ref locals);
            place = ret.place;
            place.WordI++;

            // The entry must be the writer that FileOpen stores for mode 1.
            StreamWriter sw = (StreamWriter)CRunner.htStreams[ident];
            sw.WriteLine(ret.vString);

            return new MethodReturn(place);
        }
    }
}
