/*
 * Reads WizardConfig.json into WizardConfig and the carrier settings, then runs the host, sending
 * each script call to the handler keyed by the current page's name. Handlers shift the static page
 * index through Move. Stepping past the last page closes the host, and Run installs the carrier
 * once the index has reached the page count.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GenericSetup.EventHandlers;
using H2OSciter;
using Newtonsoft.Json.Linq;

namespace GenericSetup
{
    public class Program
    {
        private static CustomSciterHost _host;

        private static int _page;

        public Dictionary<string, IBaseEventHandler> EventHandlers { get; set; }

        public Program(string[] args)
        {
            var config = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "WizardConfig.json")));

            WizardConfig.BundleId = (string)config["BundleId"];
            WizardConfig.Pages = config["Pages"].ToObject<List<string>>();
            WizardConfig.Resources = config["Resources"].ToObject<Dictionary<string, string>>();
            CarrierService.CarrierConfiguration = config["Carrier"].ToObject<CarrierConfiguration>();
        }

        public virtual void Run()
        {
            _page = 0;
            // EventHandlers needs a key for every page name, or a script call throws
            // KeyNotFoundException.
            _host = new CustomSciterHost
            {
                ScriptCall = (action, viewState, callback) =>
                    EventHandlers[WizardConfig.Pages[_page]].Run(new SenderArgs { Action = action }, viewState, callback),
            };

            _host.LoadPage(WizardConfig.Pages[_page]);
            _host.Run();

            // A close or the end of input before the last page leaves _page below Count, so
            // nothing is installed.
            if (_page == WizardConfig.Pages.Count)
            {
                CarrierService.Install();
            }
        }

        internal static void Move(int step)
        {
            if (_page + step < 0)
            {
                return;
            }

            _page += step;

            // With two pages, a step of 1 from index 1 gives 2, which equals Count, so the host
            // closes.
            if (_page == WizardConfig.Pages.Count)
            {
                _host.Close();
            }
            else
            {
                _host.LoadPage(WizardConfig.Pages[_page]);
            }
        }

        internal static void Close()
        {
            _host.Close();
        }
    }
}
