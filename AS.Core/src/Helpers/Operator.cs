/*
 * Two logical combinators, with explicit values 0 and 1.
 */
namespace AS.Core.Helpers;

public enum Operator
{
    And = 0,
    Or = 1,
}
