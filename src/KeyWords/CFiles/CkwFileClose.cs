/*
 * Closes the stream stored under the name given in brackets, removes it from the runner's
 * htStreams table and then forces a garbage collection.
 */
using System;
using System.Collections.Generic;


namespace Telnorel.KeyWords.CFiles
{
    public class CkwFileClose : CkeyWords
    {
        public CkwFileClose(CRunner CRunner)
            : base(CRunner)
        { }

        public override MethodReturn Method(Place place, ref Locals locals)
        {
            place.WordI++;
            string ident = CRunner.nextWord(true,ref place).Value;
            place.WordI++;
            ((IStream)CRunner.htStreams[ident]).Close();
            // Removing the entry frees the name for a later FileOpen.
            CRunner.htStreams.Remove(ident);
            GC.Collect();
            return new MethodReturn(place);
        }
    }
}
