/*
 * Passes the command-line arguments to the generic setup base and registers two named event
 * handlers before the base runs the configuration.
 */
using GenericSetup;
using GenericSetup.EventHandlers;
using galveFen.EventHandlers;

namespace UT008
{
  /// <summary>
  /// PartnerSetup
  /// </summary>
  internal class PartnerSetup : GenericSetup.Program
  {
    internal PartnerSetup(string[] args)
      : base(args)
    {
      // Assigned after the base constructor, so this map replaces any handlers the base set.
      EventHandlers = new System.Collections.Generic.Dictionary<string, IBaseEventHandler>() {
      {"Setting1EventHandler", new Setting1EventHandler()},
      {"Setting2EventHandler", new Setting2EventHandler()},

      };
    }

    /// <summary>
    /// Start executing the configuration
    /// </summary>
    public override void Run()
    {
      // Runs the base setup unchanged.
      base.Run();

    }
  }
}
