// Stand-in for Microsoft.Office.Interop.Excel: Excel cannot run here, so this holds only the members
// that the library calls. The sheet lives in memory on a fixed grid, every column 54 points wide and
// every row 13.5 points high. SaveAs writes what was put on the sheet to its file as plain text, a line
// an item; PrintOut writes the same to standard output, headed by the printer and the pages.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlBordersIndex { xlDiagonalDown = 5, xlDiagonalUp = 6 }

    public enum XlLineStyle { xlContinuous = 1, xlLineStyleNone = -4142 }

    public enum XlColorIndex { xlColorIndexAutomatic = -4105 }

    public class Application
    {
        public bool Visible { get; set; }
        public bool AlertBeforeOverwriting { get; set; }
        public bool DisplayAlerts { get; set; }
        public Workbooks Workbooks { get; } = new Workbooks();
        public void Quit() { }
    }

    public class Workbooks
    {
        /// <summary>
        /// Ignores the file name and options and returns an empty workbook, unlike Excel, which
        /// opens the named file.
        /// </summary>
        public Workbook Open(string Filename, params object[] options) { return new Workbook(); }
        public void Close() { }
    }

    public class Workbook
    {
        public Sheets Worksheets { get; } = new Sheets();
    }

    /// <summary>The template's sheets; the stand-in has only the first.</summary>
    public class Sheets
    {
        private readonly Worksheet first = new Worksheet();
        /// <summary>
        /// Gives the one sheet for any index, whereas Excel picks a sheet by position or name.
        /// </summary>
        public object this[object Index] { get { return first; } }
    }

    public class Worksheet
    {
        internal readonly List<string> Content = new List<string>();

        public Worksheet()
        {
            Range = new Ranges(this);
            Cells = new Cells(this);
            Shapes = new Shapes(this);
        }

        public Ranges Range { get; }
        public Cells Cells { get; }
        public Shapes Shapes { get; }

        public void PrintOut(object From, object To, object Copies, object Preview, object ActivePrinter, object PrintToFile, object Collate, object PrToFileName)
        {
            Console.WriteLine("printer: " + (ActivePrinter is Missing ? "current" : ActivePrinter));
            Console.WriteLine("pages: " + (From is Missing ? "first" : From) + " to " + (To is Missing ? "last" : To));
            Content.ForEach(Console.WriteLine);
        }

        public void SaveAs(string Filename, params object[] options)
        {
            File.WriteAllLines(Filename, Content);
        }
    }

    public class Ranges
    {
        private readonly Worksheet sheet;
        internal Ranges(Worksheet sheet) { this.sheet = sheet; }
        /// <summary>
        /// Cell2 is ignored, so the range covers Cell1 only, whereas Excel's range spans from Cell1
        /// to Cell2.
        /// </summary>
        public Range this[object Cell1, object Cell2] { get { return new Range(sheet, (string)Cell1); } }
    }

    public class Cells
    {
        private readonly Worksheet sheet;
        internal Cells(Worksheet sheet) { this.sheet = sheet; }
        public object this[object RowIndex, object ColumnIndex] { set { sheet.Content.Add("cell " + ColumnIndex + RowIndex + " " + value); } }
    }

    public class Range
    {
        private readonly Worksheet sheet;
        private readonly string address;
        private readonly int row, column;

        internal Range(Worksheet sheet, string address)
        {
            this.sheet = sheet;
            this.address = address;
            // An address such as "AB12": letters give the column, digits the row.
            foreach (char c in address.ToUpperInvariant())
            {
                if (char.IsLetter(c))
                    column = column * 26 + c - 'A' + 1;
                else
                    row = row * 10 + c - '0';
            }
        }

        /// <summary>
        /// Positions come from a fixed grid rather than from the sheet's real column widths and row
        /// heights as in Excel.
        /// </summary>
        public double Left { get { return (column - 1) * 54.0; } }
        public double Top { get { return (row - 1) * 13.5; } }
        public double Width { get { return 54.0; } }
        public double Height { get { return 13.5; } }
        public Borders Borders { get { return new Borders(sheet, address); } }
        public void Select() { }
    }

    public class Borders
    {
        private readonly Worksheet sheet;
        private readonly string address;
        internal Borders(Worksheet sheet, string address) { this.sheet = sheet; this.address = address; }
        public Border this[XlBordersIndex Index] { get { return new Border(sheet, "border " + address + " " + Index); } }
    }

    public class Border
    {
        private readonly Worksheet sheet;
        private readonly string name;
        internal Border(Worksheet sheet, string name) { this.sheet = sheet; this.name = name; }
        public object LineStyle { set { sheet.Content.Add(name + " LineStyle " + value); } }
        public object ColorIndex { set { sheet.Content.Add(name + " ColorIndex " + value); } }
    }

    public class Shapes
    {
        private readonly Worksheet sheet;
        internal Shapes(Worksheet sheet) { this.sheet = sheet; }

        public void AddPicture(string Filename, MsoTriState LinkToFile, MsoTriState SaveWithDocument, float Left, float Top, float Width, float Height)
        {
            sheet.Content.Add(FormattableString.Invariant($"picture {Filename} {Left} {Top} {Width} {Height}"));
        }

        public void AddLine(float BeginX, float BeginY, float EndX, float EndY)
        {
            sheet.Content.Add(FormattableString.Invariant($"line {BeginX} {BeginY} {EndX} {EndY}"));
        }
    }
}
