// Stand-in for the Sciter engine's host window: renders nothing; each line of Console.In is one call of the page's script.
using System;

namespace H2OSciter
{
    public class CustomSciterHost
    {
        private bool _closed;

        public Func<string, string, SciterValue, bool> ScriptCall { get; set; }

        public static void InvokePost(Action action)
        {
            action();
        }

        public void LoadPage(string name)
        {
            Console.WriteLine("page " + name);
        }

        public void Run()
        {
            string line;
            while (!_closed && (line = Console.In.ReadLine()) != null)
            {
                var parts = line.Split(' ', 2);
                ScriptCall(parts[0], parts.Length > 1 ? parts[1] : null, new SciterValue(Console.WriteLine));
            }
        }

        public void Close()
        {
            _closed = true;
        }
    }
}
