using System.Reflection;

namespace DBMapper
{
    /// <summary>
    /// A property of a mapped class, as a grid column shows it.
    /// </summary>
    public class MappedProperty
    {
        public MappedProperty(PropertyInfo property)
        {
            Property = property;
        }

        public PropertyInfo Property { get; }
    }
}
