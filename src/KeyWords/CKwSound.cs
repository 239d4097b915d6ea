/*
 * Plays a sound file whose name, evaluated as text inside brackets, is resolved against the
 * runner's b4pDir folder.
 */
using System.IO;
namespace Telnorel.KeyWords
{
     public class CkwSound : CkeyWords
    {
         public CkwSound(CRunner CRunner)
            : base(CRunner)
        { }

         public override MethodReturn Method(Place place, ref Locals locals)
        {
            Word w = CRunner.nextWord(true,ref place);
            if (w.Value != "(")
            {
                CRunner.ThrowError("Missing \"(\"",place.LineI);
            }
            RunReturn ret = CRunner.RunCode(place,true, true,ref locals);
            place = ret.place;
            place.WordI++;
            // Path.Combine returns a rooted file name unchanged, so an absolute path ignores
            // b4pDir.
            Sound s = new Sound(Path.Combine(CRunner.b4pDir, ret.vString));
            s.Play();
            return new MethodReturn(place);
        }
    }
}
