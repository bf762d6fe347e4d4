/*
 * Classifies integrations as Valravik, Partner or ValravikInternal, with explicit values 0, 1 and
 * 2, so reordering the members does not change them.
 */
namespace AS.Core.Models
{
    public enum IntegrationType
    {
        Valravik = 0,
        Partner = 1,
        ValravikInternal = 2
    }
}
