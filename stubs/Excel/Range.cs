/*
 * Range objects here come from the in-memory RangeClass instead of a running Excel, so the
 * dispatch ids and marshalling attributes have no effect on calls through them.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
	[ComImport, InterfaceType((short) 2),
    Guid("00020846-0000-0000-C000-000000000046")]
	public partial interface Range : IEnumerable
	{
		[return: MarshalAs(UnmanagedType.Struct)]
		[MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(237)]
		object AutoFit();
		
		[MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(-4)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, 
                           MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		IEnumerator GetEnumerator();

		[DispId(238)]
		Range Cells
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(238)]
			get;
		}

		[IndexerName("_Default")]
		[DispId(0)]
		dynamic this[
		[In, Optional, MarshalAs(UnmanagedType.Struct)] object RowIndex, 
		[In, Optional, MarshalAs(UnmanagedType.Struct)] object ColumnIndex]
		{
			[return: MarshalAs(UnmanagedType.Struct)]
			[MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(0)]
			get;
			[param: In, Optional, MarshalAs(UnmanagedType.Struct)]
			[MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(0)]
			set;
		}


		[DispId(258)]
		Range Rows
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(258)]
			get;
		}
		
		[DispId(129)]
		Interior Interior
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(129)]
			get;
		}
            
	}
}
