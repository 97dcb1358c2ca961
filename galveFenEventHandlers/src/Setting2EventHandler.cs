/*
 * Handles the events of a setup wizard page whose check boxes set characters in the runtime
 * install command line, and which appends a campaign switch chosen by bundle ID. Run turns the
 * incoming JSON view state into a ViewState and dispatches on the action name through _actions.
 * OnLoad caches the state on the first load and posts it back through the async callback. Going
 * back or forward replaces the cache with the page's current state. Going forward rebuilds the
 * command line in CarrierService.CarrierConfiguration before handing over to GoNext.
 */
using GenericSetup;
using GenericSetup.DOM;
using GenericSetup.EventHandlers;
using H2OSciter;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Text;

namespace galveFen.EventHandlers
{
    public class Setting2EventHandler : BaseEventHandler
    {
        #region View State

        /// <summary>
        /// Page state exchanged as JSON with the page, holding its controls keyed by control name.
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

        public Setting2EventHandler()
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
            // Only the first load builds the state; later loads resend the cached one.
            if (_viewState == null)
            {
                _viewState = new ViewState();

                if (vs != null)
                {
                    _viewState = (ViewState)ReplaceControlsValueWithBundleResource(vs);
                }
            }

            // The lambda reads _viewState when it runs, so it sends the field's value at that
            // moment inside an EventResult.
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
            var setting2ViewState = (ViewState)vs;

            string originalCommandLine = CarrierService.CarrierConfiguration.RuntimeInstallCommandLine;

            // Falls back to a fixed 16-character flag string when no command line is configured.
            if (string.IsNullOrEmpty(originalCommandLine))
            {
                originalCommandLine = "0000000101100000";
            }

            // Only the first space-separated token is kept, so any text after it in the stored
            // command line is dropped before the campaign suffix is added.
            var sb = new StringBuilder(originalCommandLine.Split(' ')[0]);

            int length = sb.Length;

            // Positions count back from the token's end. With the 16-character default, length is
            // 16: CheckBox1 writes index 2, CheckBox2 index 5, CheckBox3 indexes 11 and 0,
            // CheckBox4 index 1 and CheckBox5 index 10. A token shorter than 16 characters throws
            // ArgumentOutOfRangeException.
            sb[length - 14] = ((DOMCheckBox)setting2ViewState.Controls["CheckBox1"]).Checked ? '1' : '0';
            sb[length - 11] = ((DOMCheckBox)setting2ViewState.Controls["CheckBox2"]).Checked ? '1' : '0';
            sb[length - 5] = ((DOMCheckBox)setting2ViewState.Controls["CheckBox3"]).Checked ? '1' : '0';
            // CheckBox3 also drives this second position, so the characters at length - 5 and
            // length - 16 always match.
            sb[length - 16] = ((DOMCheckBox)setting2ViewState.Controls["CheckBox3"]).Checked ? '1' : '0';
            sb[length - 15] = ((DOMCheckBox)setting2ViewState.Controls["CheckBox4"]).Checked ? '1' : '0';
            sb[length - 6] = ((DOMCheckBox)setting2ViewState.Controls["CheckBox5"]).Checked ? '1' : '0';

            // With bundle UT009 the result is the edited token followed by " /CAMPAIGN 181";
            // bundles not listed in GetCampaignId add nothing.
            CarrierService.CarrierConfiguration.RuntimeInstallCommandLine = sb.ToString() + GetCampaignId(WizardConfig.BundleId);

            return base.BeforeGoingNextPage(vs);
        }

        /// <summary>
        /// Returns the campaign switch, with its leading space, for the three bundle IDs listed.
        /// Any other value, including null, returns an empty string.
        /// </summary>
        protected static string GetCampaignId(string bundleID)
        {
            var campaignId = string.Empty;
            switch (bundleID)
            {
                case "UT008":
                    campaignId = " /CAMPAIGN 180";
                    break;
                case "UT009":
                    campaignId = " /CAMPAIGN 181";
                    break;
                case "UT010":
                    campaignId = " /CAMPAIGN 182";
                    break;
            }
            return campaignId;
        }
    }
}
