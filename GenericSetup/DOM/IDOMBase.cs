/*
 * Common contract for view-state controls: each exposes a mutable string Value.
 */
namespace GenericSetup.DOM
{
    public interface IDOMBase
    {
        string Value { get; set; }
    }
}
