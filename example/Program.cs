/*
 * Builds a two-item grid of parcels and gives each of its four columns a different editor: a
 * required text column, a combo dialog of titled values, a plain value list and a multi-select. It
 * then shows the grid modally and prints the items once the dialog returns. The dialog edits the
 * items in place, so the printout shows any changes made in it.
 */
using System;
using System.Collections.Generic;
using DBMapper;
using Utils;

// Opens the grid editor on a few parcels and prints them when the dialog closes.
class Parcel
{
    public string Name { get; set; }
    public int Size { get; set; }
    public string Priority { get; set; }
    public string Tags { get; set; }
}

static class Program
{
    /// <summary>
    /// GetProperty returns null for a name the type lacks, and that null is passed on to
    /// MappedProperty unchecked.
    /// </summary>
    static DataGridColumn Column(string property, string caption)
    {
        return new DataGridColumn(new MappedProperty(typeof(Parcel).GetProperty(property))) { Caption = caption };
    }

    /// <summary>
    /// Windows Forms dialogs need a single-threaded apartment on the UI thread.
    /// </summary>
    [STAThread]
    static void Main()
    {
        var grid = new DataGrid<Parcel>() { Title = "Parcels" };
        grid.Items.Add(new Parcel() { Name = "Books", Size = 1, Priority = "Low", Tags = "fragile" });
        grid.Items.Add(new Parcel() { Name = "Lamp", Size = 2, Priority = "High", Tags = "fragile;heavy" });

        grid.Columns.Add(Column("Name", "Name"));
        // Columns are indexed in the order they were added, so each setting has to follow the Add
        // of its column.
        grid.Columns[0].IsNotNull = true;
        grid.Columns.Add(Column("Size", "Size"));
        grid.Columns[1].ValuesEditorType = DataGridValuesEditorType.ComboboxDialog;
        // Size stores 1 or 2, and the editor shows these as Small and Large.
        grid.Columns[1].ValuesWithTitle = new[] { new KeyValuePair<object, string>(1, "Small"), new KeyValuePair<object, string>(2, "Large") };
        grid.Columns.Add(Column("Priority", "Priority"));
        grid.Columns[2].Values = new object[] { "Low", "High" };
        grid.Columns.Add(Column("Tags", "Tags"));
        grid.Columns[3].ValuesEditorType = DataGridValuesEditorType.MultiSelect;
        // Tags holds all chosen values in one string, for example "fragile;heavy".
        grid.Columns[3].Values = new object[] { "fragile", "heavy", "urgent" };

        DataGridDialog.Open(grid);

        foreach (var p in grid.Items)
            Console.WriteLine("{0}\t{1}\t{2}\t{3}", p.Name, p.Size, p.Priority, p.Tags);
    }
}
