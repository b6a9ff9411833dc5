using StarBurn;

namespace AMBackup3
{
    /// <summary>
    /// Hands the burn engine's progress, in percent, to the form's burn progress bar.
    /// </summary>
    public class CallBack : IProgressCallback
    {
        private AMBackup form;

        public CallBack(AMBackup form)
        {
            this.form = form;
        }

        public void OnProgress(int percent)
        {
            form.ShowProgress(percent);
        }
    }
}
