/*
 * Holds one settable flag, which is enabled unless configured otherwise.
 */
namespace ManagementInterface
{
    public class ManagementInterfaceOptions
    {
        public bool DefaultDraftingCommandOncePerAlertEnabled { get; set; } = true;
    }
}
