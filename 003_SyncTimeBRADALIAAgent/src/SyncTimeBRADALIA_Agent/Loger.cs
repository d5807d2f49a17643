/*
 * Shows a LogClass's Strings in a read-only, non-wrapping text box and keeps it current.
 * SetLogSource moves the PropertyChanged handler from the old source to the new one and copies the
 * text at once. Closing the form passes null, which only detaches the handler.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace SyncTimeBRADALIA_Agent
{
    /// <summary>
    /// Окно просмотра лога: показывает LogClass.Strings (последние 500 строк log.txt).
    /// </summary>
    public class Loger : Form
    {
        public RichTextBox richTextBox;
        private LogClass _logSource;

        public Loger()
        {
            InitializeComponent();
            FormClosed += (o, e) => SetLogSource(null);
        }

        /// <summary>
        /// Источник строк лога. LogClass меняется из потока таймера, поэтому текст
        /// передается в поток окна через BeginInvoke.
        /// </summary>
        public void SetLogSource(LogClass logSource)
        {
            if (_logSource != null)
                _logSource.PropertyChanged -= LogSourceChanged;
            _logSource = logSource;
            if (_logSource == null)
                return;
            _logSource.PropertyChanged += LogSourceChanged;
            richTextBox.Text = _logSource.Strings;
        }

        private void LogSourceChanged(object sender, PropertyChangedEventArgs e)
        {
            // A change that arrives before the handle exists or after disposal is dropped, because
            // BeginInvoke needs a live handle. The text reaches the box again on the next change
            // or the next SetLogSource call.
            if (IsDisposed || !IsHandleCreated)
                return;
            string text = ((LogClass)sender).Strings;
            BeginInvoke((MethodInvoker)(() => richTextBox.Text = text));
        }

        private void InitializeComponent()
        {
            this.richTextBox = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // richTextBox
            // 
            this.richTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBox.Name = "richTextBox";
            this.richTextBox.ReadOnly = true;
            this.richTextBox.WordWrap = false;
            // 
            // Loger
            // 
            this.ClientSize = new System.Drawing.Size(700, 400);
            this.Controls.Add(this.richTextBox);
            this.Name = "Loger";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Лог SyncTimeBRADALIA";
            this.ResumeLayout(false);
        }
    }
}
