// Stand-in for the outside model library: the errors it raises while finding a device and
// reading or writing its configuration.
using System;

namespace Vector.Networkinterfaces.vXXmodel
{
    public class ObjectIdDeterminationException : Exception
    {
        public ObjectIdDeterminationException(string message) : base(message) { }
    }

    public class VtpTypeIndexDeterminationException : Exception
    {
        public VtpTypeIndexDeterminationException(string message) : base(message) { }
    }

    public class DeviceConnectionException : Exception
    {
        public DeviceConnectionException(string message) : base(message) { }
    }

    public class DeviceDefaultNotFoundException : Exception
    {
        public DeviceDefaultNotFoundException(string message) : base(message) { }
    }

    public class ReadWriteConfigurationException : Exception
    {
        public ReadWriteConfigurationException(string message, Exception inner = null) : base(message, inner) { }
    }

    public class ConfigurationVersionException : Exception
    {
        public ConfigurationVersionException(string message) : base(message) { }
    }
}
