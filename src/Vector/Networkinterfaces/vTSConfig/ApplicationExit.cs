/*
 * Maps numeric error codes to user-facing messages, shows them in a modal error box and can end
 * the process with the same code. The ErrorExit overloads optionally show the box and then always
 * call Environment.Exit. ShowErrorMsgBox only shows the box and returns, so callers that must keep
 * running call it directly. The static Verbose flag is set once at startup from the options and
 * decides whether an exception's message is appended.
 */
using CommandLine;
using System;
using System.Collections.Generic;
using System.Windows;

namespace Vector.Networkinterfaces.vTSConfig
{
    public class ApplicationExit
    {
        /// <summary>
        /// Code 1 holds the help text the parser builds from an empty argument list, wrapped at 70
        /// columns, so a usage error shows the usage.
        /// </summary>
        static Dictionary<long, string> ErrText = new Dictionary<long, string> {
                {1, CommandLine.Text.HelpText.AutoBuild(CommandLine.Parser.Default.ParseArguments<CommandLineOptions>(new string[0]), 70)},
                {2, "Object identity syntax error."},
                {3, "Device not connected."},
                {4, "Not flash."},
                {5, "Device not supported."},
                {6, "Could not load the configuration!\n\nPlease try a factory reset of the device."},
                {7, "Device default configuration not found."},
                {8, "Version of device configuration incompatible. Load the device default configuration instead the device configuration."},
                {9, "Could not write the configuration to device."},
                {10, "Device cannot be configured as another application uses the device already. Please close the other application and try again."},
                {11, "Configuration could not be activated. Fallback configuration was loaded."},
                { 12, "Timeout while discovering VTP device."},
                { 13, "VTP device connection address could not be determined."},
                { 14, "Invalid IP address format."},
                { 15, "XL-API error." }
            };

        static public bool Verbose = false;

        public static void ErrorExit(int code, bool withoutGui, string text = "")
        {
            if (!withoutGui)
            {
                // An explicit text wins over the table; with neither, code 4 shows its table entry
                // and code 42 shows "Exit code: 42".
                ShowErrorMsgBox(text.Length == 0 ? (ErrText.ContainsKey(code) ? ErrText[code] : "Exit code: " + code) : text);
            }
            Environment.Exit(code);
        }

        public static void ErrorExit(int code, Exception e)
        {
            ShowErrorMsgBox(code, e);
            Environment.Exit(code);
        }

        public static void ErrorExit(int code, Exception e, bool withoutGui)
        {
            if (!withoutGui)
            {
                ShowErrorMsgBox(code, e);
            }
            Environment.Exit(code);
        }

        public static void ShowErrorMsgBox(long nr, Exception e = null)
        {
            // A code missing from the table gives "Msg Nr 99 does not exist" for 99. The exception
            // message is added after a blank line only in verbose mode.
            string text = ErrText.ContainsKey(nr) ? ErrText[nr] : "Msg Nr " + nr + " does not exist";

            if (Verbose && e != null)
            {
                text += "\n\nVerbose:\n" + e.Message;
            }

            ShowErrorMsgBox(text);

        }

        private static void ShowErrorMsgBox(string text)
        {

            // The first open window's title is reused as caption; before any window exists, as
            // during startup, the fixed caption is used.
            MessageBox.Show(text, (Application.Current.Windows.Count > 0) ? Application.Current.Windows[0].Title : "Time sync device configuration",
                    MessageBoxButton.OK, MessageBoxImage.Hand);

        }
    }
}
