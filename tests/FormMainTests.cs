using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace ExcelOPC64.Tests
{
    /// <summary>
    /// Drives the window as a user would: fills its text boxes, clicks its buttons and reads the
    /// log, the tag value and the workbook on disk.
    /// </summary>
    public class FormMainTests : IDisposable
    {
        private readonly FormMain form;
        private readonly string bookPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xls");

        /// <summary>
        /// Main blocks forever, so it gets a background thread that won't keep the test process
        /// alive. If the port is already bound, listener.Start throws SocketException, which ends
        /// the thread quietly, and the tests use the server that is already listening.
        /// </summary>
        static FormMainTests()
        {
            // The OPC server stand-in, unless one is running already.
            new Thread(() =>
            {
                try
                {
                    OpcServer.Program.Main();
                }
                catch (SocketException)
                {
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// The context must be set before anything creates the OPC client, because the client
        /// captures SynchronizationContext.Current when it is built. Without it, ItemChanged would
        /// be raised on the polling threads instead of being posted to this thread.
        /// </summary>
        public FormMainTests()
        {
            // As Application.Run does, so that the OPC events come on this thread.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            form = new FormMain();
            form.Show();
        }

        /// <summary>
        /// When the button reads DISCONNECT, clicking it drops the subscription before the form is
        /// disposed. File.Delete raises no error for a missing file, so tests that never made a
        /// book also pass here.
        /// </summary>
        public void Dispose()
        {
            if (Find("btOPC").Text == "DISCONNECT")
            {
                Click("btOPC");
            }
            form.Dispose();
            File.Delete(bookPath);
        }

        private Control Find(string name)
        {
            // This searches nested containers too, and throws IndexOutOfRangeException when no
            // control has that name.
            return form.Controls.Find(name, true)[0];
        }

        private void Click(string name)
        {
            ((Button)Find(name)).PerformClick();
        }

        private string Log => Find("tbLog").Text;

        /// <summary>
        /// Pumps the message loop until the condition holds, for ten seconds unless told otherwise.
        /// </summary>
        private bool WaitFor(Func<bool> condition, double seconds = 10)
        {
            // The condition is checked once more at the end, so a condition that turned true
            // during the last pump still counts. WaitFor(() => false, 1.5) simply pumps for 1.5
            // seconds.
            var watch = Stopwatch.StartNew();
            while (!condition() && watch.Elapsed < TimeSpan.FromSeconds(seconds))
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return condition();
        }

        /// <summary>
        /// Row index 9 with cells 1 and 2 is B10 and C10. The numbers must be boxed doubles,
        /// because a boxed int would fail the cast. A null b10 leaves row 10 empty, and a string
        /// c10 gives a text cell.
        /// </summary>
        private void MakeBook(object b10, object c10)
        {
            var book = new HSSFWorkbook();
            var row = book.CreateSheet("Sheet1").CreateRow(9);
            if (b10 != null)
            {
                row.CreateCell(1).SetCellValue((double)b10);
                if (c10 is string text)
                    row.CreateCell(2).SetCellValue(text);
                else
                    row.CreateCell(2).SetCellValue((double)c10);
            }
            using (var stream = File.Create(bookPath))
            {
                book.Write(stream);
            }
            Find("tbExcelPath").Text = bookPath;
        }

        /// <summary>
        /// HSSFWorkbook reads the whole stream when it is built, so the sheet stays usable after
        /// the stream closes.
        /// </summary>
        private ISheet ReadBook()
        {
            using (var stream = File.OpenRead(bookPath))
            {
                return new HSSFWorkbook(stream).GetSheetAt(0);
            }
        }

        [Fact]
        public void Start_FillsMachineNameAndServerClass()
        {
            Assert.Equal("127.0.0.1", Find("tbOPCMachineName").Text);
            Assert.Equal("Kepware.KEPServerEX.V6", Find("tbOPCServerClass").Text);
        }

        [Fact]
        public void Write_SavesTwoNumbersInTheBook()
        {
            MakeBook(null, null);
            Click("btnExcelWrite");

            // The expected log is built from the numbers read back, so the test doesn't depend on
            // which numbers the form writes.
            var row = ReadBook().GetRow(9);
            Assert.Equal("Test values", row.GetCell(0).StringCellValue);
            double b10 = row.GetCell(1).NumericCellValue;
            double c10 = row.GetCell(2).NumericCellValue;
            Assert.Contains($"WRITE TEST SUCCEEDED.{Environment.NewLine}B10 cell should contain number {b10} in it. C10 cell should contain number {c10}.", Log);
        }

        [Fact]
        public void Read_LogsTheNumbersInTheBook()
        {
            MakeBook(1.25, 8.5);
            Click("btnExcelRead");

            Assert.Contains("READ TEST SUCCEEDED.", Log);
            // Interpolation formats the numbers with the current culture, so the expected text
            // follows the machine's decimal separator.
            Assert.Contains($"B10 cell contains number {1.25} in it. C10 cell contains number {8.5}.", Log);
        }

        [Fact]
        public void Calculate_LogsAndSavesSumAndDifference()
        {
            // B10 = 7.5 and C10 = 2.0 give 7.5 + 2.0 = 9.5 and 7.5 − 2.0 = 5.5 in row 11 (index
            // 10). The formulas are stored without their leading "=".
            MakeBook(7.5, 2.0);
            Click("btnExcelCalculate");

            Assert.Contains("CALCULATIONS TEST SUCCEEDED.", Log);
            Assert.Contains($"equals {9.5}. C11 cell contains B10-C10 and equals {5.5}.", Log);
            var row = ReadBook().GetRow(10);
            Assert.Equal("B10+C10", row.GetCell(1).CellFormula);
            Assert.Equal(9.5, row.GetCell(1).NumericCellValue);
            Assert.Equal("B10-C10", row.GetCell(2).CellFormula);
            Assert.Equal(5.5, row.GetCell(2).NumericCellValue);
        }

        [Fact]
        public void Excel_MissingBookOrErrorValue_LogsFailure()
        {
            // The book at this path has not been made yet, so reading must fail.
            Find("tbExcelPath").Text = bookPath;
            Click("btnExcelRead");
            Assert.Contains("READ TEST FAILED.", Log);

            // B10 − C10 with text in C10 evaluates to an error cell.
            MakeBook(7.5, "text");
            Click("btnExcelCalculate");
            Assert.Contains("CALCULATIONS TEST FAILED.", Log);
            Assert.Contains("Cell contained #Value! error.", Log);
        }

        [Fact]
        public void Connect_ShowsTheRisingTagValue()
        {
            Click("btOPC");

            // The first handle a fresh client gives is 1. The ramp value changes every second, so
            // the second wait sees a change well within ten seconds.
            Assert.Contains("Subscribed: 1", Log);
            Assert.Equal("DISCONNECT", Find("btOPC").Text);
            var tagValue = Find("tbTagValue");
            Assert.True(WaitFor(() => tagValue.Text != ""));
            string first = tagValue.Text;
            Assert.True(WaitFor(() => tagValue.Text != first));
        }

        [Fact]
        public void Disconnect_StopsTheTagAndConnectTakesTheNewOne()
        {
            var tagValue = Find("tbTagValue");
            Click("btOPC");
            Assert.True(WaitFor(() => tagValue.Text != ""));

            Click("btOPC");
            Assert.Contains("Unsubscribed", Log);
            Assert.Equal("CONNECT", Find("btOPC").Text);

            // Ramp2 rises by two a second, so a value of Ramp1 would show as an odd number once
            // the first value of Ramp2 has replaced the last of Ramp1.
            Find("tbTagName").Text = "Simulation Examples.Functions.Ramp2";
            Click("btOPC");
            // This pump lets the first value of Ramp2 arrive. Any odd value in the next three
            // seconds fails, with that value as the message; for example, 37 seconds gives 37 × 2
            // % 100 = 74.
            WaitFor(() => false, 1.5);
            Assert.False(WaitFor(() => int.Parse(tagValue.Text) % 2 == 1, 3), tagValue.Text);
        }

        [Fact]
        public void Connect_UnknownTag_LogsCommunicationProblem()
        {
            // The server answers an unknown item with an empty line, which the client passes on as
            // a null Vtq.
            Find("tbTagName").Text = "Simulation Examples.Functions.Unknown";
            Click("btOPC");

            Assert.True(WaitFor(() => Log.Contains("Potential communication problem (ID = Simulation Examples.Functions.Unknown)")));
        }
    }
}
