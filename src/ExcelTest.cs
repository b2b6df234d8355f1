/*
 * Drives a visible Excel instance through COM to write, read back and compute two random numbers
 * on a workbook built from an existing file. The constructor starts the application and opens the
 * workbook, and the public test methods then work on rows 10 and 11 of the first sheet. WriteTest
 * should run before ReadTest and CalcaulationsTest, because both read the cells it fills. Every
 * number read passes through CheckDoubleValueFromExcel, which turns listed codes into exceptions.
 * Dispose saves the workbook over the source path and releases each COM object, so the instance
 * cannot be used afterwards.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelOPC64
{
    public class ExcelTest :IDisposable
    {
        private Excel.Application exApp;
        private Excel.Workbook exBook;
        /// <summary>
        /// First worksheet of the book, because COM collections start at 1; every read and write in
        /// the tests goes to this sheet.
        /// </summary>
        private Excel.Worksheet exSheet;
        private string _path;
        /// <summary>
        /// One generator per instance, so repeated WriteTest calls on the same object give fresh
        /// values.
        /// </summary>
        private Random _random;

        public ExcelTest(string path)
        {
            _path = path;
            _random = new Random();
            try
            {
                Launch();
            }
            catch
            {
                // Quits the application that Launch may have started before it failed.
                Close();
                throw;
            }
        }

        private void Launch()
        {
            // If the file is missing nothing is launched and the constructor throws.
            if (System.IO.File.Exists(_path))
            {
                exApp = new Excel.Application();
                if (exApp != null)
                {
                    // Workbooks.Add uses the file as a template, so the book is a new unsaved
                    // copy; it is written back to the same path only in Close.
                    exBook = exApp.Workbooks.Add(_path);
                    exSheet = exBook.Worksheets[1];
                    exApp.Visible = true;
                    exApp.ScreenUpdating = true;
                    //Avoid annoying popups
                    exApp.DisplayAlerts = false;
                    //Calculations with formulas only on Calculation.manual
                    exApp.Calculation = Excel.XlCalculation.xlCalculationManual;
                }
            }
            else
            {
                throw new System.IO.FileNotFoundException("Excel file not found", _path);
            }
        }

        private void Close()
        {
            // A failed save still closes the book, and the sheet and the application are released
            // whatever the book does, before the error goes on.
            try
            {
                //Close
                if (exBook != null)
                {
                    exBook.Saved = true;
                    try
                    {
                        // Writes over the source file; with DisplayAlerts turned off in Launch,
                        // Excel replaces it without asking.
                        exBook.SaveAs(_path);
                    }
                    finally
                    {
                        exBook.Close();
                        if (System.Runtime.InteropServices.Marshal.IsComObject(exBook))
                            System.Runtime.InteropServices.Marshal.FinalReleaseComObject(exBook);
                        exBook = null;
                    }
                }
            }
            finally
            {
                if (exSheet != null)
                {
                    if (System.Runtime.InteropServices.Marshal.IsComObject(exSheet))
                        System.Runtime.InteropServices.Marshal.FinalReleaseComObject(exSheet);
                    exSheet = null;
                }
                if (exApp != null)
                {
                    // Quit runs before the final release so the Excel process is told to end
                    // rather than being left running without any reference.
                    exApp.Quit();
                    if (System.Runtime.InteropServices.Marshal.IsComObject(exApp))
                        System.Runtime.InteropServices.Marshal.FinalReleaseComObject(exApp);
                    exApp = null;
                }
            }
        }

        /// <summary>
        /// Close nulls each field it releases, so a second Dispose finds nothing left and does
        /// nothing.
        /// </summary>
        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// Returns the written numbers so the caller can compare them with ReadTest; each lies in
        /// [0, 10), for instance 3.2 and 5.0.
        /// </summary>
        public (double, double) WriteTest()
        {
            double value = _random.NextDouble() * 10;
            double value2 = _random.NextDouble() * 10;
            exSheet.Cells[10, "A"] = "Test values";
            exSheet.Cells[10, "B"] = value;
            exSheet.Cells[10, "C"] = value2;
            return (value, value2);
        }
        public (double, double) ReadTest()
        {
            var value = CheckDoubleValueFromExcel(Convert.ToDouble(exSheet.Cells[10, "B"].Value?.ToString()), -1);
            var value2 = CheckDoubleValueFromExcel(Convert.ToDouble(exSheet.Cells[10, "C"].Value?.ToString()), -1);

            return (value, value2);
        }
        public (double, double) CalcaulationsTest()
        {
            exSheet.Cells[11, "A"] = "Calculations";
            // With B10 = 3.2 and C10 = 5.0, these formulas give 8.2 in B11 and -1.8 in C11.
            exSheet.Cells[11, "B"].Formula = "=B10+C10";
            exSheet.Cells[11, "C"].Formula = "=B10-C10";
            //Recalculate calculations
            exSheet.Calculate();
            // The cells are read only after Calculate, since the manual calculation mode set in
            // Launch leaves the formulas unevaluated until then.
            var value = CheckDoubleValueFromExcel(Convert.ToDouble(exSheet.Cells[11, "B"].Value.ToString()), -1);
            var value2 = CheckDoubleValueFromExcel(Convert.ToDouble(exSheet.Cells[11, "C"].Value.ToString()), -1);
            return (value, value2);
        }

        /// <summary>
        /// Compares the value against a fixed set of integer codes, each paired with an Excel error
        /// name in its message; a match throws, and any other value, including 0, is returned as it
        /// is.
        /// </summary>
        private double CheckDoubleValueFromExcel(double value, double fallbackValue)
        {
            //Check for error values
            switch (value)
            {
                case unchecked((int)0x800A07D7):
                    throw new Exception("Cell contained #Div/0! error. Fallback value is used");
                case unchecked((int)0x800A07FA):
                    throw new Exception("Cell contained #N/A error. Fallback value is used");
                case unchecked((int)0x800A07ED):
                    throw new Exception("Cell contained #Name? error. Fallback value is used");
                case unchecked((int)0x800A07D0):
                    throw new Exception("Cell contained #Null! error. Fallback value is used");
                case unchecked((int)0x800A07F4):
                    throw new Exception("Cell contained #Num! error. Fallback value is used");
                case unchecked((int)0x800A07E7):
                    throw new Exception("Cell contained #Ref! error. Fallback value is used");
                case unchecked((int)0x800A07DF):
                    throw new Exception("Cell contained #Value! error. Fallback value is used");
                default:
                    return value;
            }
        }
    }
}
