/*
 * Builds header names and widths for a nine-column solar terms table, keyed by the int value of
 * ColumnsSequence. Each header text comes from the string resources of the Context passed to the
 * constructor. Callers fetch a column by casting a ColumnsSequence member to int, and
 * ColumnSpecifics carries just the text and the width.
 */
using System;
using Android.Content;
using System.Collections.Generic;

namespace TheChronicle.Models
{
    /// <summary>
    /// This is a class whose only constructor fills Columns, so every instance has it set, unlike a
    /// default-valued struct.
    /// </summary>
    public class SolarTermsColumns
    {
        //Словарь задействованных столбцов в таблице
        public Dictionary<int, ColumnSpecifics> Columns { get; private set; }

        public SolarTermsColumns(Context context)
        {
            // Keys are added through Add, so a repeated member would throw ArgumentException. The
            // nine widths sum to 54+100+120+70+80+80+60+100+210 = 874.
            Columns = new Dictionary<int, ColumnSpecifics>
            {
                {(int)ColumnsSequence.SolarMonthNumber, new ColumnSpecifics(context.Resources.GetString(Resource.String.RowHeader__SolarMonth), 54)},
                {(int)ColumnsSequence.SolarMonthStartDate, new ColumnSpecifics(context.Resources.GetString(Resource.String.RowHeader__MonthStartDate), 100)},
                {(int)ColumnsSequence.LuoPanDirection, new ColumnSpecifics(context.Resources.GetString(Resource.String.RowHeader__LuoPanDirection), 120)},
                {(int)ColumnsSequence.CelestialStem, new ColumnSpecifics(context.Resources.GetString(Resource.String.RowHeader__SolarTermChineseName), 70)},
                {(int)ColumnsSequence.SolarMonthChineseName, new ColumnSpecifics(context.Resources.GetString(Resource.String.RowHeader__HeavenlyChineseName), 80)},
                {(int)ColumnsSequence.AstrologySign, new ColumnSpecifics(context.Resources.GetString(Resource.String.RowHeader__AstrologySign), 80)},
                {(int)ColumnsSequence.SunLongitude, new ColumnSpecifics(context.Resources.GetString(Resource.String.RowHeader__SunLongitude), 60)},
                {(int)ColumnsSequence.SolarTermStartDate, new ColumnSpecifics(context.Resources.GetString(Resource.String.RowHeader__TermStartDate), 100)},
                {(int)ColumnsSequence.SolarTerm, new ColumnSpecifics(context.Resources.GetString(Resource.String.RowHeader__TermName), 210)},
            };
        }

        /// <summary>
        /// Структура каждого столбца в таблице
        /// </summary>
        public struct ColumnSpecifics
        {
            /// <summary>
            /// Both properties are get-only and set only in the constructor, so a value cannot
            /// change once built; default(ColumnSpecifics) has HeaderName null and Width 0.
            /// </summary>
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
            /// Values run from 0 to 8 in declaration order, so SolarMonthStartDate is key 1 and
            /// SolarTerm is key 8.
            /// </summary>
            SolarMonthNumber = 0, //Порядковый номер месяца
            SolarMonthStartDate,
            CelestialStem, //Небесный Ствол
            SolarMonthChineseName,
            AstrologySign,
            LuoPanDirection,
            SolarTermStartDate,
            SunLongitude, //Тригонометрическая долгота
            SolarTerm, //Солнечный Термин
        }
    }
}
