/*
 * Signature of the callback native code calls, cdecl, when an asynchronous operation reports back.
 */
using System.Runtime.InteropServices;
using XAMSDK.Types;
namespace XAMSDK.Types
{
  [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
  public delegate void XAsyncCallback(XAsyncHandle h);
}
