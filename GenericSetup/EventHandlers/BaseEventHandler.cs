/*
 * Shared behavior for wizard page handlers. Close requests and cancellations answer the script by
 * posting the view state back through its callback, a close ends the host's loop, and GoBack and
 * GoNext shift the current page via Program.Move. Subclasses supply Run and the back and next
 * handlers.
 */
using H2OSciter;
using Newtonsoft.Json;

namespace GenericSetup.EventHandlers
{
    public abstract class BaseEventHandler : IBaseEventHandler
    {
        public abstract bool Run(SenderArgs senderArgs, string viewState, SciterValue asyncSenderCallback);

        public virtual bool OnLoad(SenderArgs senderArgs, IViewState vs, SciterValue asyncSenderCallback)
        {
            return true;
        }

        public abstract bool OnGoBack(SenderArgs senderArgs, IViewState vs, SciterValue asyncSenderCallback);

        public abstract bool OnGoNext(SenderArgs senderArgs, IViewState vs, SciterValue asyncSenderCallback);

        public bool OnCloseRequest(SenderArgs senderArgs, IViewState vs, SciterValue asyncSenderCallback)
        {
            return Answer(vs, asyncSenderCallback);
        }

        public bool OnCloseCanceled(SenderArgs senderArgs, IViewState vs, SciterValue asyncSenderCallback)
        {
            return Answer(vs, asyncSenderCallback);
        }

        public bool OnClose(SenderArgs senderArgs, IViewState vs, SciterValue asyncSenderCallback)
        {
            Program.Close();
            return true;
        }

        public virtual bool BeforeGoingNextPage(IViewState vs)
        {
            return true;
        }

        protected bool GoBack(SenderArgs senderArgs, IViewState vs, SciterValue asyncSenderCallback)
        {
            Program.Move(-1);
            return true;
        }

        /// <summary>
        /// Stepping past the last page closes the host instead of loading a page, which lets
        /// Program.Run start the carrier install.
        /// </summary>
        protected bool GoNext(SenderArgs senderArgs, IViewState vs, SciterValue asyncSenderCallback)
        {
            Program.Move(1);
            return true;
        }

        protected IViewState ReplaceControlsValueWithBundleResource(IViewState vs)
        {
            foreach (var control in vs.Controls.Values)
            {
                // Null values are skipped because a Dictionary lookup throws on a null key; values
                // not found in Resources, such as "not a key", are left as they are.
                if (control.Value != null && WizardConfig.Resources.TryGetValue(control.Value, out var text))
                {
                    control.Value = text;
                }
            }

            return vs;
        }

        private static bool Answer(IViewState vs, SciterValue asyncSenderCallback)
        {
            // The callback receives an EventResult with Succeed true and the given view state as
            // JSON; default serializer settings write no $type entries.
            CustomSciterHost.InvokePost(() =>
            {
                var eventResult = new EventResult
                {
                    Succeed = true,
                    ViewState = vs,
                };

                asyncSenderCallback.Call(new SciterValue(JsonConvert.SerializeObject(eventResult)));
            });

            return true;
        }
    }
}
