/*
 * Wraps a native XAM system handle and exposes its operations as methods and properties. Each
 * method passes the handle to a matching Imports function, then hands the returned error code to
 * Helpers.CheckAndThrow with the native call's name before using any output. The synchronous open,
 * create and copy calls wrap the new native XSet handle in an XSet and add it to the inherited
 * factoryObjects list. Their asynchronous overloads instead return an XAsyncObject tagged with the
 * operation type. Properties read system fields through the inherited GetField and ContainsField
 * on every access.
 */
using System;
using XAMSDK.Types;
// 18.8.3.1.5
namespace XAMSDK
{
  public class XSystem : XAMObject
  {
    /// <summary>
    /// First argument to every Imports call in this class.
    /// </summary>
    internal XSystemHandle handle;
#region Construction
    // Used in constructing XAMSDK to create
    // an XSystem object from a handle.
    internal XSystem(XSystemHandle h)
    {
      handle=h;
      // Both handle types are Int64 enums, so this cast keeps the numeric value and the base class
      // refers to the same native object.
      xamHandle = (XAMHandle)handle;
    }
#endregion
#region Open
    public XSet OpenXSet(XUID xuid,
                         string mode)
    {
      XSetHandle h;
      int       e = Imports.XSystem_OpenXSet(handle,
                                             xuid,
                                             mode,
                                             out h);
      // The check runs before the XSet is built, so a failed open throws and nothing is added to
      // factoryObjects.
      Helpers.CheckAndThrow(e,"XSystem_OpenXSet");
      XSet xs = new XSet(h);
      // Adding the XSet to the inherited factoryObjects list ties it to this system object; the
      // asynchronous overloads skip this step.
      factoryObjects.Add(xs);
      return xs;
    }

    /// <summary>
    /// Returns without waiting for the open; opID and callback go straight to the native call, and
    /// the result is tagged XSetOpen.
    /// </summary>
    public XAsyncObject OpenXSet(XUID xuid,
                                 string mode,
                                 Int64 opID,
                                 XAsyncCallback callback)
    {
      XAsyncHandle h;
      int       e = Imports.XSystem_AsyncOpenXSet(handle,
                                             xuid,
                                             mode,
                                             opID,
                                             callback,
                                             out h);
      Helpers.CheckAndThrow(e,"XSystem_AsyncOpenXSet");
      return new XAsyncObject(h,XAsyncType.XSetOpen);
    }
#endregion
#region Create
    public XSet CreateXSet()
    {
      XSetHandle h;
      // Always uses modify mode; this method has no mode parameter.
      int       e = Imports.XSystem_CreateXSet(handle,
                                               Constants.XSET_MODE_MODIFY,
                                               out h);
      Helpers.CheckAndThrow(e,"XSystem_CreateXSet");
      XSet xs = new XSet(h);
      factoryObjects.Add(xs);
      return xs;
    }

    public XQuery CreateXQuery(string queryStr,bool inBinding)
    {
      // Support is read from the system field on every call, so an unsupported system throws
      // NOT_SUPPORTED before any XSet is created.
      if(!QueryLevel1)
        throw new XAMException(Errors.NOT_SUPPORTED,"CreateXQuery");
      // Each query gets its own new XSet from CreateXSet, which is also added to factoryObjects.
      return new XQuery(handle,
                        CreateXSet(),
                        queryStr,
                        inBinding);
    }

    public XQuery CreateXQuery(string queryStr)
    {
      // Defaults inBinding to true.
      return CreateXQuery(queryStr,true);
    }
#endregion
#region Copy
    // CopyXSet
    public XSet CopyXSet(XUID xuid,string mode)
    {
      XSetHandle h;
      int e = Imports.XSystem_CopyXSet(handle,
                                       xuid,
                                       mode,
                                       out h);
      // Same order as OpenXSet: check the code, then wrap and register the copied XSet.
      Helpers.CheckAndThrow(e,"XSystem_CopyXSet");
      XSet xs = new XSet(h);
      factoryObjects.Add(xs);
      return xs;
    }

    // async variant
    public XAsyncObject CopyXSet(XUID xuid,
                                 string mode,
                                 Int64 opID,
                                 XAsyncCallback callback)
    {
      XAsyncHandle h;
      int e = Imports.XSystem_AsyncCopyXSet(handle,
                                            xuid,
                                            mode,
                                            opID,
                                            callback,
                                            out h);
      Helpers.CheckAndThrow(e,"XSystem_AsyncCopyXSet");
      // Tagged XSetCopy; unlike the synchronous copy, no XSet is added to factoryObjects.
      return new XAsyncObject(h,XAsyncType.XSetCopy);
    }
#endregion
    // 18.8.3.1.9
    public override void GetPolicies()
    {
      // policyList is filled only while empty, so later calls do nothing; six of the eight policy
      // types are loaded, and Access and BaseRetention are not queried here.
      if(policyList.Count==0) {
        GetPolicies(XPolicyType.Management,
                    Constants.XSYSTEM_MANAGEMENT_POLICY_LIST);
        GetPolicies(XPolicyType.AutoDelete,
                    Constants.XSYSTEM_AUTODELETE_POLICY_LIST);
        GetPolicies(XPolicyType.Shred,
                    Constants.XSYSTEM_SHRED_POLICY_LIST);
        GetPolicies(XPolicyType.Storage,
                    Constants.XSYSTEM_STORAGE_POLICY_LIST);
        GetPolicies(XPolicyType.RetentionEnabled,
                    Constants.XSYSTEM_RETENTION_ENABLED_POLICY_LIST);
        GetPolicies(XPolicyType.RetentionDuration,
                    Constants.XSYSTEM_RETENTION_DURATION_POLICY_LIST);
      }
    }
    // 18.8.3.1.6
    public void DeleteXSet(XUID xuid)
    {
      int e = Imports.XSystem_DeleteXSet(handle,xuid);
      Helpers.CheckAndThrow(e,"XSystem_DeleteXSet");
    }
    // 18.8.3.1.7
    protected override void Close()
    {
      int e = Imports.XSystem_Close(handle);
      Helpers.CheckAndThrow(e,"XSystem_Close");
    }
    // 18.8.3.1.10
    public void Authenticate(string credentials)
    {
      // Process the credentials stream
      XStreamHandle h = XStreamHandle.Null;
      // The native call hands back a stream handle for the credentials, which is closed below; the
      // length sent is credentials.Length, a char count that includes any embedded null
      // characters.
      int       e = Imports.XSystem_Authenticate(handle,
                                                 credentials,
                                                 credentials.Length,
                                                 out h);
      Helpers.CheckAndThrow(e,"XSystem_Authenticate");      
      // Close the credentials stream.
      e = Imports.XStream_Close(h);
      Helpers.CheckAndThrow(e,"XSystem_Authenticate - stream closure");
    }
    public void Authenticate()
    {
      // The default credential is two ANONYMOUS parts split by a null character, so the length
      // sent is 9 + 1 + 9 = 19.
      Authenticate("ANONYMOUS\0ANONYMOUS");
    }

    // 18.8.3.1.11
    public void Abandon()
    {
      int e = Imports.XSystem_Abandon(handle);
      Helpers.CheckAndThrow(e,"XSystem_Abandon");
    }
    
    // 18.8.3.1.12
    public bool XSetRetained(XUID xuid)
    {
      bool retained;
      int e = Imports.XSystem_IsXSetRetained(handle,xuid,out retained);
      Helpers.CheckAndThrow(e,"XSystem_IsXSetRetained");
      return retained;
    }
    // 18.8.3.1.13
    public void HoldXSet(XUID xuid,XString holdID)
    {
      int e = Imports.XSystem_HoldXSet(handle,xuid,holdID);
      Helpers.CheckAndThrow(e,"XSystem_HoldXSet");
    }
    // 18.8.3.1.14
    public void ReleaseXSet(XUID xuid,XString holdID)
    {
      int e = Imports.XSystem_ReleaseXSet(handle,xuid,holdID);
      Helpers.CheckAndThrow(e,"XSystem_ReleaseXSet");
    }
    // 18.8.3.1.15
    public bool XSetAccessible(XUID xuid,Int64 mode)
    {
      bool accessible;
      // Unlike OpenXSet and CopyXSet, mode here is an Int64 passed unchanged; the answer comes
      // back as a bool rather than an exception.
      int e = Imports.XSystem_AccessXSet(handle,
                                         xuid,
                                         mode,
                                         out accessible);
      Helpers.CheckAndThrow(e,"XSystem_AccessXSet");
      return accessible;
    }
    // 18.8.3.1.16
    public DateTime XSetAccessTime(XUID xuid)
    {
      XString accessTime = new XString();
      int e = Imports.XSystem_GetXSetAccessTime(handle,
                                                xuid,
                                                accessTime);
      Helpers.CheckAndThrow(e,"XSystem_GetXSetAccessTime");
      // The time arrives as text and is parsed with the invariant culture so the result does not
      // depend on the machine's locale; text DateTime.Parse cannot read throws FormatException.
      return DateTime.Parse(accessTime, System.Globalization.CultureInfo.InvariantCulture);
    }

    // 18.8.3.1.18
    public XString Identity
    {
      get
      {
        // Each read allocates a new XString and fills it from the field, so the value is fetched
        // again on every access.
        XString i = new XString();
        GetField(Constants.XSYSTEM_IDENTITY,i);
        return i;
      }
    }
    // 18.8.3.1.20
    public XString SASLDefault
    {
      get
      {
        XString s = new XString();
        GetField(Constants.XSYSTEM_SASL_DEFAULT,s);
        return s;
      }
    }
    // 18.8.3.1.21
    public XString Authentication
    {
      get
      {
        XString a = new XString();
        GetField(Constants.XSYSTEM_AUTH_IDENTITY_AUTHENTICATION,
                 a);
        return a;
      }
    }
    // 18.8.3.1.22
    public XString Authorization
    {
      get
      {
        XString a = new XString();
        GetField(Constants.XSYSTEM_AUTH_IDENTITY_AUTHORIZATION,
                 a);
        return a;
      }
    }
    // 18.8.3.1.23
    public DateTime Time
    {
      get
      {
        DateTime t = new DateTime();
        // DateTime fields use the out overload of GetField, which assigns t, so the initial value
        // is never returned.
        GetField(Constants.XSYSTEM_TIME,out t);
        return t;
      }
    }
    // 18.8.3.1.24
    public DateTime Expiration
    {
      get
      {
        DateTime e = new DateTime();
        GetField(Constants.XSYSTEM_AUTH_EXPIRATION,out e);
        return e;
      }
    }
    // 18.8.3.1.26
    public Int64 MaxFields
    {
      get
      {
        // Limits are read from the system fields on each access; nothing is cached.
        Int64 f=0;
        GetField(Constants.XSYSTEM_MAX_FIELDS,out f);
        return f;
      }
    }
    // 18.8.3.1.27
    public Int64 MaxStreamSize
    {
      get
      {
        Int64 s=0;
        GetField(Constants.XSYSTEM_MAX_SIZE_OF_XSTREAM,out s);
        return s;
      }
    }
    // 18.8.3.1.28
    public bool Commit
    {
      get
      {
        bool c = false;
        // Each capability flag maps one property to one field; CreateXQuery depends on
        // QueryLevel1.
        GetField(Constants.XSYSTEM_JOB_COMMIT_SUPPORTED,out c);
        return c;
      }
    }
    public bool Continuance
    {
      get
      {
        bool qc = false;
        GetField(Constants.XSYSTEM_JOB_QUERY_CONTINUANCE_SUPPORTED,out qc);
        return qc;
      }
    }
    public bool QueryLevel1
    {
      get
      {
        bool q1 = false;
        GetField(Constants.XSYSTEM_JOB_QUERY_LEVEL1_SUPPORTED,out q1);
        return q1;
      }
    }
    public bool QueryLevel2
    {
      get
      {
        bool q2 = false;
        GetField(Constants.XSYSTEM_JOB_QUERY_LEVEL2_SUPPORTED,out q2);
        return q2;
      }
    }
    // 18.8.3.1.29
    public bool AutoDelete
    {
      get
      {
        bool ad=false;
        GetField(Constants.XSYSTEM_AUTODELETE,out ad);
        return ad;
      }
    }
    // 18.8.3.1.31
    public bool Shred
    {
      get
      {
        bool s=false;
        GetField(Constants.XSYSTEM_SHRED,out s);
        return s;
      }
    }
    public bool Authenticated
    {
      get
      {
        // Tests only that the authentication identity field exists, not its value.
        return ContainsField(Constants.XSYSTEM_AUTH_IDENTITY_AUTHENTICATION);
      }
    }
  }
}
