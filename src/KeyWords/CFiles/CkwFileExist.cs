/*
 * Evaluates a file name as text, resolves it against the runner's b4pDir folder and returns "true"
 * or "false" for whether that file exists.
 */
using System;
using System.IO;

namespace Telnorel.KeyWords.CFiles
{
    public class CkwFileExist : CkeyWords
    {
        public CkwFileExist(CRunner CRunner)
            : base(CRunner)
        { }

        public override MethodReturn Method(Place place, ref Locals locals)
        {
            place.WordI++;
            RunReturn ret = CRunner.RunCode(place,true,true, ref locals);
            place = ret.place;
            place.WordI++;
            
            // ToLower turns "True"/"False" into lower case; File.Exists gives false, not an error,
            // for a bad path or a directory.
            return new MethodReturn(place, File.Exists(Path.Combine(CRunner.b4pDir, ret.vString)).ToString().ToLower(), 0);
        }
    }
}
