/*
 * A page's controls keyed by name, as exchanged with the script.
 */
using System.Collections.Generic;
using GenericSetup.DOM;

namespace GenericSetup.EventHandlers
{
    public interface IViewState
    {
        Dictionary<string, IDOMBase> Controls { get; set; }
    }
}
