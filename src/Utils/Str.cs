// Назначение - обработка строк для анализа текста статьи
// Использование в приложении - выбрать интересный текст

using System;

/// <summary>
/// Класс распознавания строковых конструкций (типовых фрагментов текста)
/// в примитивной его разметке (например, между двумя определенными маркерами)
/// </summary>
public class Str
{   // Вспомогательные методы для работы со строками
    // Выборка фрагмента текста из статьи
    // между заданными границами, включая сами границы
    // если подстрока не найдена - возвращаем пустую строку
    public static string getSubstring(string text, string begin, string end, int startIndex)
    {   // Без указателя позиции 
        // The found position is not needed here, so it is dropped.
        int pos = -1;

        return getSubstring(text, begin, end, startIndex, ref pos);
    }
    /// <summary>
    /// Выборка текстового фрагмента между указанных границ, включая границы
    /// если подстрока не найдена - возвращаем пустую строку
    /// </summary>
    /// <param name="text">Текст анализа</param>
    /// <param name="begin">Левая граница</param>
    /// <param name="end">Правая граница</param>
    /// <param name="startIndex">Стартовая позиция анализа</param>
    /// <param name="pos">Позиция начала искомого участка в случае успеха, -1 - в противном</param>
    /// <returns>Найденная подстрока с включением границ, пустая строка - в противном</returns>
    public static string getSubstring(string text, string begin, string end, int startIndex, ref int pos)
    {   // В случае неудачи вернем пустую строку и укажем на ошибку
        string substr = "";
        // Reset first, so a failed search always leaves -1 whatever the caller passed in.
        pos = -1;
        // Левая граница
        int b = text.IndexOf(begin, startIndex, StringComparison.OrdinalIgnoreCase);
        // Если левая найдена
        if (b >= 0)
        {   // Правая граница
            // The right boundary is searched after the whole left one, so it cannot match inside
            // it. For "x<b>y</b>" with "<b>" and "</b>": b=1, e=5, giving "<b>y</b>".
            int e = text.IndexOf(end, b + begin.Length, StringComparison.OrdinalIgnoreCase);
            // Если левая и правая найдены
            if (b >= 0 && e > b)
            {   // Выборка подстроки с включением границ
                // Length 5+4-1=8 in that example. text must not be null, and startIndex must lie
                // within it, or IndexOf throws.
                substr = text.Substring(b, e + end.Length - b);
                pos = b;
            }
        }
        return substr;
    }
    /// <summary>
    /// Выборка содержимого между указанных границ, не включая границы
    /// если подстрока не найдена - возвращаем пустую строку
    /// </summary>
    /// <param name="text">Текст анализа</param>
    /// <param name="begin">Левая граница</param>
    /// <param name="end">Правая граница</param>
    /// <param name="startIndex">Стартовая позиция анализа</param>
    /// <returns>Найденная подстрока без включения границ, пустая строка - в противном</returns>
    public static string getInnerString(string text, string begin, string end, int startIndex)
    {
        string substr = "";
        // Левая граница
        int b = text.IndexOf(begin, startIndex, StringComparison.OrdinalIgnoreCase);
        // Если левая найдена
        if (b >= 0)
        {   // Правая граница
            int e = text.IndexOf(end, b + begin.Length, StringComparison.OrdinalIgnoreCase);
            // Если левая и правая найдены, разница обеспечена длиной левой границы
            if (b >= 0 && e > b + begin.Length)
            {   // Выборка подстроки без включения границ
                // An empty inside, as in "<b></b>", gives "" just like no match. For "x<b>y</b>",
                // the start is 4 and the length 5-1-3=1, giving "y".
                substr = text.Substring(b + begin.Length, e - b - begin.Length);
            }
        }
        return substr;
    }
    // Поиск конкретной первой подстроки из списка в указанной строке
    // Поиск осуществляется пока не находится хотя бы одна подстрока из списка
    // или пока не иссякнет список ключей
    // В случае отсутствия ни одной подстроки - возвращаем -1
    // В случае нахождения хотя бы одной подстроки
    // возвращаем позицию первой из таких подстрок
    // и сохраняем саму подстроку в строковой переменной result
    public static int IndexOfAny(string text, string[] anyOf, int startIndex, ref string result)
    {
        // Defaults to a case-insensitive ordinal search.
        return IndexOfAny(text, anyOf, startIndex, StringComparison.OrdinalIgnoreCase, ref result);
    }
    public static int IndexOfAny(string text, string[] anyOf, int startIndex, StringComparison comp, ref string result)
    {   // Возвращаемое значение 
        int pos, smallest = -1;
        foreach (string tmp in anyOf)
        {   // Поиск очередной подстроки в строке со стартовой позиции
            // Every candidate is searched from startIndex. On equal positions the earlier entry in
            // anyOf wins. An empty candidate matches at startIndex itself.
            pos = text.IndexOf(tmp, startIndex, comp);
            // Анализ результата поиска
            if (pos >= 0 && (pos < smallest || smallest < 0))
            {
                // result is written only on a match, so with no match it keeps the caller's value.
                smallest = pos; result = tmp;
            }
        }
        return smallest;
    }
        /// <summary>
        /// Получение первой позиции подстроки, в указанном массиве
        /// </summary>
        /// <param name="text">Текст, в котором осуществляется поиск</param>
        /// <param name="anyOf">Массив подстрок для поиска</param>
        /// <param name="startIndex">стартовая позиция по тексту</param>
        /// <param name="comp">Учитывается регистр или нет</param>
        /// <returns>Позиция первой из подстрок массива, встречающейся
        /// в тексте, или -1, если ни одна подстрока не найдена</returns>
    public static int IndexOfAny(string text, string[] anyOf, int startIndex, StringComparison comp)
    {
        string tmp = "";
        return IndexOfAny(text, anyOf, startIndex, comp, ref tmp);
    }
    /// <summary>
    /// Поиск конкретной последней подстроки из списка в указанной строке
    /// Поиск осуществляется пока не находится хотя бы одна подстрока из списка
    /// или пока не иссякнет список ключей
    /// </summary>
    /// <param name="text">Текст, в котором осуществляется поиск</param>
    /// <param name="anyOf">Массив подстрок для поиска</param>
    /// <param name="startIndex">стартовая позиция по тексту</param>
    /// <returns>Позицию последней из таких подстрок или -1</returns>
    public static int LastIndexOfAny(string text, string[] anyOf, int startIndex)
    {
        return LastIndexOfAny(text, anyOf, startIndex, StringComparison.OrdinalIgnoreCase);
    }
    // Поиск конкретной последней подстроки из списка в указанной строке
    // Поиск осуществляется пока не находится хотя бы одна подстрока из списка
    // или пока не иссякнет список ключей
    // В случае отсутствия ни одной подстроки - возвращаем -1
    // В случае нахождения хотя бы одной подстроки
    // возвращаем позицию последней из таких подстрок
    public static int LastIndexOfAny(string text, string[] anyOf, int startIndex, StringComparison comp)
    {   // Возвращаемое значение 
        int largest = -1;
        int pos;
        foreach (string tmp in anyOf)
        {   // Поиск очередной подстроки в обратном порядке
            // Each candidate is searched backwards from startIndex. Only the position is kept, not
            // which candidate matched.
            pos = text.LastIndexOf(tmp, startIndex, comp);
            // Анализ результата поиска
            if (pos >= 0 && pos > largest)
            {
                largest = pos;
            }
        }
        return largest;
    }
    /// <summary>
    /// Выборка внешней полной строки между заданными произвольными тегами, включая границы
    /// если подстрока не найдена - возвращаем пустую строку
    /// </summary>
    /// <param name="html">Текст анализа</param>
    /// <param name="begin">Тег, открывающий левую границу</param>
    /// <param name="end">Тег, закрывающий правую границу</param>
    /// <param name="middle">Последовательность, заключенная в левую и правую границу</param>
    /// <param name="index">Первый символ поиска в тексте</param>
    /// <returns>Строка, заключенная между тегами и содержащая middle, или пустая строка</returns>
    public static string getOuterString(string html, string begin, string end, string middle, int index)
    {
        string fullstr = "";
        // Позиция искомого участка
        int fromIndex = html.IndexOf(middle, index, StringComparison.OrdinalIgnoreCase);

        if (fromIndex >= 0)
        {
            // begin is searched backwards and end forwards past middle, so the nearest enclosing
            // pair is taken. For "<p>a</p><p>key</p>" with middle "key": b=8, e=14, giving
            // "<p>key</p>".
            int b = html.LastIndexOf(begin, fromIndex, StringComparison.OrdinalIgnoreCase);
            int e = html.IndexOf(end, fromIndex + middle.Length, StringComparison.OrdinalIgnoreCase);
            // Если все нашли
            if (b >= 0 && e > b)
            {   // Выборка подстроки с включением границ
                fullstr = html.Substring(b, e - b + end.Length);
            }
        }
        return fullstr;
    }
}

namespace Utils
{
    public class text
    {
        /// <summary>
        /// Обеспечение заданной длины строки путем добавления символа слева
        /// </summary>
        /// <param name="text">Исходная строка</param>
        /// <param name="needLength">Необходимая длина</param>
        /// <param name="c">Заполнитель</param>
        /// <returns></returns>
        public static string CharSpaceLeft(string text, int needLength, char c)
        {
            // Null counts as "". Longer text is returned as is, never cut.
            if (text == null)
                text = "";
             // Уложить слева
            if (text.Length < needLength)
                text = new string(c, needLength - text.Length) + text;
            return text;
        }
        /// <summary>
        /// Обеспечение заданной длины строки путем добавления символа справа
        /// </summary>
        /// <param name="text">Исходная строка</param>
        /// <param name="needLength">Необходимая длина</param>
        /// <param name="c">Заполнитель</param>
        /// <returns></returns>
        public static string CharSpaceRight(string text, int needLength, char c)
        {
            if (text == null)
                text = "";
            // Уложить справа
            if (text.Length < needLength)
                text = text + new string(c, needLength - text.Length);
            return text;
        }
        /// <summary>
        /// Обеспечение заданной длины строкового представления числа путем добавления символа нуля слева
        /// </summary>
        /// <param name="num">Исходное число</param>
        /// <param name="needLength">Необходимая длина</param>
        /// <returns></returns>
        public static string NumberZeroLeft(int num, int needLength)
        {   // Добавить нули слева
            // For example, 7 with length 3 gives "007", while 1234 stays "1234".
            return CharSpaceLeft(num.ToString(), needLength, '0');
        }
    }
}
