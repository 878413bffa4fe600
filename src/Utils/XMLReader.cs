using System;
using System.Collections.Generic;
using System.Xml;

namespace Utils
{   /// <summary>
    /// Класс элемент XML, легко можно дополнить извлечением вложенных объектов (узлов и элементов)
    /// </summary>
    public class XMLNodeReader : Dictionary<string, string>
    {
        public string Body = "";
        /// <summary>
        /// Анализ средствами стандартного парсера XML,
        /// привязан к первому элементу с особым именем
        /// (transaction, errors)
        /// </summary>
        /// <param name="reader">Прибор</param>
        /// <param name="tag">Имя вызывающего узла</param>
        /// <returns></returns>
        public bool Parse(XmlTextReader reader, string tag)
        {
            // Nothing is read unless the reader is on an element named tag. That case still
            // returns true with no attributes.
            try
            {
                string name, value;
                // Для транзакции это значение пустое
                if (reader.Name == tag)
                {   // Извлечь текущий заголовок
                    // Формировать список атрибутов
                    if (reader.HasAttributes)
                    {
                        while (reader.MoveToNextAttribute())
                        {
                            name = reader.Name;
                            value = reader.Value;
                            // Attributes are stored by name, and a name already present is
                            // overwritten.
                            this[name] = value;
                        }
                        // Goes back to the element so ReadString reads its content, not the last
                        // attribute.
                        reader.MoveToElement();
                    }
                    // Извлекаем узел
                    Body = reader.ReadString();
                }
                // Закрытие устройства
                reader.Close();
                return true;
            }
            catch (Exception)
            {
                // Any XML error gives false, keeping the attributes read so far.
                return false;
            }
        }
    }

    public class XMLParser
    {

    }
}
