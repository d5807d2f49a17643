/*
 * Shows a message and a read-only activation code, takes an authorization code from the user and,
 * on button click, saves it to Serial.txt and closes.
 */
using System.Windows.Forms;
using System.IO;

namespace SyncTimeBRADALIA_Agent
{
    public partial class ActivationForm : Form
    {
        public ActivationForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only this overload wires the button, so a form built with the parameterless constructor
        /// does nothing on click.
        /// </summary>
        public ActivationForm(string mesaage, string code):this()
        {
            MessageLabel.Text = mesaage;
            ActivationTextBox.Text = code;
            ActivationButton.Click += (o, e) => Activation();
        }

        private void Activation()
        {
            // The path is relative, so the file lands in the current working directory, and an
            // existing file is overwritten.
            using (StreamWriter sw = new StreamWriter("Serial.txt"))
            {
                sw.WriteLine(AuthorizationTextBox.Text);
            }
            Close();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
