using System.Drawing;
using System.Windows.Forms;

namespace OfficeImageExtractor
{
    /// <summary>
    /// Small window that shows the current task and its progress.
    /// </summary>
    public class ProgressDisplay : Form
    {
        Label taskLabel = new Label();
        ProgressBar progressBar = new ProgressBar();

        public ProgressDisplay()
        {
            Text = "Office Image Extractor";
            ClientSize = new Size(320, 64);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            taskLabel.SetBounds(8, 8, 304, 20);
            progressBar.SetBounds(8, 32, 304, 20);
            progressBar.Step = 1;
            Controls.Add(taskLabel);
            Controls.Add(progressBar);
        }

        /// <summary>
        /// Shows the task that is running.
        /// </summary>
        public void SetProgressDisplayTask(string task)
        {
            taskLabel.Text = task;
        }

        public int ProgressBarMinimum
        {
            get
            {
                return progressBar.Minimum;
            }
            set
            {
                progressBar.Minimum = value;
            }
        }

        public int ProgressBarMaximum
        {
            get
            {
                return progressBar.Maximum;
            }
            set
            {
                progressBar.Maximum = value;
            }
        }

        /// <summary>
        /// Advances the bar by one step.
        /// </summary>
        public void ProgressBarPerformStep()
        {
            progressBar.PerformStep();
        }

        /// <summary>
        /// Puts the bar back to its minimum.
        /// </summary>
        public void InitializeProgress()
        {
            progressBar.Value = progressBar.Minimum;
        }
    }
}
