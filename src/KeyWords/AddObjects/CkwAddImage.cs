/*
 * Runs the AddImage statement through the runner's image handler and passes on only the place
 * parsing reached.
 */
namespace Telnorel.KeyWords.AddObjects {
	public class CkwAddImage : CkeyWords {
        public CkwAddImage(CRunner CRunner) : base(CRunner) { }

        public override MethodReturn Method(Place place, ref Locals locals) {
            return new MethodReturn(CRunner.CImage.addImage(place, ref locals).place);
		}
	}
}
