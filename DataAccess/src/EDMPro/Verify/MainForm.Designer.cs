using System;
using System.Windows.Forms;

namespace EDMPro.Verify
{
    public partial class MainForm
    {
        public MainForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            SetControlName(this, nameof(MainForm));
            SetStartPosition(this, FormStartPosition.CenterScreen);
            AddLoadHandler(this, new EventHandler(MainForm_Load));
            ResumeControlLayout(this, false);
            PerformControlLayout(this);
        }

        /// <summary>
        /// Shows the window in the chosen language; an error is shown and the window stays open.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            try
            {
                Text = LanguageConfig.LanguageLoader.LoadLanguage().MainFormCaption;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
