// Stand-in for the Sciter engine's value: a string, or a script function that native code calls back.
using System;

namespace H2OSciter
{
    public class SciterValue
    {
        private readonly string _text;
        private readonly Action<string> _function;

        public SciterValue(string text)
        {
            _text = text;
        }

        public SciterValue(Action<string> function)
        {
            _function = function;
        }

        public void Call(params SciterValue[] args)
        {
            foreach (var arg in args)
            {
                _function(arg._text);
            }
        }
    }
}
