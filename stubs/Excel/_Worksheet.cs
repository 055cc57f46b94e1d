/*
 * In this stub, WorksheetClass serves these members from an in-memory sheet instead of driving
 * Excel.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    [ComImport,
    Guid("000208D8-0000-0000-C000-000000000046")]
    public partial interface _Worksheet
    {
        [DispId(238)]
        Range Cells
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(238)]
            get;
        }

        [DispId(241)]
        Range Columns
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(241)]
            get;
        }


        [DispId(412)]
        Range UsedRange
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall), DispId(412), LCIDConversion(0)]
            get;
        }

        /// <summary>
        /// WorksheetClass uses only Filename and writes through ClosedXML, ignoring FileFormat,
        /// Password and the other arguments, which Excel honours.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1925)]
        void SaveAs([In, MarshalAs(UnmanagedType.BStr)] string Filename, 
        [Optional, In, MarshalAs(UnmanagedType.Struct)] object FileFormat, 
        [Optional, In, MarshalAs(UnmanagedType.Struct)] object Password, 
        [Optional, In, MarshalAs(UnmanagedType.Struct)] object WriteResPassword, 
        [Optional, In, MarshalAs(UnmanagedType.Struct)] object ReadOnlyRecommended, 
        [Optional, In, MarshalAs(UnmanagedType.Struct)] object CreateBackup, 
        [Optional, In, MarshalAs(UnmanagedType.Struct)] object AddToMru, 
        [Optional, In, MarshalAs(UnmanagedType.Struct)] object TextCodepage, 
        [Optional, In, MarshalAs(UnmanagedType.Struct)] object TextVisualLayout, 
        [Optional, In, MarshalAs(UnmanagedType.Struct)] object Local);
    }
}
