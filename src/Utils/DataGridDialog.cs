/*
 * Shows an IDataGrid in a modal WinForms grid and passes user actions back to it. Open wires a new
 * dialog to the data object, shows it modally, then detaches the handlers and disposes the dialog.
 * Init subscribes to the data object's events before calling its Init, so columns can be built
 * from OnInit; the Load event then calls Bind, and cell text arrives through OnCellBound. Clicks,
 * double-clicks and toolbar buttons call into the data object, and NewItemModeChanged swaps which
 * toolbar buttons are shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Utils
{
    public partial class DataGridDialog : Form
    {
        IDataGrid data_;

        /// <summary>
        /// Private, so outside code gets a dialog through Open.
        /// </summary>
        DataGridDialog()
        {
            InitializeComponent();
        }

        public static void Open<T>(DataGrid<T> data) where T: new()
        {
            DataGridDialog dlg = new DataGridDialog();
            dlg.Init(data);
            dlg.Text = data.Title;

            dlg.ShowDialog();
            // The closed dialog stops listening, so the grid can be opened again.
            data.NewItemModeChanged -= dlg.data__NewItemModeChanged;
            data.OnCellBound -= dlg.data__OnCellBound;
            data.OnInit -= dlg.data__OnInit;
            dlg.Dispose();
        }

        public void Init(IDataGrid data)
        {
            data_ = data;
            
            // Handlers are attached before data_.Init() so that an OnInit raised during Init
            // reaches data__OnInit and builds the columns.
            data_.NewItemModeChanged += new DataGridEvent(data__NewItemModeChanged);
            data_.OnCellBound += new DataGridCellBound(data__OnCellBound);
            data_.OnInit += new DataGridInit(data__OnInit);

            data_.ItemIndex = new DataGridViewItemIndex(grid);
            data_.Init();
        }

        void data__OnInit(List<DataGridColumn> columns)
        {
            grid.AutoGenerateColumns = false;

            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.AllowUserToOrderColumns = false;
            grid.ReadOnly = true;
            grid.AutoSize = true;

            DataGridViewTextBoxColumn c;
            foreach (DataGridColumn col in columns)
            {
                c = new DataGridViewTextBoxColumn();
                c.Name = col.Property.Property.Name;
                // Required columns get a star before their caption, e.g. caption "Name" with
                // IsNotNull becomes "*Name"; the Tag keeps the DataGridColumn for later lookups.
                c.HeaderText = (col.IsNotNull ? "*" : "") + col.Caption;
                c.Tag = col;
                
                grid.Columns.Add(c);
            }

            grid.CellMouseDoubleClick += new DataGridViewCellMouseEventHandler(grid_CellMouseDoubleClick);
            grid.CellMouseClick += new DataGridViewCellMouseEventHandler(grid_CellMouseClick);
        }

        void grid_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            int row = e.RowIndex;
            int col = e.ColumnIndex;

            // Row index is -1 on the header row, so only data rows get the menu; the pending item
            // in new-item mode gets no Delete option.
            if (row >= 0 && e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                object o = data_.GetItem(row);
                if ( data_.IsNewItemMode && o == data_.NewItem) return;

                ContextMenu menu = new ContextMenu();
                MenuItem menuItem = menu.MenuItems.Add("Delete");
                menuItem.Click += new EventHandler(menuItem_Click);
                // The row is kept in the Tag so menuItem_Click can find which item to delete.
                menuItem.Tag = row;

                Rectangle rect = grid.GetCellDisplayRectangle(col, row, false);
                menu.Show(grid, new Point(rect.X, rect.Y));
            }
        }

        void menuItem_Click(object sender, EventArgs e)
        {
            string error = string.Empty;

            int row = (int)(sender as MenuItem).Tag;
            object o = data_.GetItem(row);
            // On failure Delete fills error through the ref argument, and that text is shown to
            // the user.
            if (!data_.Delete(o, ref error))
            {
                MessageBox.Show(error);
            }
        }

        void grid_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            int row = e.RowIndex;
            int col = e.ColumnIndex;
            
            // Both indices are -1 on headers, so only a left double-click on a data cell asks the
            // data object to edit that cell.
            if (col >= 0 && row >= 0 && e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                object o = data_.GetItem(row);                
                data_.EditCell(o, col);
            }
        }

        void data__OnCellBound(object item, int columnIndex, object value, string displayedValue)
        {
            // The row comes from the item's index and the cell shows the displayed text, not the
            // raw value.
            grid[columnIndex, data_.GetIndex(item)].Value = displayedValue;
        }

        void data__NewItemModeChanged()
        {
            // In new-item mode only Save and Cancel are visible; otherwise only Add new.
            tbCancelItem.Visible = data_.IsNewItemMode;
            tbSaveItem.Visible = data_.IsNewItemMode;
            tbNewItem.Visible = !data_.IsNewItemMode;
        }

        private void DataGridDialog_Load(object sender, EventArgs e)
        {                        
            // Binding waits for Load, after Init has built the columns that OnCellBound writes
            // into.
            data_.Bind();
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            data_.CreateNewItem();
        }

        private void toolStripButton2_Click_1(object sender, EventArgs e)
        {            
            string err= string.Empty;
            if ( !data_.SaveNewItem(ref err) ) MessageBox.Show(err);
        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            data_.CancelNewItem();
        }
    }
}
