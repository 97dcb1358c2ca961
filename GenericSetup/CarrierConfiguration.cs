/*
 * Holds the executable path and arguments that the carrier install starts.
 */
namespace GenericSetup
{
    public class CarrierConfiguration
    {
        public string FileName { get; set; }

        public string RuntimeInstallCommandLine { get; set; }
    }
}
