using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace Microsoft.Office.Interop.Excel
{

	/// <summary>
	/// This Guid is the one of Excel's own Interior.
	/// InterfaceType 2 is IDispatch, so calls are dispatched by DispId.
	/// </summary>
	[ComImport,
    Guid("00020870-0000-0000-C000-000000000046"),
    InterfaceType((short) 2)]
	public interface Interior
	{
		[DispId(99)]
		object Color
		{
			[return: MarshalAs(UnmanagedType.Struct)]
			[MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(99)]
			get;
			[param: In, MarshalAs(UnmanagedType.Struct)]
			[MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(99)]
			set;
		}
	}
}
