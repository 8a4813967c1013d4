/*
 * Starts the program: it parses the command line, opens the device, loads defaults and then the
 * configuration from device or file. It then either writes the configuration and exits (flash
 * mode) or opens the main window. Along the way it picks the view resource files and creates the
 * status provider that the window and view models share. Each known failure type ends the program
 * with its own exit code; in flash mode most of them exit without a message box.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Windows;

using Vector.Networkinterfaces.vTSConfig;
using Vector.Networkinterfaces.vTSConfig.Model;
using Vector.Networkinterfaces.vTSConfig.Properties;
using Vector.Networkinterfaces.vXXmodel;
using CommandLine;
using System;

namespace vTSconfig
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Set during startup before the main window is created; the window and its view models
        /// read it through Application.Current.
        /// </summary>
        public StatusModelProvider statusModelProvider = null;

        public List<string> ResourceFiles { get; set; }

        /// <summary>
        /// Maps normalized device names (no underscores or spaces, upper case) to the base name of
        /// their view resource file.
        /// </summary>
        public static readonly Dictionary<string, string> DevViews = new Dictionary<string, string>
        {
            { "VN1530", "SwHwSync" }, { "VN1531", "SwHwSync" },
            { "VN1610", "SwSync" }, { "VN1611", "SwSync"},
            { "VN1630", "SwHwSync" }, { "VN1640", "SwHwSync" }, { "VN1630LOG", "SwHwSync" },
            { "VN7570", "SwHwSync" }, { "VN7572", "SwHwSync" }, { "VN7610", "SwSync" },
            { "VN5240", "Hw1588Sync" }, { "VN5430", "HwSync" },
            { "VN5610", "SwHw1588Sync" }, { "VN5610A", "SwHw1588Sync" }, { "VN5620", "SwHwSync" }, { "VN5640", "SwHw1588Sync" }, { "VN5650", "SwHw1588Sync" },
            { "VX1161.41A", "Hw1588Sync" }, { "VX1161.41B", "Hw1588Sync" },
            { "VX1135", "HwSync" }
        };

        /// <summary>
        /// Directory of the entry assembly, used as the root for the DeviceView resource files.
        /// </summary>
        public static string GetApplicationsPath()
        {
            System.IO.FileInfo fi = new System.IO.FileInfo(Assembly.GetEntryAssembly().Location);
            return fi.DirectoryName;
        }

        private void Application_Startup(object sender, StartupEventArgs args)
        {
            string apppath = GetApplicationsPath();

            try
            {
                CommandLine.Parser.Default.ParseArguments<CommandLineOptions>(args.Args)
                    .WithNotParsed(o => {
                        // Passing false shows the usage text before exiting with code 1.
                        ApplicationExit.ErrorExit(1, false);
                    })
                    .WithParsed<CommandLineOptions>(o => {
                        DeviceConfiguration configuration = null;
                        ApplicationExit.Verbose = o.Verbose;

                        try
                        {
                            // Either remote flag marks the device as remote; the USB flag and the
                            // connection address tell how to reach it.
                            var device = new XLAPIDevice(o.ObjectIdentity, o.UsbRemoteTypeAndIndex || o.Ipv4RemoteAddress, o.UsbRemoteTypeAndIndex, o.ConnectionAddress);

                            configuration = new DeviceConfiguration(device, null);
                            ResourceFiles = new List<string>();
                            ResourceFiles.Add(apppath + "\\DeviceView\\Common.xaml");
                            string viewname;
                            // Example: a device named "ab_c 1" is looked up as "ABC1", and with
                            // the professional flag a view "SwSync" becomes "SwSyncPro.xaml".
                            // Unmapped devices use their raw name as the file name.
                            if (DevViews.TryGetValue(configuration.Device.Name.Replace("_", "").Replace(" ", "").ToUpper(), out viewname))
                            {
                                ResourceFiles.Add(apppath + "\\DeviceView\\" + viewname + (o.Professional ? "Pro" : "") + ".xaml");
                            }
                            else
                            {
                                ResourceFiles.Add(apppath + "\\DeviceView\\" + configuration.Device.Name + (o.Professional ? "Pro" : "") + ".xaml");
                            }

                            statusModelProvider = new StatusModelProvider(configuration, o);

                            // Defaults are loaded first so that, with the default flag skipping
                            // the next load, the configuration still holds them.
                            configuration.LoadDefault();

                            // Built as in the export dialog plus ".json"; for example, "Dev A" at
                            // index 2 gives "Dev_A_2.json", read on import and written on export.
                            string filename = configuration.Device.Name.Replace(" ", "_") + "_" + (configuration.Device.Index == uint.MaxValue ? configuration.Device.ArticleNumber + "_" + configuration.Device.SerialNumber : configuration.Device.Index.ToString()) + ".json";
                            if (!o.Factory)
                            {
                                configuration.Load(o.Import ? filename : null);
                            }
                            if (o.Flash)
                            {
                                configuration.Save(o.Export ? filename : null);
                                // In flash mode the process ends here with code 0, and no window
                                // is created.
                                Environment.Exit(0);
                            }
                            else
                            {
                                MainWindow mainWindow = new MainWindow();
                                mainWindow.Show();
                            }
                        }
                        catch (ObjectIdDeterminationException e)
                        {
                            ApplicationExit.ErrorExit(2, e, o.Flash);
                        }
                        catch (DeviceConnectionException e)
                        {
                            ApplicationExit.ErrorExit(3, e, o.Flash);
                        }
                        catch (ReadWriteConfigurationException e)
                        {
                            // This handler always shows the message box, even in flash mode.
                            ApplicationExit.ErrorExit(6, e);
                        }
                        catch (DeviceDefaultNotFoundException e)
                        {
                            ApplicationExit.ErrorExit(7, e, o.Flash);
                        }
                        catch (ConfigurationVersionException)
                        {
                            // Not fatal: the message is shown and startup falls back to defaults,
                            // which the main window then shows, also with --flash.
                            ApplicationExit.ShowErrorMsgBox(8, null);
                            try
                            {
                                configuration.LoadDefault();
                            }
                            catch (Exception ee)
                            {
                                // If even the defaults cannot be loaded, the program ends with
                                // code 7.
                                ApplicationExit.ErrorExit(7, ee, o.Flash);
                            }
                            // Set before the window is built so the status bar shows the defaults
                            // text from its first update.
                            statusModelProvider.Status = StatusModelProvider.ConfigurationStatus.LOAD_DEFAULT;
                            new MainWindow().Show();
                        }
                        catch (System.TimeoutException e)
                        {
                            ApplicationExit.ErrorExit(12, e, o.Flash);
                        }
                        catch (VtpTypeIndexDeterminationException e)
                        {
                            ApplicationExit.ErrorExit(13, e, o.Flash);
                        }
                        catch (System.FormatException e)
                        {
                            ApplicationExit.ErrorExit(14, e, o.Flash);
                        }
                        catch (XlDeviceAccess.Api.XlException ee)
                        {
                            // The XL error message is passed as the box text, so when the box is
                            // shown it includes that message whatever the verbose flag.
                            ApplicationExit.ErrorExit(15, o.Flash, ee.Message);
                        }
                        catch (Exception e)
                        {
                            ApplicationExit.ErrorExit(99, e, o.Flash);
                        }
                        
                    });
            }
            catch (Exception ee)
            {
                // Failures outside the handlers above end with code 99 and always show a box.
                ApplicationExit.ErrorExit(99, ee);
            }
        }
    }
}
