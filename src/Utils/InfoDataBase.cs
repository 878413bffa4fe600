/*
 * Declares the kinds of value editors DataGrid chooses between, and a dictionary-backed record
 * read and written by member name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Utils.UI;

namespace Utils
{
    public enum DataGridValuesEditorType
    {
        SwitchByClick, ComboboxDialog, MultiSelect
    }

    public interface IRecord
    {
        object get(string member);
        void set(string member, object value);
        string[] keys();
    }

    /// <summary>
    /// A record of named values.
    /// </summary>
    public class Record : Dictionary<string, object>, IRecord
    {
        public object get(string member)
        {
            object value;
            // A missing member reads as null, the same as one stored as null.
            return TryGetValue(member, out value) ? value : null;
        }

        public void set(string member, object value)
        {
            // The indexer adds or overwrites, so setting a member twice keeps the last value.
            this[member] = value;
        }

        public string[] keys()
        {
            return Keys.ToArray();
        }
    }
}
