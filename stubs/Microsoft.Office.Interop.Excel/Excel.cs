// Replaces the Excel interop library, which no registry here serves; Excel itself can't run here.
// Only the members that ExcelTest calls are here, and NPOI does the work on the workbook file.
using System;
using System.IO;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlCalculation
    {
        xlCalculationManual = -4135
    }

    public class Application
    {
        public Workbooks Workbooks { get; } = new Workbooks();
        public bool Visible { get; set; }
        public bool ScreenUpdating { get; set; }
        public bool DisplayAlerts { get; set; }
        public XlCalculation Calculation { get; set; }

        public void Quit()
        {
        }
    }

    public class Workbooks
    {
        /// <summary>
        /// Opens the file (.xls or .xlsx) as the template of a new workbook in memory.
        /// </summary>
        public Workbook Add(string template)
        {
            using (var stream = new MemoryStream(File.ReadAllBytes(template)))
            {
                return new Workbook(WorkbookFactory.Create(stream));
            }
        }
    }

    public class Workbook
    {
        private readonly IWorkbook book;

        internal Workbook(IWorkbook book)
        {
            this.book = book;
        }

        public Sheets Worksheets => new Sheets(book);
        public bool Saved { get; set; }

        public void SaveAs(string path)
        {
            using (var stream = File.Create(path))
            {
                book.Write(stream);
            }
        }

        public void Close()
        {
            book.Close();
        }
    }

    public class Sheets
    {
        private readonly IWorkbook book;

        internal Sheets(IWorkbook book)
        {
            this.book = book;
        }

        /// <summary>
        /// Sheets count from 1, as in Excel.
        /// </summary>
        public Worksheet this[int index] => new Worksheet(book.GetSheetAt(index - 1));
    }

    public class Worksheet
    {
        private readonly ISheet sheet;

        internal Worksheet(ISheet sheet)
        {
            this.sheet = sheet;
        }

        public Range Cells => new Range(sheet, -1, -1);

        /// <summary>
        /// Evaluates every formula of the sheet and stores the results in their cells.
        /// </summary>
        public void Calculate()
        {
            var evaluator = sheet.Workbook.GetCreationHelper().CreateFormulaEvaluator();
            evaluator.ClearAllCachedResultValues();
            foreach (IRow row in sheet)
            {
                foreach (var cell in row.Cells)
                {
                    if (cell.CellType == CellType.Formula)
                    {
                        evaluator.EvaluateFormulaCell(cell);
                    }
                }
            }
        }
    }

    public class Range
    {
        private readonly ISheet sheet;
        private readonly int row;
        private readonly int column;

        internal Range(ISheet sheet, int row, int column)
        {
            this.sheet = sheet;
            this.row = row;
            this.column = column;
        }

        /// <summary>
        /// The cell at a row counted from 1 and a column letter; setting it sets its value.
        /// </summary>
        public dynamic this[int row, string column]
        {
            get { return new Range(sheet, row - 1, CellReference.ConvertColStringToIndex(column)); }
            set { this[row, column].Value = value; }
        }

        /// <summary>
        /// A double for a number, a string for text, null for a blank cell and, for an error,
        /// the int that Excel gives: 0x800A07D0 plus the error code. A formula gives its last
        /// calculated result.
        /// </summary>
        public object Value
        {
            get
            {
                var cell = sheet.GetRow(row)?.GetCell(column);
                if (cell == null)
                {
                    return null;
                }
                var type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
                switch (type)
                {
                    case CellType.Numeric:
                        return cell.NumericCellValue;
                    case CellType.String:
                        return cell.StringCellValue;
                    case CellType.Boolean:
                        return cell.BooleanCellValue;
                    case CellType.Error:
                        return unchecked((int)0x800A07D0) + cell.ErrorCellValue;
                    default:
                        return null;
                }
            }
            set
            {
                if (value is string text)
                {
                    GetOrCreateCell().SetCellValue(text);
                }
                else
                {
                    GetOrCreateCell().SetCellValue(Convert.ToDouble(value));
                }
            }
        }

        /// <summary>
        /// Stores the formula; only Worksheet.Calculate evaluates it.
        /// </summary>
        public string Formula
        {
            set { GetOrCreateCell().SetCellFormula(value.TrimStart('=')); }
        }

        private ICell GetOrCreateCell()
        {
            var sheetRow = sheet.GetRow(row) ?? sheet.CreateRow(row);
            return sheetRow.GetCell(column) ?? sheetRow.CreateCell(column);
        }
    }
}
