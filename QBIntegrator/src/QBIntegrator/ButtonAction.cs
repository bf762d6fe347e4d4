/*
 * Names three choices with implicit values: DoNothing 0, AddNew 1 and LinkExisting 2.
 */
namespace QBIntegrator
{
    public enum ButtonAction
    {
        DoNothing = 0,
        AddNew,
        LinkExisting
    }
}
