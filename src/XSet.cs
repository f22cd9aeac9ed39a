using System;
using System.Collections.Generic;
using XAMSDK.Types;
// An XSet: its fields, through XAMObject, and its commit. Every live wrapper is kept in a static
// list, locked on the list itself, so that Get turns a handle back into its wrapper.
namespace XAMSDK
{
  public class XSet : XAMObject
  {
    internal XSetHandle handle;
    internal static List<XSet> objects = new List<XSet>();
#region Construction
    internal XSet(XSetHandle h)
    {
      lock(objects) {
        handle=h;
        xamHandle = (XAMHandle)handle;
        objects.Add(this);
      }
    }

    // The registered wrapper of the handle, or a new one.
    internal static XSet Get(XSetHandle h)
    {
      lock(objects) {
        XSet xs = objects.Find(delegate(XSet o){return o.handle == h;});
        return xs ?? new XSet(h);
      }
    }
#endregion
#region Close
    protected override void Close()
    {
      lock(objects) {
        int e = Imports.XSet_Close(handle);
        Helpers.CheckAndThrow(e,"XSet_Close");
        objects.Remove(this);
      }
    }
#endregion
#region Commit
    public XUID Commit()
    {
      XUID xuid = new XUID();
      int  e = Imports.XSet_Commit(handle,xuid);
      Helpers.CheckAndThrow(e,"XSet_Commit");
      return xuid;
    }

    public XAsyncObject Commit(Int64 opID,
                               XAsyncCallback callback)
    {
      XAsyncHandle h;
      int       e = Imports.XSet_AsyncCommit(handle,
                                             opID,
                                             callback,
                                             out h);
      Helpers.CheckAndThrow(e,"XSet_AsyncCommit");
      return new XAsyncObject(h,XAsyncType.XSetCommit);
    }
#endregion
  }
}
