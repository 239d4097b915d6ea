/*
 * Opens a file under a connection name and stores its reader or writer in htStreams, where the
 * other file keywords find it by that name. After the name come a file-name expression resolved
 * against b4pDir and a mode word: 0 reads, 1 writes, and ", cappend" after 1 appends.
 */
using System.IO;
using Telnorel;
namespace Telnorel.KeyWords.CFiles
{
    public class CkwFileOpen : CkeyWords
    {
        public CkwFileOpen(CRunner CRunner)
            : base(CRunner)
        { }

        public override MethodReturn Method(Place place, ref Locals locals)
        {
            place.WordI++;
            RunReturn ret;
            string ident, fileName;
            Word word = CRunner.nextWord(true,ref place);
            if (word.wordType != Word.WordType.Variable)
            {
                CRunner.ThrowError("Invalid Connection Name.",place.LineI);
            }
            ident = word.Value;
            // A stream opened under a name in use could be neither stored nor closed.
            if (CRunner.htStreams.Contains(ident))
            {
                CRunner.ThrowError("Connection " + ident + " is already open.",place.LineI);
            }
            place.WordI++;
            ret = CRunner.RunCode(place,true,true,ref locals);
                place = ret.place;
                fileName = ret.vString;
            place.WordI++;
            // The mode is a single literal word, not an evaluated expression.
            string mode = CRunner.nextWord(true,ref place).Value;
            if (mode == "0")
            {
                CStreamReader sr = new CStreamReader(Path.Combine(CRunner.b4pDir, fileName));
                CRunner.htStreams.Add(ident, sr);
                // Steps onto the closing word; in mode 1 the nextWord call below lands there
                // itself when no option follows.
                place.WordI++;
            }
            else if (mode == "1")
            {
                bool cAppend = false;
                if (CRunner.nextWord(true, ref place).Value == ",")
                {
                    // Any word after the comma is consumed, but only "cappend" turns on appending.
                    if (CRunner.nextWord(true, ref place).Value == "cappend")
                    {
                        cAppend = true;
                    }
                    place.WordI++;
                }
                // Only writing checks that b4pDir is set.
                if (CRunner.b4pDir == "")
                {
                    CRunner.ThrowError("Source Code must be saved before using FileOpen.", place.LineI);
                }
                CStreamWriter sw = new CStreamWriter(Path.Combine(CRunner.b4pDir, fileName), cAppend);
                CRunner.htStreams.Add(ident, sw);
            }
      
            return new MethodReturn(place);
        }
    }
}
