/*
 * Lists the language files on Load and, when OK is pressed, passes the selected name to
 * SqliteDataAccess.ExecuteNamedCommand and closes. The click handler only reads names that Load
 * put in the list, and both handlers show any error in a message box instead of throwing.
 */
using System;
using System.IO;
using System.Windows.Forms;
using LanguageConfig;
using Resources;

namespace EDMPro.Verify
{
    /// <summary>
    /// Offers the languages that LanguageLoader can load and stores the one chosen.
    /// </summary>
    public class LngChoose : Form
    {
        private readonly ListBox languageList = new ListBox { Dock = DockStyle.Fill };
        private readonly Button okButton = new Button { Dock = DockStyle.Bottom, Text = "OK" };

        public LngChoose()
        {
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(languageList);
            Controls.Add(okButton);
            AcceptButton = okButton;
            okButton.Click += OkButton_Click;
            Load += LngChoose_Load;
        }

        /// <summary>
        /// The language files lie in the folder that LanguageLoader reads, each named by its
        /// language and the fixed suffix.
        /// </summary>
        private void LngChoose_Load(object sender, EventArgs e)
        {
            try
            {
                string folder = (string)LanguageLoader.GetStartupPath() + ResourceLookup.GetString(3872);
                string suffix = ResourceLookup.GetString(3886);
                // The name is the path with the folder prefix and the suffix cut off, so folder +
                // "en" + suffix gives "en". This relies on GetFiles returning paths that start
                // with folder as given.
                foreach (string file in Directory.GetFiles(folder, "*" + suffix))
                    languageList.Items.Add(file.Substring(folder.Length, file.Length - folder.Length - suffix.Length));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (languageList.SelectedItem != null)
                    new DataAccess.SqliteDataAccess().ExecuteNamedCommand((string)languageList.SelectedItem);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            // Close runs even with no selection or after a failed command, so the form never stays
            // open after OK.
            Close();
        }
    }
}
