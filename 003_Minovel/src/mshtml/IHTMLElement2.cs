/*
 * Exposes an HTML element's vertical and horizontal scroll offsets to managed code as a COM
 * interface reached through IDispatch, so reading or assigning either property calls into the
 * underlying document object.
 */
namespace mshtml
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("3050F434-98B5-11CF-BB82-00AA00BDCE0B"), TypeIdentifier]
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IHTMLElement2
    {
        /// <summary>
        /// Calls are routed by this dispatch ID rather than by the property name, so the getter and
        /// setter must repeat the same value.
        /// </summary>
        [DispId(-2147417053)]
        int scrollTop
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(-2147417053)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(-2147417053)]
            [param: In]
            set;
        }

        [DispId(-2147417052)]
        int scrollLeft
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(-2147417052)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(-2147417052)]
            [param: In]
            set;
        }
    }
}
