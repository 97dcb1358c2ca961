/*
 * Receives each script call: action name, raw view-state text and reply callback.
 */
using H2OSciter;

namespace GenericSetup.EventHandlers
{
    public interface IBaseEventHandler
    {
        bool Run(SenderArgs senderArgs, string viewState, SciterValue asyncSenderCallback);
    }
}
