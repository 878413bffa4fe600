/*
 * Holds the settings for one grid column bound to a MappedProperty: a caption, an input mask, a
 * format string, a not-null flag, a fixed or lazily loaded list of allowed values, and optional
 * callbacks for one-way encryption, display conversion and default values. The class only stores
 * these settings and contains no logic, so any ordering or precedence among them is decided by the
 * code that reads them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.Common;
using System.Net.Mail;
using System.Security.Cryptography;
using DBMapper;


namespace Utils
{
    public class DataGridColumn
    {
        // Delegate to call OneWayEncrypt method
        public delegate string OneWayEncryptMethod(string value);

        // Delegate to use this way if column uses decryt value for showing versus behavior of standard DefaultGridCell 
        public delegate string ToStringConvert(object value, string format = null);

        /// <summary>
        /// Takes no arguments, so a default value can be built fresh each time the delegate is
        /// invoked.
        /// </summary>
        public delegate object DefaultValueMethod();

        /// <summary>
        /// Two shapes of allowed values: plain objects, or each value paired with the text to show
        /// for it.
        /// </summary>
        public delegate object[] LoadValuesMethod();
        public delegate KeyValuePair<object, string>[] LoadValuesWithTitleMethod();

        /// <summary>
        /// Set only by the constructor and exposed read-only, so a column stays bound to one
        /// property for its whole life.
        /// </summary>
        private MappedProperty property_;
        private OneWayEncryptMethod oneWayEncrypt = null;
        private ToStringConvert converter = null;
        private DefaultValueMethod setDefaultValueMethod = null; 
        private string caption = null;
        private string mask = null;
        private string format = null;
        private bool isNotNull = false;
        /// <summary>
        /// The fixed lists and the loader delegates are stored independently, and nothing here
        /// keeps them in sync.
        /// </summary>
        private object[] values = null;
        private KeyValuePair<object, string>[] valuesWithTitle = null;
        private LoadValuesMethod loadValuesMethod = null;
        private LoadValuesWithTitleMethod loadValuesWithTitleMethod = null;

        public DataGridValuesEditorType ValuesEditorType = DataGridValuesEditorType.SwitchByClick;
        public string MultiSelectDelimeter = ";"; // For multiselect values editor - symbol by wich string splits by parts to define pressed state of buttons

        /// <summary>
        /// The property is stored as given, with no null check.
        /// </summary>
        public DataGridColumn(MappedProperty property)
        {
            this.property_ = property;
        }

        public OneWayEncryptMethod OneWayEncrypt { get => oneWayEncrypt; set => oneWayEncrypt = value; }
        public ToStringConvert ToStringConverter { get => converter; set => converter = value; }
        public DefaultValueMethod SetDefaultValue { get => setDefaultValueMethod; set => setDefaultValueMethod = value; }
        public string Caption { get => caption; set => caption = value; }
        public MappedProperty Property
        {
            get
            {
                return property_;
            }
        }
         public string Mask { get => mask; set => mask = value; }
        public string Format { get => format; set => format = value; }
        public bool IsNotNull { get => isNotNull; set => isNotNull = value; }
        /// <summary>
        /// Returns the stored array itself, so callers that edit its elements change the column's
        /// list.
        /// </summary>
        public object[] Values { get => values; set => values = value; }
        public KeyValuePair<object, string>[] ValuesWithTitle { get => valuesWithTitle; set => valuesWithTitle = value; }

        public LoadValuesMethod LoadValues { get => loadValuesMethod; set => loadValuesMethod = value; }
        public LoadValuesWithTitleMethod LoadValuesWithTitle { get => loadValuesWithTitleMethod; set => loadValuesWithTitleMethod = value; }
    } 

}
