using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;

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
}
