// Stand-in for the maker's "Obrefen.Dgp.UiCs" UI helper library (not in the tree): builds and shows
// the standard folder browser dialog.
using System;
using System.Windows.Forms;

namespace Obrefen.Dgp.UiCs
{
    public static class DialogFactory
    {
        /// <summary>
        /// A folder browser rooted at root, opened on selectedPath, with description above the tree.
        /// </summary>
        public static FolderBrowserDialog BrowserDialogFactory(Environment.SpecialFolder root, string selectedPath, bool showNewFolderButton, string description)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            dialog.RootFolder = root;
            dialog.SelectedPath = selectedPath;
            dialog.ShowNewFolderButton = showNewFolderButton;
            dialog.Description = description;
            return dialog;
        }
    }

    public static class DialogBehavior
    {
        /// <summary>
        /// Shows the dialog; the chosen path, or null when the user cancels.
        /// </summary>
        public static string DisplayFolderBrowserDialog(FolderBrowserDialog dialog)
        {
            return dialog.ShowDialog() == DialogResult.OK ? dialog.SelectedPath : null;
        }
    }
}
