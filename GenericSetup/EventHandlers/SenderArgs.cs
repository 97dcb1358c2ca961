/*
 * Carries the script call's action name, such as GO_NEXT or CLOSE.
 */
namespace GenericSetup.EventHandlers
{
    public class SenderArgs
    {
        public string Action { get; set; }
    }
}
