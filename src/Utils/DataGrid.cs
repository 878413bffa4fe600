/*
 * Shows a list of objects as rows of columns and edits them in place. Bind clears ItemIndex, then
 * adds each item and raises OnCellBound once per column with the value and its display text.
 * EditCell, Delete and the new-item methods change an item, then rebind or drop its row. Row
 * lookups go through ItemIndex, which must be set before Bind or CreateNewItem. A new item lives
 * only in the index until SaveNewItem adds it to Items.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Linq;
using Utils.Service;

namespace Utils
{
    /// <summary>
    /// Делегат получения соединения с базой данных
    /// </summary>
    /// <returns>Соединение</returns>
    public delegate IDbConnection GetConnectionMethod();
    /// <summary>
    /// Делегат получения ячейки для привязки
    /// </summary>
    /// <param name="item">Данные</param>
    /// <param name="columnIndex">Индекс столбца</param>
    /// <param name="value">Значение</param>
    /// <param name="displayedValue">Отображаемое на форме значение</param>
    public delegate void DataGridCellBound(object item, int columnIndex, object value, string displayedValue);
    /// <summary>
    /// Делегат инициализации столбцов
    /// </summary>
    /// <param name="columns">Коллекция столбцов</param>
    public delegate void DataGridInit(List<DataGridColumn> columns);
    /// <summary>
    /// Делегат шаблонных событий без параметров
    /// </summary>
    public delegate void DataGridEvent();
    /// <summary>
    /// Делегат шаблонных событий манипулирования записями
    /// </summary>
    /// <param name="item">Модифицируемый объект</param>
    public delegate void DataGridItemEvent(object item);

    /// <summary>
    /// Все методы индекса в одном интерфейсе
    /// </summary>
    public interface IDataGridItemIndex
    {
        int GetIndex(object item);
        object GetItem(int index);
        void Delete(object item);
        void Clear();
        void Add(object item);
    }
    /// <summary>
    /// What DataGridDialog asks of the data it shows
    /// </summary>
    public interface IDataGrid
    {
        event DataGridEvent NewItemModeChanged;
        event DataGridCellBound OnCellBound;
        event DataGridInit OnInit;

        IDataGridItemIndex ItemIndex { get; set; }
        bool IsNewItemMode { get; }
        object NewItem { get; }

        void Init();
        void Bind();
        object GetItem(int index);
        int GetIndex(object item);
        void EditCell(object item, int columnIndex);
        bool Delete(object item, ref string error);
        void CreateNewItem();
        bool SaveNewItem(ref string error);
        void CancelNewItem();
    }

    /// <summary>
    /// Items of T shown in columns, one row an item. OnItemSave, OnItemUpdate and OnItemDelete are
    /// raised before the grid takes the change in; a handler that throws refuses it.
    /// </summary>
    public class DataGrid<T> : IDataGrid where T : new()
    {
        public event DataGridEvent NewItemModeChanged;
        public event DataGridCellBound OnCellBound;
        public event DataGridInit OnInit;
        public event DataGridItemEvent OnItemSave;
        public event DataGridItemEvent OnItemUpdate;
        public event DataGridItemEvent OnItemDelete;

        public string Title { get; set; }
        public List<T> Items { get; set; } = new List<T>();
        public List<DataGridColumn> Columns { get; set; } = new List<DataGridColumn>();

        public IDataGridItemIndex ItemIndex { get; set; }
        public bool IsNewItemMode { get; private set; }
        public object NewItem { get; private set; }

        public void Init()
        {
            // Handlers fill or change Columns here; with no handler the column list stays as it
            // was set.
            OnInit?.Invoke(Columns);
        }

        public void Bind()
        {
            // Clearing first means a second Bind rebuilds the rows instead of adding them twice.
            ItemIndex.Clear();
            foreach (T item in Items) AddRow(item);
        }

        public object GetItem(int index)
        {
            return ItemIndex.GetItem(index);
        }

        public int GetIndex(object item)
        {
            return ItemIndex.GetIndex(item);
        }

        void AddRow(object item)
        {
            // The item enters the index before its cells are bound, so an OnCellBound handler can
            // already look up its row.
            ItemIndex.Add(item);
            for (int i = 0; i < Columns.Count; i++) BindCell(item, i);
        }

        void BindCell(object item, int columnIndex)
        {
            var col = Columns[columnIndex];
            // The value is read by reflection, so the column's property must belong to the item's
            // type.
            object value = col.Property.Property.GetValue(item);
            OnCellBound?.Invoke(item, columnIndex, value, DisplayText(col, value));
        }

        static KeyValuePair<object, string>[] Titles(DataGridColumn col)
        {
            // Fixed pairs take precedence, and the loader is asked only when ValuesWithTitle is
            // null, on every call. A null result means the column has no titled values.
            return col.ValuesWithTitle ?? col.LoadValuesWithTitle?.Invoke();
        }

        static string TitleOf(KeyValuePair<object, string>[] titles, object value)
        {
            foreach (var t in titles)
                if (Equals(t.Key, value) || Convert.ToString(t.Key) == Convert.ToString(value)) return t.Value;
            return Convert.ToString(value);
        }

        /// <summary>
        /// The text a cell shows for the value
        /// </summary>
        static string DisplayText(DataGridColumn col, object value)
        {
            // A converter overrides titles and Format.
            if (col.ToStringConverter != null) return col.ToStringConverter(value, col.Format);
            var titles = Titles(col);
            if (titles != null && value != null && col.ValuesEditorType == DataGridValuesEditorType.MultiSelect)
                return string.Join(col.MultiSelectDelimeter, Parts(col, value).Select(p => TitleOf(titles, p)));
            if (titles != null) return TitleOf(titles, value);
            // Format applies only to IFormattable values such as numbers and dates, using the
            // current culture.
            if (col.Format != null && value is IFormattable) return ((IFormattable)value).ToString(col.Format, null);
            return Convert.ToString(value);
        }

        static string[] Parts(DataGridColumn col, object value)
        {
            // Empty pieces are dropped, so "1;;3" gives two parts, and null or "" gives none.
            return Convert.ToString(value).Split(new string[] { col.MultiSelectDelimeter }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Edits the cell by the column's values editor, or by text where it has no values
        /// </summary>
        public void EditCell(object item, int columnIndex)
        {
            var col = Columns[columnIndex];
            var property = col.Property.Property;
            object old = property.GetValue(item);
            var titles = Titles(col);
            // Choices come from the titled keys when present, otherwise from Values or LoadValues;
            // null values means free text entry.
            object[] values = titles != null ? titles.Select(t => t.Key).ToArray() : col.Values ?? col.LoadValues?.Invoke();
            string[] names = values == null ? null : titles != null ? titles.Select(t => t.Value).ToArray() : values.Select(v => Convert.ToString(v)).ToArray();
            object value;
            string text = Convert.ToString(old);

            if (values == null)
            {
                // Cancelling the dialog returns before anything is changed.
                if (!ValueEditorDialog.EditText(col.Caption, col.Mask, ref text)) return;
                value = text;
            }
            else if (col.ValuesEditorType == DataGridValuesEditorType.SwitchByClick)
            {
                // Cycles to the next value and wraps around. With {A,B,C}, B gives C and C gives
                // A; a current value not in the list gives IndexOf -1, so A.
                value = values[(Array.IndexOf(values, old) + 1) % values.Length];
            }
            else if (col.ValuesEditorType == DataGridValuesEditorType.ComboboxDialog)
            {
                int index = Array.IndexOf(values, old);
                if (!ValueEditorDialog.Choose(col.Caption, names, ref index)) return;
                value = values[index];
            }
            else
            {
                var parts = Parts(col, old);
                // A choice starts pressed when its text is among the current value's parts. The
                // saved value joins the pressed keys, not their titles, in list order.
                bool[] pressed = values.Select(v => parts.Contains(Convert.ToString(v))).ToArray();
                if (!ValueEditorDialog.MultiSelect(col.Caption, names, pressed)) return;
                value = string.Join(col.MultiSelectDelimeter, values.Where((v, i) => pressed[i]));
            }

            // Conversion and update run inside WithMessage.Run, so a failure shows as a message
            // box instead of propagating.
            WithMessage.Run(() =>
            {
                if (values == null)
                    value = col.OneWayEncrypt != null ? col.OneWayEncrypt(text) : ToPropertyType(text, property.PropertyType);
                property.SetValue(item, value);
                try
                {
                    // The pending new item is not reported as updated; it reaches handlers through
                    // OnItemSave instead.
                    if (!(IsNewItemMode && item == NewItem)) OnItemUpdate?.Invoke(item);
                }
                catch
                {
                    // When a handler refuses the change, the old value is put back before the
                    // exception is rethrown to Run.
                    property.SetValue(item, old);
                    throw;
                }
            });
            // Runs whether or not the edit succeeded, redrawing the cell from whatever the
            // property now holds.
            BindCell(item, columnIndex);
        }

        /// <summary>
        /// Empty text gives null where the type allows it
        /// </summary>
        static object ToPropertyType(string text, Type type)
        {
            var underlying = Nullable.GetUnderlyingType(type);
            // "" gives null for int? and string but goes on to ChangeType for int, which throws.
            // Other text is converted with the current culture.
            if (text == "" && (underlying != null || !type.IsValueType)) return null;
            return Convert.ChangeType(text, underlying ?? type);
        }

        /// <summary>
        /// False with the handler's message where it refuses the change
        /// </summary>
        static bool Raise(DataGridItemEvent handler, object item, ref string error)
        {
            try
            {
                // No handler counts as consent.
                handler?.Invoke(item);
                return true;
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return false;
            }
        }

        public bool Delete(object item, ref string error)
        {
            // A refused delete returns false with the handler's message and leaves Items and the
            // index unchanged.
            if (!Raise(OnItemDelete, item, ref error)) return false;
            Items.Remove((T)item);
            ItemIndex.Delete(item);
            return true;
        }

        public void CreateNewItem()
        {
            NewItem = new T();
            foreach (var col in Columns)
                if (col.SetDefaultValue != null) col.Property.Property.SetValue(NewItem, col.SetDefaultValue());
            AddRow(NewItem);
            SetNewItemMode(true);
        }

        public bool SaveNewItem(ref string error)
        {
            foreach (var col in Columns)
            {
                // A required column fails when its value is null or its text is empty. The first
                // such column, in Columns order, sets the error.
                if (col.IsNotNull && string.IsNullOrEmpty(Convert.ToString(col.Property.Property.GetValue(NewItem))))
                {
                    error = col.Caption + " must be filled";
                    return false;
                }
            }
            if (!Raise(OnItemSave, NewItem, ref error)) return false;
            // The item joins Items only after the checks and OnItemSave pass; its row has been in
            // the index since CreateNewItem.
            Items.Add((T)NewItem);
            SetNewItemMode(false);
            return true;
        }

        public void CancelNewItem()
        {
            // The item was never added to Items, so removing its row is enough.
            ItemIndex.Delete(NewItem);
            SetNewItemMode(false);
        }

        void SetNewItemMode(bool on)
        {
            IsNewItemMode = on;
            // NewItem is cleared before NewItemModeChanged fires, so handlers see both properties
            // already updated.
            if (!on) NewItem = null;
            NewItemModeChanged?.Invoke();
        }
    }
}
