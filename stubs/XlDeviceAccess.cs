// Stand-in for the device driver's API: the error that a device access raises.
using System;

namespace XlDeviceAccess.Api
{
    public enum XlStatus
    {
        XL_ERR_DEVICE_IN_USE = 1
    }

    public class XlException : Exception
    {
        public XlException(XlStatus status, string message) : base(message)
        {
            Status = status;
        }

        public XlStatus Status { get; private set; }
    }
}
