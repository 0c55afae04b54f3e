namespace mshtml
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// COM interop declaration of the browser engine's document; its root element is cast to IHTMLElement2.
    /// </summary>
    [Guid("3050F485-98B5-11CF-BB82-00AA00BDCE0B"), TypeIdentifier]
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IHTMLDocument3
    {
        [DispId(1075)]
        object documentElement
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1075)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
    }
}
