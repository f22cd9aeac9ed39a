/*
 * Strongly typed 64-bit handles for native objects, each with Null equal to zero.
 */
using System;
namespace XAMSDK.Types
{
  internal enum XSystemHandle : Int64 { Null=0 }
  internal enum XSetHandle : Int64 { Null=0 }
  internal enum XIteratorHandle : Int64 { Null=0 }
  internal enum XStreamHandle : Int64 { Null=0 }
  /// <summary>
  /// Public because the public XAsyncCallback delegate takes it as its parameter.
  /// </summary>
  public enum XAsyncHandle : Int64 { Null=0 }
  internal enum XAMHandle : Int64 { Null=0 }
}
