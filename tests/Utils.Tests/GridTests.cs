/*
 * Tests the grid model on parcels with five columns that use different editors. Some tests go
 * through the modal DataGridDialog and ValueEditorDialog; others call EditCell, the new-item
 * methods and Delete on a grid bound to a DataGridView of its own. The bound cell texts are
 * collected through OnCellBound. Handlers that throw make the grid refuse an update or a delete
 * and report the exception's message. The last test checks the two-way item-to-row index by
 * itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DBMapper;
using Xunit;

namespace Utils.Tests
{
    /// <summary>
    /// Weight is nullable so that an empty edit can clear it.
    /// </summary>
    public class Parcel
    {
        public string Name { get; set; }
        public int Size { get; set; }
        public string Priority { get; set; }
        public string Tags { get; set; }
        public int? Weight { get; set; }
    }

    public class GridTests
    {
        /// <summary>
        /// Without a caption, the property name serves as the caption.
        /// </summary>
        static DataGridColumn Column(string property, string caption = null)
        {
            return new DataGridColumn(new MappedProperty(typeof(Parcel).GetProperty(property))) { Caption = caption ?? property };
        }

        /// <summary>
        /// The tests refer to columns by their position here: 0 Name (required), 1 Size (titled
        /// combo), 2 Priority (value list), 3 Tags (multi-select with values from LoadValues) and 4
        /// Weight (plain text).
        /// </summary>
        static DataGrid<Parcel> Parcels(params Parcel[] items)
        {
            var data = new DataGrid<Parcel>() { Title = "Parcels" };
            data.Items.AddRange(items);
            data.Columns.Add(Column("Name"));
            data.Columns[0].IsNotNull = true;
            data.Columns.Add(Column("Size"));
            data.Columns[1].ValuesEditorType = DataGridValuesEditorType.ComboboxDialog;
            data.Columns[1].ValuesWithTitle = new[] { new KeyValuePair<object, string>(1, "Small"), new KeyValuePair<object, string>(2, "Large") };
            data.Columns.Add(Column("Priority"));
            data.Columns[2].Values = new object[] { "Low", "High" };
            data.Columns.Add(Column("Tags"));
            data.Columns[3].ValuesEditorType = DataGridValuesEditorType.MultiSelect;
            data.Columns[3].LoadValues = () => new object[] { "fragile", "heavy", "urgent" };
            data.Columns.Add(Column("Weight"));
            return data;
        }

        /// <summary>
        /// A grid bound to a view of its own, as the dialog binds it; shown keeps the bound texts
        /// </summary>
        static DataGrid<Parcel> Bound(Dictionary<string, string> shown, params Parcel[] items)
        {
            var data = Parcels(items);
            // Keys are built from the item's Name at bind time, so a renamed item is stored under
            // its new name.
            data.OnCellBound += (item, col, value, text) => shown[((Parcel)item).Name + "." + data.Columns[col].Caption] = text;
            data.ItemIndex = new DataGridViewItemIndex(new DataGridView() { ColumnCount = 5 });
            data.Bind();
            return data;
        }

        static void DoubleClick(DataGridDialog dlg, int col, int row)
        {
            // The event arguments give the column index first and then the row, as a left-button
            // double click.
            Ui.Raise(Ui.Find<DataGridView>(dlg, "grid"), "OnCellMouseDoubleClick",
                new DataGridViewCellMouseEventArgs(col, row, 0, 0, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0)));
        }

        static void Click(DataGridDialog dlg, string button)
        {
            Ui.Find<ToolStrip>(dlg, "toolStrip1").Items[button].PerformClick();
        }

        /// <summary>
        /// In ValueEditorDialog the AcceptButton carries DialogResult.OK, so clicking it keeps the
        /// edit.
        /// </summary>
        static void Ok(Form dlg)
        {
            ((Button)dlg.AcceptButton).PerformClick();
        }

        [Fact]
        public void Open_EditsByEachEditorAndAddsANewItem()
        {
            var books = new Parcel() { Name = "Books", Size = 1, Priority = "Low", Tags = "fragile" };
            var data = Parcels(books);
            var updated = new List<object>();
            var saved = new List<object>();
            data.OnItemUpdate += item => updated.Add(item);
            data.OnItemSave += item => saved.Add(item);
            string[] headers = null, shown = null, combo = null, toggles = null;

            Ui.Run(() => DataGridDialog.Open(data),
                Ui.On<DataGridDialog>(dlg =>
                {
                    var grid = Ui.Find<DataGridView>(dlg, "grid");
                    headers = grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText).ToArray();
                    // Double-clicking Priority opens no dialog: it moves the value from Low to
                    // High. The next dialog that opens is the Size combo.
                    DoubleClick(dlg, 2, 0);
                    DoubleClick(dlg, 1, 0);
                }),
                Ui.On<ValueEditorDialog>(dlg =>
                {
                    var list = Ui.Find<ComboBox>(dlg, "cbValue");
                    // The list shows the titles, and its text shows the title of the current value
                    // 1, Small.
                    combo = list.Items.Cast<string>().Concat(new[] { list.Text }).ToArray();
                    // Index 1 stores the value behind Large, which is 2.
                    list.SelectedIndex = 1;
                    Ok(dlg);
                }),
                Ui.On<DataGridDialog>(dlg => DoubleClick(dlg, 3, 0)),
                Ui.On<ValueEditorDialog>(dlg =>
                {
                    // The toggles follow the column's value order and are pressed for the values
                    // already in Tags.
                    var buttons = dlg.Controls.Find("editors", true)[0].Controls.Cast<CheckBox>().ToArray();
                    toggles = buttons.Select(b => b.Text + "=" + b.Checked).ToArray();
                    // Pressing urgent stores "fragile;urgent", with the values joined by ";" in
                    // value order.
                    buttons[2].Checked = true;
                    Ok(dlg);
                }),
                Ui.On<DataGridDialog>(dlg => { Click(dlg, "tbNewItem"); DoubleClick(dlg, 0, 1); }),
                Ui.On<ValueEditorDialog>(dlg => { Ui.Find<TextBox>(dlg, "tbValue").Text = "Desk"; Ok(dlg); }),
                Ui.On<DataGridDialog>(dlg =>
                {
                    Click(dlg, "tbSaveItem");
                    var grid = Ui.Find<DataGridView>(dlg, "grid");
                    // Cell texts are read row by row. The new item shows Size 0 and empty texts
                    // for its null values.
                    shown = grid.Rows.Cast<DataGridViewRow>().SelectMany(r => r.Cells.Cast<DataGridViewCell>().Select(c => (string)c.Value)).ToArray();
                    dlg.Close();
                }));

            // The required column's header is marked with a leading "*".
            Assert.Equal(new[] { "*Name", "Size", "Priority", "Tags", "Weight" }, headers);
            Assert.Equal(new[] { "Small", "Large", "Small" }, combo);
            Assert.Equal(new[] { "fragile=True", "heavy=False", "urgent=False" }, toggles);
            Assert.Equal(new[] { "Books", "Large", "High", "fragile;urgent", "", "Desk", "0", "", "", "" }, shown);
            Assert.Equal(2, books.Size);
            // One update for each edit of Books; editing the new item fires only OnItemSave.
            Assert.Equal(new object[] { books, books, books }, updated);
            Assert.Equal("Desk", Assert.Single(saved).GetType().GetProperty("Name").GetValue(saved[0]));
            Assert.Equal(new[] { "Books", "Desk" }, data.Items.Select(p => p.Name));

            // Cancelling a new item leaves the list at two items.
            Ui.Run(() => DataGridDialog.Open(data), Ui.On<DataGridDialog>(dlg => { Click(dlg, "tbNewItem"); Click(dlg, "tbCancelItem"); dlg.Close(); }));
            Assert.Equal(2, data.Items.Count);
        }

        [Fact]
        public void Bind_ShowsConvertedFormattedTitledAndEmptyValues()
        {
            var shown = new Dictionary<string, string>();
            var data = Parcels();
            // The converter receives both the value and the column's Format, giving "<Lamp!>".
            data.Columns[0].ToStringConverter = (value, format) => "<" + value + format + ">";
            data.Columns[0].Format = "!";
            // Weight 7 with Format "000" shows as "007".
            data.Columns[4].Format = "000";
            data.Items.Add(new Parcel() { Name = "Lamp", Size = 3, Tags = "heavy;urgent", Weight = 7 });
            data.Columns[3].ValuesWithTitle = new[] { new KeyValuePair<object, string>("heavy", "Heavy"), new KeyValuePair<object, string>("urgent", "Urgent") };
            data.OnCellBound += (item, col, value, text) => shown[data.Columns[col].Caption] = text;
            data.ItemIndex = new DataGridViewItemIndex(new DataGridView() { ColumnCount = 5 });
            data.Bind();

            Assert.Equal("<Lamp!>", shown["Name"]);
            // Size 3 has no title, so its raw value is shown.
            Assert.Equal("3", shown["Size"]);
            Assert.Equal("", shown["Priority"]);
            // Each part of a multi-value is replaced by its title.
            Assert.Equal("Heavy;Urgent", shown["Tags"]);
            Assert.Equal("007", shown["Weight"]);
        }

        [Fact]
        public void EditCell_SwitchByClickWrapsRound()
        {
            var shown = new Dictionary<string, string>();
            var lamp = new Parcel() { Name = "Lamp", Priority = "High" };
            var data = Bound(shown, lamp);

            // A value-list column without a dialog editor steps to the next value and wraps round:
            // High becomes Low, then High again.
            data.EditCell(lamp, 2);
            Assert.Equal("Low", lamp.Priority);
            data.EditCell(lamp, 2);
            Assert.Equal("High", shown["Lamp.Priority"]);
        }

        [Fact]
        public void EditCell_TextIsMaskedEncryptedOrConverted()
        {
            var shown = new Dictionary<string, string>();
            var lamp = new Parcel() { Name = "Lamp", Weight = 7 };
            var data = Bound(shown, lamp);
            // With a mask set, the editor is a masked box that starts with the current Name.
            data.Columns[0].Mask = "LLLL";
            data.Columns[2].Values = null;
            // Without values, Priority gets a text editor, and the typed text is stored after
            // OneWayEncrypt.
            data.Columns[2].OneWayEncrypt = text => "#" + text;
            string masked = null, error = null;

            Ui.Run(() =>
                {
                    data.EditCell(lamp, 0);
                    data.EditCell(lamp, 2);
                    // "12" is stored. Then "heavy" cannot convert, so an error message appears and
                    // Weight stays 12. Finally the empty text sets Weight to null.
                    data.EditCell(lamp, 4);
                    data.EditCell(lamp, 4);
                    data.EditCell(lamp, 4);
                },
                Ui.On<ValueEditorDialog>(dlg => { var box = Ui.Find<MaskedTextBox>(dlg, "tbValue"); masked = box.Mask + "=" + box.Text; box.Text = "Desk"; Ok(dlg); }),
                Ui.On<ValueEditorDialog>(dlg => { Ui.Find<TextBox>(dlg, "tbValue").Text = "top"; Ok(dlg); }),
                Ui.On<ValueEditorDialog>(dlg => { Ui.Find<TextBox>(dlg, "tbValue").Text = "12"; Ok(dlg); }),
                Ui.On<ValueEditorDialog>(dlg => { Ui.Find<TextBox>(dlg, "tbValue").Text = "heavy"; Ok(dlg); }),
                Ui.Message(text => error = text),
                Ui.On<ValueEditorDialog>(dlg => { Ui.Find<TextBox>(dlg, "tbValue").Text = ""; Ok(dlg); }));

            Assert.Equal("LLLL=Lamp", masked);
            Assert.Equal("Desk", lamp.Name);
            Assert.Equal("#top", lamp.Priority);
            Assert.False(string.IsNullOrEmpty(error));
            Assert.Null(lamp.Weight);
            // The key uses "Desk" because the first edit renamed the item.
            Assert.Equal("", shown["Desk.Weight"]);
        }

        [Fact]
        public void EditCell_CancelOrARefusingHandlerLeavesTheItem()
        {
            var shown = new Dictionary<string, string>();
            var lamp = new Parcel() { Name = "Lamp", Size = 2, Tags = "heavy" };
            var data = Bound(shown, lamp);
            // The handler refuses only once the name has become Desk. The rename is then undone
            // and its message is shown.
            data.OnItemUpdate += item => { if (lamp.Name == "Desk") throw new Exception("read only"); };
            string error = null;

            Ui.Run(() =>
                {
                    // Cancel leaves the value unchanged even though a different index was
                    // selected.
                    data.EditCell(lamp, 1);
                    data.EditCell(lamp, 3);
                    data.EditCell(lamp, 0);
                },
                Ui.On<ValueEditorDialog>(dlg => { Ui.Find<ComboBox>(dlg, "cbValue").SelectedIndex = 0; dlg.CancelButton.PerformClick(); }),
                Ui.On<ValueEditorDialog>(dlg => { dlg.Controls.Find("editors", true)[0].Controls.Cast<CheckBox>().First().Checked = true; dlg.CancelButton.PerformClick(); }),
                Ui.On<ValueEditorDialog>(dlg => { Ui.Find<TextBox>(dlg, "tbValue").Text = "Desk"; Ok(dlg); }),
                Ui.Message(text => error = text));

            Assert.Equal(2, lamp.Size);
            Assert.Equal("heavy", lamp.Tags);
            Assert.Equal("Lamp", lamp.Name);
            Assert.Equal("read only", error);
        }

        [Fact]
        public void NewItem_SaveRefusesAnEmptyRequiredColumnAndCancelDropsIt()
        {
            var shown = new Dictionary<string, string>();
            var data = Bound(shown);
            // The default is applied when the new item is created.
            data.Columns[2].SetDefaultValue = () => "Low";
            int modeChanges = 0;
            data.NewItemModeChanged += () => modeChanges++;
            string error = null;

            data.CreateNewItem();
            var created = (Parcel)data.NewItem;
            Assert.Equal("Low", created.Priority);
            // Save fails while the required Name is empty; the item stays in new-item mode and
            // keeps row 0.
            Assert.False(data.SaveNewItem(ref error));
            Assert.Contains("Name", error);
            Assert.True(data.IsNewItemMode);
            Assert.Equal(0, data.GetIndex(created));

            // Cancel removes the item from Items and from the index.
            data.CancelNewItem();
            Assert.False(data.IsNewItemMode);
            Assert.Empty(data.Items);
            Assert.Throws<KeyNotFoundException>(() => data.GetIndex(created));
            // One change on entering new-item mode and one on leaving it.
            Assert.Equal(2, modeChanges);
        }

        [Fact]
        public void Delete_RemovesTheItemUnlessTheHandlerRefuses()
        {
            var shown = new Dictionary<string, string>();
            var lamp = new Parcel() { Name = "Lamp" };
            var desk = new Parcel() { Name = "Desk" };
            var data = Bound(shown, lamp, desk);
            // Only desk is refused, and the error carries the handler's message.
            data.OnItemDelete += item => { if (item == desk) throw new Exception("in use"); };
            string error = null;

            Assert.False(data.Delete(desk, ref error));
            Assert.Equal("in use", error);
            Assert.True(data.Delete(lamp, ref error));
            Assert.Equal(new[] { desk }, data.Items);
            // Removing lamp moves desk up to row 0 in both directions of the index.
            Assert.Equal(0, data.GetIndex(desk));
            Assert.Same(desk, data.GetItem(0));
        }

        [Fact]
        public void ItemIndex_LinksItemsAndRowsBothWays()
        {
            // With no user-added row, the row count equals the number of items.
            var grid = new DataGridView() { ColumnCount = 1, AllowUserToAddRows = false };
            var index = new DataGridViewItemIndex(grid);
            index.Add("a");
            index.Add("b");
            index.Add("c");
            Assert.Equal(1, index.GetIndex("b"));
            Assert.Equal("c", index.GetItem(2));

            // Deleting "a" moves each later item up one row.
            index.Delete("a");
            Assert.Equal(1, index.GetIndex("c"));
            Assert.Equal(2, grid.Rows.Count);
            Assert.Throws<KeyNotFoundException>(() => index.GetIndex("a"));

            // Clear removes every row and every lookup.
            index.Clear();
            Assert.Equal(0, grid.Rows.Count);
            Assert.Throws<KeyNotFoundException>(() => index.GetIndex("b"));
        }
    }
}
