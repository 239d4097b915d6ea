/*
 * Runs the AddCombo statement through the runner's combo handler and passes on only the place
 * where parsing stopped.
 */
namespace Telnorel.KeyWords.AddObjects {
    public class CkwAddCombo : CkeyWords {
        public CkwAddCombo(CRunner CRunner) : base(CRunner) { }

        public override MethodReturn Method(Place place, ref Locals locals) {
            return new MethodReturn(CRunner.CCombo.addCombo(place, ref locals).place);
        }
    }
}
