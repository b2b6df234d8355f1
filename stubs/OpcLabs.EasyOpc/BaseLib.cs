// Part of the replacement of the QuickOPC client (see EasyDAClient.cs).
using System;
using OpcLabs.EasyOpc.DataAccess;

namespace OpcLabs.BaseLib
{
    public static class VtqExtension
    {
        public static string DisplayValue(this DAVtq vtq)
        {
            return Convert.ToString(vtq.Value);
        }
    }
}
