// Replaces the OPC DA client of the QuickOPC library, which no registry here serves, and OPC DA
// itself (DCOM), which these machines lack: the client asks the server on the named machine for
// each subscribed item over TCP. stubs/OpcServer stands in for that server.
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using OpcLabs.EasyOpc.DataAccess.OperationModel;

namespace OpcLabs.EasyOpc.DataAccess
{
    public delegate void EasyDAItemChangedEventHandler(object sender, EasyDAItemChangedEventArgs e);

    public class DAItemDescriptor
    {
        public DAItemDescriptor(string itemId)
        {
            ItemId = itemId;
        }

        public string ItemId { get; }
    }

    public class DAVtq
    {
        public DAVtq(object value)
        {
            Value = value;
        }

        public object Value { get; }
    }

    public class EasyDAClient
    {
        /// <summary>
        /// The port that the server stand-in listens on.
        /// </summary>
        private const int Port = 50135;

        // Events reach the handler on the thread that created the client.
        private readonly SynchronizationContext context = SynchronizationContext.Current;
        private CancellationTokenSource subscriptions = new CancellationTokenSource();
        private int lastHandle;

        public event EasyDAItemChangedEventHandler ItemChanged;

        public int[] SubscribeMultipleItems(DAItemGroupArguments[] argumentsArray)
        {
            var handles = new int[argumentsArray.Length];
            for (int i = 0; i < argumentsArray.Length; i++)
            {
                var arguments = argumentsArray[i];
                var token = subscriptions.Token;
                new Thread(() => Poll(arguments, token)) { IsBackground = true }.Start();
                handles[i] = ++lastHandle;
            }
            return handles;
        }

        public void UnsubscribeAllItems()
        {
            subscriptions.Cancel();
            subscriptions = new CancellationTokenSource();
        }

        /// <summary>
        /// Reads the item every update rate and raises ItemChanged for the first value and for
        /// each change, with a null Vtq while the item can't be read.
        /// </summary>
        private void Poll(DAItemGroupArguments arguments, CancellationToken token)
        {
            bool first = true;
            string last = null;
            while (!token.IsCancellationRequested)
            {
                string value = Read(arguments);
                if (first || value != last)
                {
                    first = false;
                    last = value;
                    var e = new EasyDAItemChangedEventArgs(arguments, value == null ? null : new DAVtq(value));
                    SendOrPostCallback raise = state =>
                    {
                        if (!token.IsCancellationRequested)
                        {
                            ItemChanged?.Invoke(this, e);
                        }
                    };
                    if (context != null)
                    {
                        context.Post(raise, null);
                    }
                    else
                    {
                        raise(null);
                    }
                }
                token.WaitHandle.WaitOne(arguments.UpdateRate);
            }
        }

        /// <summary>
        /// Asks the server for one value: one line "server class TAB item id" out, the value back;
        /// an empty answer means the server refused the item. Null when it can't be read.
        /// </summary>
        private static string Read(DAItemGroupArguments arguments)
        {
            try
            {
                using (var client = new TcpClient(arguments.MachineName, Port))
                using (var stream = client.GetStream())
                {
                    var writer = new StreamWriter(stream);
                    writer.Write(arguments.ServerClass + "\t" + arguments.ItemDescriptor.ItemId + "\n");
                    writer.Flush();
                    string value = new StreamReader(stream).ReadLine();
                    return String.IsNullOrEmpty(value) ? null : value;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
