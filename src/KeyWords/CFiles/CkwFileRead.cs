/*
 * Reads one line from the reader stored under the given connection name and returns it as text.
 */
using System.IO;
namespace Telnorel.KeyWords.CFiles
{
    public class CkwFileRead : CkeyWords
    {
        public CkwFileRead(CRunner CRunner)
            : base(CRunner)
        { }

        public override MethodReturn Method(Place place, ref Locals locals)
        {
            place.WordI++;
            string ident = CRunner.nextWord(true,ref place).Value;
            place.WordI++;
            StreamReader sr = (StreamReader)(CRunner.htStreams[ident]);
            string l = (sr.ReadLine());
            // At end of file ReadLine gives null, which is returned as the text "@eof@".
            if (l == null)
            {
                l = "@eof@";
            }
            return new MethodReturn(place, l, 0);
        }
    }
}
