/*
 * Tags an XAsyncObject with the kind of asynchronous operation it tracks.
 */
namespace XAMSDK.Types
{
  public enum XAsyncType
  {
    XSetOpen=0,
    XSetCommit=1,
    XSetCopy=2,
    XStreamOpenInput=3,
    XStreamOpenOutput=4,
    XStreamClose=5,
    XStreamRead=6,
    XStreamWrite=7
  }
}
