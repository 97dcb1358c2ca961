/*
 * A checkbox control's state: its text value and whether it is ticked.
 */
namespace GenericSetup.DOM
{
    public class DOMCheckBox : IDOMBase
    {
        public string Value { get; set; }

        public bool Checked { get; set; }
    }
}
