/*
 * Handles the events of a setup wizard page whose three check boxes set characters in the runtime
 * install command line. Run turns the incoming JSON view state into a ViewState and dispatches on
 * the action name through _actions. OnLoad caches the state on the first load and posts it back to
 * the page through the async callback. Going back or forward replaces the cache with the page's
 * current state. Going forward first rewrites the command line in
 * CarrierService.CarrierConfiguration and then hands over to GoNext.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GenericSetup.EventHandlers;
using H2OSciter;
using Newtonsoft.Json;
using GenericSetup;
using GenericSetup.DOM;

namespace galveFen.EventHandlers
{
    public class Setting1EventHandler : BaseEventHandler
    {
        #region View State

        /// <summary>
        /// Page state exchanged as JSON with the page, holding its controls keyed by control name
        /// such as "CheckBox1".
        /// </summary>
        public class ViewState : IViewState
        {
            public Dictionary<string, IDOMBase> Controls { get; set; }

            public ViewState()
            {
                Controls = new Dictionary<string, IDOMBase>();
            }
        }

        #endregion

        /// <summary>
        /// Cached state, null until the first OnLoad and replaced by each OnGoBack or OnGoNext.
        /// </summary>
        private ViewState _viewState;

        private Dictionary<string, Func<SenderArgs, IViewState, SciterValue, bool>> _actions;

        public Setting1EventHandler()
        {
            Initialize();
        }

        private void Initialize()
        {
            // Maps each action name sent by the page to its handler; Run throws
            // KeyNotFoundException for any other name.
            _actions = new Dictionary<string, Func<SenderArgs, IViewState, SciterValue, bool>>
            {
                { "LOAD", OnLoad },
                { "GO_BACK", OnGoBack },
                { "GO_NEXT", OnGoNext },
                { "CLOSE_REQUEST", OnCloseRequest },
                { "CLOSE_CANCELED", OnCloseCanceled },
                { "CLOSE", OnClose },
            };
        }

        public override bool Run(SenderArgs senderArgs, string viewState, SciterValue asyncSenderCallback)
        {
            ViewState viewStateObj = null;

            // A null or empty string leaves the state null, and the handler receives null.
            if (!string.IsNullOrEmpty(viewState))
            {
                // Type names written into the JSON let each Controls value come back as its
                // concrete DOM type, which the DOMCheckBox casts below rely on.
                var setting = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.All };
                viewStateObj = JsonConvert.DeserializeObject<ViewState>(viewState, setting);
            }

            return _actions[senderArgs.Action](senderArgs, viewStateObj, asyncSenderCallback);
        }

        public override bool OnLoad(SenderArgs senderArgs, IViewState vs, SciterValue asyncSenderCallback)
        {
            // Only the first load builds the state; later loads send back the cached one
            // unchanged.
            if (_viewState == null)
            {
                _viewState = new ViewState();

                if (vs != null)
                {
                    _viewState = (ViewState)ReplaceControlsValueWithBundleResource(vs);
                }
            }

            // The lambda reads _viewState when it runs, so it sends whatever the field holds at
            // that moment, serialized inside an EventResult.
            CustomSciterHost.InvokePost(() =>
            {
                var eventResult = new EventResult
                {
                    Succeed = true,
                    ViewState = _viewState,
                };

                asyncSenderCallback.Call(new SciterValue(JsonConvert.SerializeObject(eventResult)));
            });

            return base.OnLoad(senderArgs, vs, asyncSenderCallback);
        }

        public override bool OnGoBack(SenderArgs senderArgs, IViewState vs, SciterValue asyncSenderCallback)
        {
            _viewState = (ViewState)vs;
            
            return GoBack(senderArgs, vs, asyncSenderCallback);
        }

        public override bool OnGoNext(SenderArgs senderArgs, IViewState vs, SciterValue asyncSenderCallback)
        {
            // A null state clears the cache and then fails in BeforeGoingNextPage at the Controls
            // lookup.
            _viewState = (ViewState)vs;

            // Its return value is ignored; the configuration is written before GoNext runs.
            BeforeGoingNextPage(vs);
            return GoNext(senderArgs, vs, asyncSenderCallback);
        }

        public override bool BeforeGoingNextPage(IViewState vs)
        {
            var setting1ViewState = (ViewState)vs;

            string originalCommandLine = CarrierService.CarrierConfiguration.RuntimeInstallCommandLine;

            // Falls back to a fixed 16-character flag string when no command line is configured.
            if (string.IsNullOrEmpty(originalCommandLine))
            {
                originalCommandLine = "0000000101100000";
            }

            var sb = new StringBuilder(originalCommandLine);

            // Positions count back from the end of the first space-separated token, but the whole
            // string is kept, including any text after that token. With the 16-character default,
            // length is 16 and the three boxes write indexes 14, 12 and 13. A first token shorter
            // than 4 characters throws ArgumentOutOfRangeException.
            int length = originalCommandLine.Split(' ')[0].Length;

            sb[length - 2] = ((DOMCheckBox)setting1ViewState.Controls["CheckBox1"]).Checked ? '1' : '0';
            sb[length - 4] = ((DOMCheckBox)setting1ViewState.Controls["CheckBox2"]).Checked ? '1' : '0';
            sb[length - 3] = ((DOMCheckBox)setting1ViewState.Controls["CheckBox3"]).Checked ? '1' : '0';

            CarrierService.CarrierConfiguration.RuntimeInstallCommandLine = sb.ToString();

            return base.BeforeGoingNextPage(vs);
        }
    }
}
