/*
 * Connects to an OPC Data Access server through one EasyDAClient and runs three tests on an Excel
 * workbook, logging results to the tbLog box. FormMain_Load must run first: it creates the client
 * and hooks ItemChanged, which every later OPC call relies on. The connect button subscribes one
 * item; each change notification stores its display value in the shared tagValue field, and
 * timerGUI copies that field into tbTagValue. The Excel buttons each open a new ExcelTest on the
 * path in tbExcelPath, take two numbers from it and report them in the log.
 */
using OpcLabs.BaseLib;
using OpcLabs.EasyOpc.DataAccess;
using OpcLabs.EasyOpc.DataAccess.OperationModel;
using System;
using System.Windows.Forms;

namespace ExcelOPC64
{
	public partial class FormMain : Form
	{
		private enum STATUS
		{
			OFF = 0,
			ON = 1
		};

		private string OPCMachineName = "127.0.0.1";
		private string OPCServerClass = "Kepware.KEPServerEX.V6";
		/// <summary>
		/// Requested update rate in milliseconds, passed to the server with the subscription.
		/// </summary>
		private int OPC_UPDATE_RATE = 1000;

		/// <summary>
		/// Tracks whether btOPC is in connect or disconnect mode; only btOPC_Click changes it.
		/// </summary>
		private STATUS conStatus = STATUS.OFF;

		private EasyDAClient easyDAClient = null;
		/// <summary>
		/// Latest display value of the subscribed item, written by EasyDAClient_ItemChanged and
		/// read by timerGUI_Tick; null until the first notification arrives.
		/// </summary>
		private string tagValue = null;
		

		public FormMain()
		{
			InitializeComponent();
		}

		private void FormMain_Load(object sender, EventArgs e)
		{
			easyDAClient = new EasyDAClient();

			easyDAClient.ItemChanged += new EasyDAItemChangedEventHandler(EasyDAClient_ItemChanged);

			tbOPCMachineName.Text = OPCMachineName;
			tbOPCServerClass.Text = OPCServerClass;

		}

		private void EasyDAClient_ItemChanged(object sender, EasyDAItemChangedEventArgs e)
		{
			// A null Vtq means no value came with the notification, so the item id is logged and
			// nothing is stored.
			if (e.Vtq == null)
			{
				tbLog.AppendText("Potential communication problem (ID = " + e.Arguments.ItemDescriptor.ItemId + ")");
				tbLog.AppendText(Environment.NewLine);
				return;
			}

			try
			{
				string value = e.Vtq.DisplayValue();
				// State is the last argument SubscribeTag gives the item group, so a subscription
				// made there arrives as 1. A State that is not a boxed int throws here and is
				// logged under the SubscribeTag() header.
				int state = (int)e.Arguments.State;
				switch (state)
				{
					case 1: //Subscribing to tag
						tagValue = value;
						break;
					default:
						break;
				}
			}
			catch (Exception ex)
			{
				HandleException("SubscribeTag()", ex);
			}
		}

		/// <summary>
		/// The designer sets no Interval, so the timer ticks at the WinForms default of 100 ms, and
		/// only while connected.
		/// </summary>
		private void timerGUI_Tick(object sender, EventArgs e)
		{
			
			tbTagValue.BeginInvoke(new Action(() => {
				tbTagValue.Text = tagValue;
			}));
			
		}

		private void btOPC_Click(object sender, EventArgs e)
		{
			// SubscribeTag and UnsubscribeTag catch their own errors; a failed subscribe leaves the
			// state and button text as they are, a failed unsubscribe still flips them.
			switch (conStatus)
			{
				case STATUS.OFF:
					if (!SubscribeTag())
						break;
					// Re-checking Enabled keeps a second Start or Stop from mattering if the timer
					// state and conStatus ever disagree.
					if (!timerGUI.Enabled)
						timerGUI.Start();
					btOPC.Text = "DISCONNECT";
					conStatus = STATUS.ON;
					break;
				case STATUS.ON:
					UnsubscribeTag();
					if (timerGUI.Enabled)
						timerGUI.Stop();
					btOPC.Text = "CONNECT";
					conStatus = STATUS.OFF;
					break;
				default:
					break;
			}
		}

		private void HandleException(string header, Exception e)
		{
			// The header is upper-cased and timestamped; the whole exception text follows,
			// including any stack trace.
			tbLog.AppendText(String.Format("[{0}] {1} FAILED.", DateTime.Now, header.ToUpper()));
			tbLog.AppendText(Environment.NewLine);
			tbLog.AppendText(String.Format("{0}", e));
			tbLog.AppendText(Environment.NewLine + Environment.NewLine);
		}

		private void HandleMessage(string header, string message)
		{
			tbLog.AppendText(String.Format("[{0}] {1} SUCCEEDED.", DateTime.Now, header.ToUpper()));
			tbLog.AppendText(Environment.NewLine);
			tbLog.AppendText(message);
			tbLog.AppendText(Environment.NewLine + Environment.NewLine);
		}

		private bool SubscribeTag()
		{
			try
			{
				// One group argument is built from the current text boxes, so edits there apply
				// only to the next connect.
				var activeRequests = new DAItemGroupArguments[]
				{
					new DAItemGroupArguments(tbOPCMachineName.Text, tbOPCServerClass.Text, tbTagName.Text, OPC_UPDATE_RATE, 1)
				};

				var subscriptionHandles = easyDAClient.SubscribeMultipleItems(activeRequests);

				tbLog.AppendText(String.Format("Subscribed: {0}", subscriptionHandles.Length));
				tbLog.AppendText(Environment.NewLine);
				return true;
			}
			catch (Exception e)
			{
				HandleException("SubscribeTag()", e);
				return false;
			}
		}

		private void UnsubscribeTag()
		{
			try
			{
				// Removes every subscription on this client, not only the one SubscribeTag made.
				easyDAClient.UnsubscribeAllItems();
				tbLog.AppendText("Unsubscribed");
				tbLog.AppendText(Environment.NewLine);
			}
			catch (Exception e)
			{
				HandleException("UnsubscribeTag()", e);
			}
		}

		private void btnExcelWrite_Click(object sender, EventArgs e)
		{
			try
			{
				double B10 = 0;
				double C10 = 0;

				// ReadTest, WriteTest and CalcaulationsTest each return a pair that is
				// deconstructed into the two cell values shown in the log.
				using (var excelTest = new ExcelTest(tbExcelPath.Text))
				{
					(B10, C10) = excelTest.WriteTest();
					excelTest.Dispose();
				}

				HandleMessage("Write test", $"B10 cell should contain number {B10} in it. C10 cell should contain number {C10}.");
			}
			catch (Exception ex)
			{
				HandleException("Write test", ex);
			}
		}

		private void btnExcelRead_Click(object sender, EventArgs e)
		{
			try
			{
				double B10 = 0;
				double C10 = 0;

				using (var excelTest = new ExcelTest(tbExcelPath.Text))
				{
					(B10, C10) = excelTest.ReadTest();
					excelTest.Dispose();
				}

				HandleMessage("Read test", $"B10 cell contains number {B10} in it. C10 cell contains number {C10}.");
			}
			catch (Exception ex)
			{
				HandleException("Read test", ex);
			}
		}

		private void btnExcelCalculate_Click(object sender, EventArgs e)
		{
			try
			{
				double B11 = 0;
				double C11 = 0;

				using (var excelTest = new ExcelTest(tbExcelPath.Text))
				{
					(B11, C11) = excelTest.CalcaulationsTest();
					excelTest.Dispose();
				}

				HandleMessage("Calculations test", $"B11 cell contains B10+C10 and equals {B11}. C11 cell contains B10-C10 and equals {C11}.");
			}
			catch (Exception ex)
			{
				HandleException("Calculations test", ex);
			}
		}
	}
}
