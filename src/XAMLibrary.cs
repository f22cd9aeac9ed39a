using System;
using XAMSDK.Types;
// The library object, whose fields the XAMObject members reach, and its connections.
namespace XAMSDK
{
  public class XAMLibrary : XAMObject
  {
#region Construction
    public XAMLibrary()
    {
      xamHandle = Constants.XAM_LIBRARY_HANDLE;
    }
#endregion
#region Connect
    public XSystem Connect(string xri)
    {
      XSystemHandle h;
      int       e = Imports.XAMLibrary_Connect(xri, out h);
      Helpers.CheckAndThrow(e,"XAMLibrary_Connect");
      XSystem xs = new XSystem(h);
      factoryObjects.Add(xs);
      return xs;
    }
#endregion
  }
}
