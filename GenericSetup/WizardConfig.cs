/*
 * Static settings read once from the wizard's JSON file: page order and resource strings for
 * labels.
 */
using System.Collections.Generic;

namespace GenericSetup
{
    public static class WizardConfig
    {
        public static string BundleId { get; internal set; }

        public static List<string> Pages { get; internal set; }

        public static Dictionary<string, string> Resources { get; internal set; }
    }
}
