// Stand-in for the QuickBooks QBFC15/QBXMLRP2 interop: lets callers use QBFileMode from this assembly.
namespace System.Runtime.InteropServices
{
    /// <summary>
    /// QBFileMode (the program's own file, compiled here) carries [TypeIdentifier], which would make
    /// compilers treat it as an embedded copy of a type that lives elsewhere. This assembly is where it
    /// lives, so within it the attribute binds to this inert stand-in, whose constructor signature
    /// compilers do not take for the interop marker.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    internal sealed class TypeIdentifierAttribute : Attribute
    {
        public TypeIdentifierAttribute(string scope, string identifier, bool inert = true) { }
    }
}
