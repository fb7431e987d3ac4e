// Stand-in for the KZ host's ChooseFolderDialog (TelnoVik.KZ.Controls): the folder chooser. Headless: it answers the
// folder named by the environment variable KZ_CHOOSE_FOLDER when set, else the start folder, else the current folder.
using System;
using System.IO;

namespace TelnoVik.KZ.Controls
{
    public class ChooseFolderDialog
    {
        private readonly string _initialDirectory;

        public ChooseFolderDialog(string initialDirectory)
        {
            _initialDirectory = initialDirectory;
        }

        public string Title { get; set; }
        /// <summary>The caption inside the dialog.</summary>
        public string InnerTitle { get; set; }
        /// <summary>The chosen folder, once ShowDialog has answered true.</summary>
        public string FilePath { get; private set; }

        /// <summary>Makes the active window the dialog's owner (headless: there is none).</summary>
        public void SetActiveWindowAsOwner()
        {
        }

        public bool? ShowDialog()
        {
            var chosen = Environment.GetEnvironmentVariable("KZ_CHOOSE_FOLDER");
            if (string.IsNullOrWhiteSpace(chosen))
                chosen = string.IsNullOrWhiteSpace(_initialDirectory) ? Directory.GetCurrentDirectory() : _initialDirectory;
            FilePath = chosen;
            Console.WriteLine("[Выбор папки] " + (string.IsNullOrEmpty(InnerTitle) ? Title : InnerTitle) + Environment.NewLine + "  -> " + FilePath);
            return true;
        }
    }
}
