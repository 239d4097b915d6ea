/*
 * Runs the AddRadioBtn statement through the runner's radio button handler and passes on only the
 * place where parsing stopped.
 */
namespace Telnorel.KeyWords.AddObjects {
    public class CkwAddRadioBtn : CkeyWords {
        public CkwAddRadioBtn(CRunner CRunner) : base(CRunner) { }

        public override MethodReturn Method(Place place, ref Locals locals) {
            return new MethodReturn(CRunner.CRadioBtn.addRadioBtn(place, ref locals).place);
        }
    }
}
