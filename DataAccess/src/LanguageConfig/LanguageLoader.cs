/*
 * Loads the user's language settings and starts the single-instance desktop application. The
 * loader takes a language name from the SQLite data access object and builds a file path from it.
 * It falls back to a default name when no such file exists, reads the file's whole text, and
 * deserializes that text into an LngInfo object. The launcher holds a named mutex, shows the
 * language dialog and then the main form, or shows a message if another instance already holds the
 * mutex.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace LanguageConfig
{
    internal partial class LanguageLoader
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static EDMPro.Common.LngInfo LoadLanguage()
        {
            // Runs the full chain ReadLanguageText, ReadLanguageFile, GetEntryValue and the file
            // helpers, so each call rereads the database and the file. If the text is not
            // well-formed for LngInfo, XmlSerializer.Deserialize throws InvalidOperationException.
            System.IO.StringReader languageReader = new System.IO.StringReader((string)ReadLanguageText());
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(EDMPro.Common.LngInfo));
            return (EDMPro.Common.LngInfo)Deserialize(serializer, languageReader);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string ReadLanguageFile()
        {
            DataAccess.SqliteDataAccess dataAccess = new DataAccess.SqliteDataAccess();
            // If GetFirstString returns null, string.Concat treats it as empty. The built path
            // then holds no language name and will usually fail the existence check below.
            string languageName = (string)GetEntryValue(dataAccess);
            if (!FileExists(ConcatPaths(GetStartupPath(), Resources.ResourceLookup.GetString(3872), languageName, Resources.ResourceLookup.GetString(3886))))
            {
                // Only the chosen name is checked for existence. The fallback path is opened
                // without a check, so a missing default file makes File.OpenText throw
                // FileNotFoundException.
                languageName = Resources.ResourceLookup.GetString(3076);
            }
            System.IO.StreamReader fileReader = (System.IO.StreamReader)OpenText(ConcatPaths(GetStartupPath(), Resources.ResourceLookup.GetString(3872), languageName, Resources.ResourceLookup.GetString(3886)));
            string languageText = (string)ReadToEnd(fileReader);
            CloseReader(fileReader);
            return languageText;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public LanguageLoader()
        {
            // Host initialization runs before the per-instance setup is applied to this object.
            InitializeHost();
            InitializeInstance(this);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ReadLanguageText()
        {
            return ReadLanguageFile();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object Deserialize(object serializer, object reader) => ((System.Xml.Serialization.XmlSerializer)serializer).Deserialize((System.IO.TextReader)reader);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetEntryValue(object dataAccess) => ((DataAccess.SqliteDataAccess)dataAccess).GetFirstString();

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetStartupPath()
        {
            return System.Windows.Forms.Application.StartupPath;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ConcatPaths(object first, object second, object third, object fourth)
        {
            // Joins the parts with no separator added, so the resource strings and the startup
            // path must already carry any separators the path needs.
            return string.Concat((string)first, (string)second, (string)third, (string)fourth);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool FileExists(object path)
        {
            return System.IO.File.Exists((string)path);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object OpenText(object path)
        {
            return System.IO.File.OpenText((string)path);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ReadToEnd(object reader) => ((System.IO.TextReader)reader).ReadToEnd();

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CloseReader(object reader) => ((System.IO.TextReader)reader).Close();

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InitializeHost()
        {
            Protector.StartupInitializer.Initialize();
        }
    }
}
namespace AppStartup
{
    internal static class AppLauncher
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [STAThread]
        private static void Main()
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            // This must run before any window is created, which is why it comes ahead of the
            // dialog and the form.
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            Protector.StartupInitializer.Initialize();
            bool createdNew;
            // Asks to own the named mutex at once. createdNew is false when another process
            // already created a mutex with this name, and that second launch only shows the
            // message below.
            System.Threading.Mutex instanceMutex = new System.Threading.Mutex(true, Resources.ResourceLookup.GetString(3898), out createdNew);
            if (createdNew)
            {
                EDMPro.Verify.LngChoose languageDialog = new EDMPro.Verify.LngChoose();
                // The dialog is modal and its result is ignored, so the main form always opens
                // after it closes.
                languageDialog.ShowDialog();
                System.Windows.Forms.Application.Run(new EDMPro.Verify.MainForm());
                // Keeps the mutex reachable until Application.Run returns. Without it, the mutex
                // could be garbage-collected while the form is open, and another instance would no
                // longer be blocked.
                GC.KeepAlive(instanceMutex);
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(Resources.ResourceLookup.GetString(3916));
            }
        }
    }
}
