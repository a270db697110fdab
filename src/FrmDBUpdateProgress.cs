/*
 * Shows a borderless progress form whose constructor fills the bar in 60 ms steps on the calling
 * thread, blocking it about four seconds, and then disposes the form.
 */
using System.Windows.Forms;
using System.Threading;

namespace Moses
{
    public partial class FrmDBUpdateProgress : FrmBase
    {
        public FrmDBUpdateProgress()
        {
            InitializeComponent();

            this.Show();

            progressBar1.Step = 1;
            progressBar1.Maximum = 40;
            progressBar1.Minimum = 1;

            for (int i = 1; i < 50; i += 1)
            {
                progressBar1.PerformStep();
                this.Refresh();
                Thread.Sleep(60);
            }

            Thread.Sleep(1000);
            this.Dispose();
        }
    }
}
