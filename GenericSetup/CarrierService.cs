/*
 * Runs the configured carrier process once and echoes its standard output; CarrierConfiguration
 * must be set before Install is called.
 */
using System;
using System.Diagnostics;

namespace GenericSetup
{
    public static class CarrierService
    {
        public static CarrierConfiguration CarrierConfiguration { get; set; }

        internal static void Install()
        {
            var startInfo = new ProcessStartInfo(CarrierConfiguration.FileName, CarrierConfiguration.RuntimeInstallCommandLine)
            {
                RedirectStandardOutput = true,
            };

            using (var process = Process.Start(startInfo))
            {
                // Reading the output to the end before WaitForExit stops a child that fills the
                // pipe from blocking both processes.
                Console.Write(process.StandardOutput.ReadToEnd());
                process.WaitForExit();
            }
        }
    }
}
