/*
 * Pairs an integer id with a display name and an optional value, and builds lists of these pairs
 * from flat argument arrays or enum types. Static lookups scan a ComboBox or list in order for the
 * first entry whose id or value matches, and return its position or the item. A miss returns -1 or
 * null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

public class KeyItem
{
    /// <summary>
    /// The uint id is cast to int; in an unchecked context, values above int.MaxValue become
    /// negative.
    /// </summary>
    public KeyItem(uint id, string name)
        : this((int)id, name)
    {
    }

    public KeyItem(uint id, string name, object val)
        : this((int)id, name, val)
    {
    }

    public KeyItem(int id, string name)
        : this(id, name, null)
    {
    }
    object value_ = null;
    string name_ = "";
    int id_ = 0;
    public KeyItem(int id, string name, object val)
    {
        id_ = id; name_ = name; value_ = val;
    }

    public object Value
    {
        get { return value_; }
    }
    public int Id
    {
        get { return id_; }
    }
    public string Name
    {
        get { return name_; }
    }

    /// <summary>
    /// Reads the arguments as id, name pairs. Each id must be a boxed int, and a trailing unpaired
    /// element is ignored.
    /// </summary>
    static public KeyItem[] FromArray(params object[] arr)
    {
        List<KeyItem> list = new List<KeyItem>();
        for (int i = 0; i < arr.Length - 1; i += 2)
        {
            KeyItem li = new KeyItem((int)arr[i], (string)arr[i + 1]);
            list.Add(li);
        }
        return list.ToArray();
    }

    /// <summary>
    /// rename holds value, name pairs that replace Enum.GetName for those values, with a later
    /// duplicate winning. When values is given, it limits and orders the output instead of
    /// Enum.GetValues. The (int) unboxing requires an enum whose underlying type is int.
    /// </summary>
    public static List<KeyItem> FromEnum(Type en, Array values = null, params object[] rename)
    {
        List<KeyItem> arr = new List<KeyItem>();
        var dict = new Dictionary<int, string>();
        if (rename != null)
        {
            for (int i = 0; i < rename.Length - 1; i += 2)
            {
                dict[Convert.ToInt32(rename[i])] = rename[i + 1] as string;
            }
        }
        if (values != null)
        {
            foreach (var v in values)
            {
                int n = (int)v;
                KeyItem ki = new KeyItem(n, dict.ContainsKey(n) ? dict[n] : Enum.GetName(en, v));
                arr.Add(ki);
            }
        }
        else
        {
            foreach (var v in Enum.GetValues(en))
            {
                int n = (int)v;
                KeyItem ki = new KeyItem(n, dict.ContainsKey(n) ? dict[n] : Enum.GetName(en, v));
                arr.Add(ki);
            }
        }

        return arr;
    }

    static public int IndexOf(uint id, ComboBox cob)
    {
        return IndexOf((int)id, cob);
    }
    static public int IndexOf(int id, ComboBox cob)
    {
        int i = 0;
        // Every entry in Items is cast to KeyItem, so an item of any other type throws.
        foreach (KeyItem k in cob.Items)
        {
            if (k != null && k.id_ == id)
                return i;
            ++i;
        }
        return -1;
    }

    static public int IndexOfValue(object value, ComboBox cob)
    {
        int i = 0;
        foreach (KeyItem k in cob.Items)
        {
            // Using == on object compares references, so a boxed number matches only the same
            // boxed instance, not an equal value boxed separately.
            if (k != null && k.Value == value)
                return i;
            ++i;
        }
        return -1;
    }

    static public int IndexOf(uint id, List<KeyItem> list)
    {
        int i = 0;
        foreach (KeyItem k in list)
        {
            // Comparing int with uint widens both to long, so a negative id never matches.
            if (k != null && k.id_ == id)
                return i;
            ++i;
        }
        return -1;
    }

    static public int IndexOf(uint id, List<object> list)
    {
        return IndexOf((int)id, list);
    }
    static public int IndexOf(int id, List<object> list)
    {
        int i = 0;
        foreach (KeyItem k in list)
        {
            if (k != null && k.id_ == id)
                return i;
            ++i;
        }
        return -1;
    }
    static public KeyItem FindById(uint id, List<object> list)
    {
        return FindById((int)id, list);
    }

    static public KeyItem FindById(int id, List<KeyItem> list)
    {
        foreach (KeyItem k in list)
        {
            if (k != null && k.id_ == id)
                return k;
        }
        return null;
    }

    static public KeyItem FindById(int id, List<object> list)
    {
        foreach (KeyItem k in list)
        {
            if (k != null && k.id_ == id)
                return k;
        }
        return null;
    }

}
