/*
 * Lists the files in each folder of NetworkFile.Folders whose last write falls within the chosen
 * number of minutes, previews a selected image beside the grid, and on Ok returns the full paths
 * of the checked rows through Files. Each row's Tag holds its FileInfo, which the Ok, preview and
 * double-click handlers read back; blocking_ keeps selection events from reloading the preview
 * while Reset rebuilds the grid.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Utils {
    public partial class ScanFolderBrowser : Form {
        List<string> result_ = new List<string>();
        bool blocking_ = false;
        public ScanFolderBrowser() {
            InitializeComponent();
        }

        private void udMinutes_ValueChanged(object sender, EventArgs e) {
            Reset();
        }
        /// <summary>
        /// Runs on load, on Refresh and when the minutes value changes; folders that cannot be read
        /// are skipped silently. Example: with 5 minutes, a file last written 6 minutes ago is left
        /// out.
        /// </summary>
        void Reset() {
            blocking_ = true;
            gv.Rows.Clear();

            FileInfo[] files;
            foreach (var dir in NetworkFile.Folders.Keys) {
                try {
                    // The dictionary key is shown in the Folder column, while its value is the
                    // path scanned.
                    files = new DirectoryInfo(NetworkFile.Folders[dir]).GetFiles();
                    foreach (var file in files) {
                        if (file.Attributes.HasFlag(FileAttributes.Hidden)) continue;
                        if (file.LastWriteTime < DateTime.Now.AddMinutes(-(int)udMinutes.Value)) continue;
                        var id = gv.Rows.Add();
                        gv[cTitle.Index, id].Value = file.Name;
                        gv[cModified.Index, id].Value = DTime.ToMMddyyyyHHmmSS(file.LastWriteTime, "/");
                        gv[cFolder.Index, id].Value = dir;
                        gv.Rows[id].Tag = file;
                    }
                } catch (Exception) { }
            }
            blocking_ = false;

        }
        private void ScanFolderBrowser_Load(object sender, EventArgs e) {
            Reset();
            ResetPicture();

        }

        private void button1_Click(object sender, EventArgs e) {
            foreach (DataGridViewRow row in gv.Rows) {
                var check = row.Cells["cCheck"].Value;
                if (check == null) continue;
                // A null cell value means the box was never toggled; if nothing is checked the
                // dialog stays open.
                if (!Convert.ToBoolean(check)) continue;
                result_.Add((row.Tag as FileInfo).FullName);
            }
            if (result_.Count > 0) {
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
        }
        public string[] Files {
            get {
                return result_.ToArray();
            }
        }

        private void button3_Click(object sender, EventArgs e) {
            Reset();
        }

        private void gv_CurrentCellDirtyStateChanged(object sender, EventArgs e) {
            if (gv.IsCurrentCellDirty) {
                // Committing at once puts a checkbox click into the cell value without the cell
                // losing focus first, so Ok sees it.
                gv.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void gv_SelectionChanged(object sender, EventArgs e) {
            if (blocking_) return;
            ResetPicture();
        }
        void ResetPicture() {
            var row = gv.SelectedCells.Count > 0 ? gv.Rows[gv.SelectedCells[0].RowIndex] : null;
            if (row != null) {
                var file = row.Tag as FileInfo;
                var ext = new string[] { "jpg", "png", "gif", "tiff", "tif" };
                // Extensions are compared without the dot and in lower case, so .JPG matches;
                // other files leave the previous image showing.
                var s_ext = file.Extension.Trim(new char[] { '.' }).ToLower();
                if (ext.Contains(s_ext)) {
                    pic.ImageLocation = file.FullName;                 
                }

            }
        }

        private void gv_MouseDoubleClick(object sender, MouseEventArgs e) {

        }

        private void gv_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e) {
            // Row index -1 is the header row.
            if (e.RowIndex < 0) return;
            var file = gv.Rows[e.RowIndex].Tag as FileInfo;
            if (file != null) {
                System.Diagnostics.Process.Start(file.FullName);
            }
        }
    }
}
