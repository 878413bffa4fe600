/*
 * Drives two forms through their controls. The first test runs the scan-folder browser on a
 * temporary folder and checks which files it lists at two age limits, the preview path and the
 * files it returns once one row is checked. The second test feeds a ProgressForm through both of
 * its interfaces and checks the caption, the label, the bars and the Stop and Close buttons. It
 * also checks how NeedToStop, RefreshStep and Abort behave.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Utils.UI;
using Xunit;
using DbProgress = DBMapper.IProgress;

namespace Utils.Tests
{
    public class FormsTests
    {
        [Fact]
        public void ScanFolderBrowser_ListsRecentScansAndGivesTheCheckedOnes()
        {
            // A unique folder keeps parallel runs from seeing each other's files.
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "scans-" + Guid.NewGuid())).FullName;
            var scan = Path.Combine(folder, "new.png");
            // A real PNG, so the picture box can load it as a preview.
            using (var image = new Bitmap(8, 8)) image.Save(scan);
            File.WriteAllText(Path.Combine(folder, "old.txt"), "old");
            // Two hours old, so the default age limit leaves it out while the 300-minute limit
            // takes it in.
            File.SetLastWriteTime(Path.Combine(folder, "old.txt"), DateTime.Now.AddHours(-2));
            File.WriteAllText(Path.Combine(folder, ".hidden"), "hidden");
            // Not listed under either limit.
            File.SetAttributes(Path.Combine(folder, ".hidden"), FileAttributes.Hidden);
            // The browser reads its folders from this static dictionary, so the finally block
            // clears it again.
            NetworkFile.Folders["Scans"] = folder;
            string[] recent = null, older = null;
            string preview = null, ignored = null;
            var browser = new ScanFolderBrowser();
            Func<Form, DataGridView> rows = form => Ui.Find<DataGridView>(form, "gv");
            // Rows are sorted as "folder/title" so the checks do not depend on row order.
            Func<Form, string[]> titles = form => rows(form).Rows.Cast<DataGridViewRow>().Select(r => r.Cells["cFolder"].Value + "/" + r.Cells["cTitle"].Value).OrderBy(t => t).ToArray();

            try
            {
                Ui.Run(() => browser.ShowDialog(),
                    Ui.On<ScanFolderBrowser>(form =>
                    {
                        recent = titles(form);
                        Ui.Find<Button>(form, "button1").PerformClick();
                    }),
                    Ui.On<ScanFolderBrowser>(form =>
                    {
                        // With nothing checked, button1 is expected to leave DialogResult at None.
                        ignored = form.DialogResult.ToString();
                        Ui.Find<NumericUpDown>(form, "udMinutes").Value = 300;
                        older = titles(form);
                        var row = rows(form).Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["cTitle"].Value == "new.png");
                        // Making a row current sets the preview picture to that file's full path.
                        rows(form).CurrentCell = row.Cells["cTitle"];
                        preview = Ui.Find<PictureBox>(form, "pic").ImageLocation;
                        // After a row is checked, button1 closes the form with OK and Files gives
                        // the checked paths.
                        row.Cells["cCheck"].Value = true;
                        Ui.Find<Button>(form, "button1").PerformClick();
                    }));
            }
            finally
            {
                NetworkFile.Folders.Clear();
                Directory.Delete(folder, true);
            }

            Assert.Equal(new[] { "Scans/new.png" }, recent);
            Assert.Equal("None", ignored);
            Assert.Equal(new[] { "Scans/new.png", "Scans/old.txt" }, older);
            Assert.Equal(scan, preview);
            Assert.Equal(DialogResult.OK, browser.DialogResult);
            Assert.Equal(new[] { scan }, browser.Files);
        }

        [Fact]
        public void ProgressForm_ShowsProgressAndStopsOnce()
        {
            using (var form = new ProgressForm())
            {
                form.Show();
                IProgressForm window = form;
                DbProgress progress = form;
                var stop = Ui.Find<Button>(form, "btnStop");
                var close = Ui.Find<Button>(form, "btnClose");
                var text = Ui.Find<Label>(form, "lblTitle");

                // Start enables Stop and disables Close.
                window.Start();
                // SetTitle and SetText format their arguments into the caption and the label.
                window.SetTitle("Copy {0}", 3);
                window.SetText("file {0}", "a.txt");
                progress.Range(0, 10);
                progress.Progress(4);
                Assert.Equal("Copy 3", form.Text);
                Assert.Equal("file a.txt", text.Text);
                Assert.Equal(4, Ui.Find<ProgressBar>(form, "pbProgress").Value);
                Assert.True(stop.Enabled);
                Assert.False(close.Enabled);

                // NeedToStop reports a Stop click once; reading it again gives false.
                Assert.False(progress.NeedToStop);
                stop.PerformClick();
                Assert.True(progress.NeedToStop);
                Assert.False(progress.NeedToStop);

                // The sub-progress bar shows only after SubProgress is set to true.
                window.SubProgress = true;
                window.SetSubRange(0, 5);
                window.SetSubProgress(2);
                Assert.True(Ui.Find<ProgressBar>(form, "subProgress").Visible);
                Assert.Equal(2, Ui.Find<ProgressBar>(form, "subProgress").Value);

                // With RefreshStep 5, the message sent at progress 5 appears, but the one sent at
                // 6 does not reach the label.
                form.RefreshStep = 5;
                progress.Progress(5);
                // Braces are kept as they are, so Message and Title do not format their text.
                progress.Message("{five}");
                progress.Progress(6);
                progress.Message("six");
                Assert.Equal("{five}", text.Text);

                progress.Title("Done {all}");
                // Reaching the range maximum disables Stop and enables Close.
                progress.Progress(10);
                Assert.Equal("Done {all}", form.Text);
                Assert.False(stop.Enabled);
                Assert.True(close.Enabled);
                // Abort returns true and hides the form.
                Assert.True(progress.Abort());
                Assert.False(form.Visible);
            }
        }
    }
}
