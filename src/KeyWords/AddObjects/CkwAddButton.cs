/*
 * Runs the AddButton statement through the runner's button handler and passes on only the place
 * where parsing stopped.
 */
namespace Telnorel.KeyWords.AddObjects {
    public class CkwAddButton : CkeyWords {
        public CkwAddButton(CRunner CRunner) : base(CRunner) { }

        public override MethodReturn Method(Place place, ref Locals locals) {
            return new MethodReturn(CRunner.Cbutton.addButton(place, ref locals).place);
        }
    }
}
