// Stand-in for the dongle driver's COM interop assembly: only the members that HardLockMng calls,
// in vtable order after IUnknown. The native half (libole32.so) answers them with 'no dongle'.
using System.Runtime.InteropServices;

namespace TINYLib
{
    [ComImport]
    [Guid("6E1C2D4A-8B3F-4C59-9A7E-2F1D0B5C3A91")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface Tiny
    {
        void FirstTinyHID([MarshalAs(UnmanagedType.BStr)] string hidKey);

        int TinyErrCode { get; }

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDataPartitionHID(int partition, int length);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSerialNumberHID();

        void DisconnectFromTinyHID();
    }
}
