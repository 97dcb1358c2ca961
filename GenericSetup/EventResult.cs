/*
 * The reply serialized to the script: a success flag and view state.
 */
using GenericSetup.EventHandlers;

namespace GenericSetup
{
    public class EventResult
    {
        public bool Succeed { get; set; }

        public IViewState ViewState { get; set; }
    }
}
