// Part of the replacement of the QuickOPC client (see EasyDAClient.cs).
using OpcLabs.EasyOpc.DataAccess;

namespace OpcLabs.EasyOpc.DataAccess.OperationModel
{
    public class DAItemGroupArguments
    {
        public DAItemGroupArguments(string machineName, string serverClass, string itemId, int updateRate, object state)
        {
            MachineName = machineName;
            ServerClass = serverClass;
            ItemDescriptor = new DAItemDescriptor(itemId);
            UpdateRate = updateRate;
            State = state;
        }

        public string MachineName { get; }
        public string ServerClass { get; }
        public DAItemDescriptor ItemDescriptor { get; }
        public int UpdateRate { get; }
        public object State { get; }
    }

    public class EasyDAItemChangedEventArgs : System.EventArgs
    {
        public EasyDAItemChangedEventArgs(DAItemGroupArguments arguments, DAVtq vtq)
        {
            Arguments = arguments;
            Vtq = vtq;
        }

        public DAItemGroupArguments Arguments { get; }

        /// <summary>
        /// Null when the item could not be read.
        /// </summary>
        public DAVtq Vtq { get; }
    }
}
