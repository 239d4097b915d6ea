/*
 * Runs the AddLabel statement through the runner's label handler and passes on only the place
 * where parsing stopped.
 */
namespace Telnorel.KeyWords.AddObjects {
    public class CkwAddLabel : CkeyWords {
        public CkwAddLabel(CRunner CRunner) : base(CRunner) { }

        public override MethodReturn Method(Place place, ref Locals locals) {
            return new MethodReturn(CRunner.CLabel.addLabel(place, ref locals).place);
        }
    }
}
