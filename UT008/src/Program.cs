using System;

namespace UT008
{
  /// <summary>
  /// Provides the entrypoint for the setup.
  /// </summary>
  class Program
  {
    private static PartnerSetup partnerSetup;

    /// <summary>
    /// The main entry point for the setup
    /// </summary>
    [STAThread]
    private static void Main(string[] args)
    {
      // Command-line arguments pass unchanged to the base setup program's constructor.
      partnerSetup = new PartnerSetup(args);
      partnerSetup.Run();
    }
  }
}
