/*
 * Returns everything from the reader's current position to the end of the file opened under the
 * given connection name, or an empty string at end.
 */
using System.IO;
namespace Telnorel.KeyWords.CFiles
{
    public class CkwFileReadToEnd : CkeyWords
    {
        public CkwFileReadToEnd(CRunner CRunner)
            : base(CRunner)
        { }

        public override MethodReturn Method(Place place, ref Locals locals)
        {
            place.WordI++;
            string ident = CRunner.nextWord(true,ref place).Value;
            place.WordI++;
            StreamReader sr = (StreamReader)(CRunner.htStreams[ident]);
            return new MethodReturn(place, sr.ReadToEnd(), 0);
        }
    }
}
