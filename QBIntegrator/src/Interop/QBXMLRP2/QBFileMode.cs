using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
namespace Interop.QBXMLRP2
{
	// Type Library Derived from file "C:\Program Files\Common Files\Intuit\QuickBooks\QBXMLRP2.dll"
	// Types and members with custom attributes "TypeLibTypeAttribute", "FuncFlagsAttribute", or "VarFlagsAttribute" are not represented.

	[Guid("1BF2FE55-3BE7-44F7-AEC4-157814B73ADB")]
	[TypeIdentifier("4351618f-9059-4a79-b638-dcb8b97b3262", "Interop.QBXMLRP2.QBFileMode")]
	public enum QBFileMode
	{
		/// <summary>
		/// Values are fixed by the COM type library and must not be renumbered.
		/// </summary>
		qbFileOpenSingleUser = 0,
		qbFileOpenMultiUser = 1,
		qbFileOpenDoNotCare = 2
	}
}
