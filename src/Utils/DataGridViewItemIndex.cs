/*
 * Keeps grid rows in step with the objects they show. Each added item gets a new row that holds it
 * in Tag, and a dictionary maps the item back to that row. Positions are read from the row itself,
 * so they stay correct after other rows are removed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Utils
{
    public class DataGridViewItemIndex : IDataGridItemIndex
    {
        private DataGridView grid_;
        private Dictionary<object, DataGridViewRow> rows_ = new Dictionary<object, DataGridViewRow>();

        public DataGridViewItemIndex(DataGridView grid)
        {
            this.grid_ = grid;
        }

        public void Add(object item)
        {
            var ind = grid_.Rows.Add();
            grid_.Rows[ind].Tag = item;
            rows_[item] = grid_.Rows[ind];
        }

        public void Clear()
        {
            rows_.Clear();
            grid_.Rows.Clear();
        }

        /// <summary>
        /// An item that was never added, or was already deleted, throws from the dictionary lookup.
        /// </summary>
        public int GetIndex(object item)
        {
            return rows_[item].Index;
        }

        public object GetItem(int rowIndex)
        {
            return grid_.Rows[rowIndex].Tag;
        }

        public void Delete(object item)
        {
            var ind = GetIndex(item);
            rows_.Remove(item);
            grid_.Rows.RemoveAt(ind);
        }
    }
}
