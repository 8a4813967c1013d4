/*
 * Declares the command-line grammar parsed at startup. The object identity is the first positional
 * value and is required; an optional connection address is the second. Flags pick the
 * configuration source, the write target, how much of the view is shown and how verbose errors
 * are. Any parsing failure, including a missing identity, ends the program with code 1 and the
 * usage text.
 */
using System;
using CommandLine;
using CommandLine.Text;

namespace Vector.Networkinterfaces.vTSConfig
{
    public class CommandLineOptions
    {
        [Value(0, MetaName = "Object Identity", Required = true, HelpText="Object Identity for device. Syntax: /device:%s/hwindex:%d or /device:%s/article:%s/serial:%s")]
        public string ObjectIdentity { get; set; }

        [Option('f', "flash", Required = false, HelpText = "Write loaded configuration without opening the graphical application.")]
        public bool Flash { get; set; }

        [Option('p', "professional", Required = false, HelpText = "Shows all options of configuration, regardless if supported or not.")]
        public bool Professional { get; set; }

        [Option('e', "export", Required = false, HelpText = "Flashing will write the configuration to a file instead to device." +
            "The file is created to working directory (i.e. VN1630_0.json).")]
        public bool Export { get; set; }

        [Option('i', "import", Required = false, HelpText = "Reads configuration from file instead from device. The file is read from working directory (i.e. VN1630_0.json).")]
        public bool Import { get; set; }

        /// <summary>
        /// With this flag set, startup skips loading from device or file, so the defaults loaded
        /// just before stay in effect.
        /// </summary>
        [Option('d', "default", Required = false, HelpText = "Reads configuration from device default configuration.")]
        public bool Factory { get; set; }

        [Option('v', "verbose", Required = false, HelpText = "On error show more output (i.e. Exception message)")]
        public bool Verbose { get; set; }

        /// <summary>
        /// The two remote options sit in different sets ("usb" and "ip"), so the parser rejects
        /// giving both. Either one marks the device as remote when it is created.
        /// </summary>
        [Option('u', "usbRemoteTypeAndIndex", SetName="usb", Required = false, HelpText = "Specifies the VTP devices USB hw type and index")]
        public bool UsbRemoteTypeAndIndex { get; set; }

        [Value(1, MetaName = "ConnectionAddress", Required = false, HelpText = "Connection address, for option 'usbRemoteTypeAndIndex' hw type and index (syntax: [type]:[index]) or for option 'ipv4RemoteAddress' IP address.")]
        public string ConnectionAddress { get; set; }

        [Option('a', "ipv4RemoteAddress", SetName="ip", Required = false, HelpText = "Specifies the VTP device IP address")]
        public bool Ipv4RemoteAddress { get; set; }
    }
}
