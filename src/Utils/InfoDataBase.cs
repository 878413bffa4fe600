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
}
