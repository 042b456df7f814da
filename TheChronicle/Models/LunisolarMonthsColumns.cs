/*
 * Builds header names and widths for a six-column lunisolar months table, keyed by the int value
 * of ColumnsSequence. The constructor reads every header from the string resources of the Context
 * it is given. Callers look a column up by casting a ColumnsSequence member to int.
 */
using System;
using Android.Content;
using System.Collections.Generic;
namespace TheChronicle.Models
{
    /// <summary>
    /// Because this is a struct, a default or parameterless instance has Columns set to null; only
    /// the Context constructor fills it.
    /// </summary>
    public struct LunisolarMonthsColumns
    {
        //Словарь задействованных столбцов в таблице
        public Dictionary<int, ColumnSpecifics> Columns { get; private set; }

        public LunisolarMonthsColumns(Context context)
        {
            // Entries are added through Add, so listing one ColumnsSequence member twice would
            // throw ArgumentException while the struct is built.
            Columns = new Dictionary<int, ColumnSpecifics>()
            {
                {(int)ColumnsSequence.GregorianDate, new ColumnSpecifics(context.Resources.GetString(Resource.String.RowHeader__GregorianDate), 100)},
                {(int)ColumnsSequence.MonthNumber, new ColumnSpecifics(context.Resources.GetString(Resource.String.RowHeader__MonthNumber), 60)},
                {(int)ColumnsSequence.ModernName, new ColumnSpecifics(context.Resources.GetString(Resource.String.RowHeader__ModernName), 120)},
                {(int)ColumnsSequence.EarthlyBranchName, new ColumnSpecifics(context.Resources.GetString(Resource.String.RowHeader__EarthlyBranchName), 100)},
                {(int)ColumnsSequence.PhenologicalName, new ColumnSpecifics(context.Resources.GetString(Resource.String.RowHeader__PhenologicalName), 120)},
                {(int)ColumnsSequence.TotalDays, new ColumnSpecifics(context.Resources.GetString(Resource.String.RowHeader__TotalDays), 50)}
            };
        }

        ///<summary>
        ///Структура каждого столбца в таблице
        ///</summary>
        public struct ColumnSpecifics
        {
            public string HeaderName { get; } //Название столбца

            public int Width { get; } //Ширина столбца

            ///<summary>
            ///Конструктор внутренней структуры столбца таблицы
            ///</summary>
            ///<param name="headerName">Название столбца</param>
            ///<param name="width">Ширина столбца</param>
            public ColumnSpecifics(string headerName, int width)
            {
                HeaderName = headerName;
                Width = width;
            }
        }

        /// <summary>
        /// Порядковые номера столбцов в таблице
        /// </summary>
        [Flags]
        public enum ColumnsSequence
        {
            /// <summary>
            /// Values run from 0 to 5 in declaration order, so MonthNumber is key 0 and
            /// GregorianDate is key 1, whatever order the constructor adds them in.
            /// </summary>
            MonthNumber = 0, //Порядковый номер месяца
            GregorianDate,
            TotalDays,
            ModernName,
            EarthlyBranchName,
            PhenologicalName
        }
    }
}
