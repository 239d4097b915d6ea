/*
 * Runs the AddPanel statement through the runner's panel handler and passes on only the place
 * where parsing stopped.
 */
namespace Telnorel.KeyWords.AddObjects {
    public class CkwAddPanel : CkeyWords {
        public CkwAddPanel(CRunner CRunner) : base(CRunner) { }

        public override MethodReturn Method(Place place, ref Locals locals) {
            return new MethodReturn(CRunner.CPanel.addPanel(place, ref locals).place);
        }
    }
}
