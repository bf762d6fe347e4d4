/*
 * Choices for a button: do nothing, add new, or link existing.
 */
namespace QBIntegrator.UserInterface
{
    public enum ButtonAction
    {
        DoNothing,
        AddNew,
        LinkExisting
    }
}
