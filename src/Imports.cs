using System;
using System.Runtime.InteropServices;
using System.Text;

namespace XAMSDK
{
    #region Static Classes

    /// <summary>
    /// The Imports class is the internal representation of PInvokes used in XAMSDK.
    /// </summary>
    sealed class Imports
    {
        #region XAM Specific Methods
        /// <summary>
        /// The XAMLibrary_Connect is used to connect to a XAM Compliant Enterprise System.  Connection is made
        /// to the enterprise system and a XAM Compliant DLL handle is returned.
        /// </summary>
        /// <param name="inConnectString"> The connection string represents the parameters used to connect to the
        ///                                XAM enterprise system.  The "system" parameter is used to denote the
        ///                                resource name to be found as "system://<system>/xam".  Each XAM compliant DLL
        ///                                will parse out their specific parameters needed for connection.</param>
        /// <param name="outXSystem"> This is an opaque pointer that represents that connection made by XAMLibrary_Connect().
        ///                           This connection represents all the incoming and outgoing connections made through XAMSDK
        ///                           through the XAM compliant DLL.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XAMLibrary_Connect(string inConnectString, out Types.XSystemHandle outXSystem);

        /// <summary>
        /// The XAM_GetErrorToken() returns the specific error token used by the underlying DLL.  If the 
        /// error returned by a call indicates the XAM compliant DLL had more information about
        /// handling the error, the user may call XAM_GetErrorToken() passing in the informational object
        /// handle and the opaque error value.The XAM compliant DLL will look up the correct error string to
        /// display to the user.
        /// </summary>
        /// <param name="inHandle"> This is an opaque pointer to any struct created by the XAMLibrary connection.
        ///                         You may pass in NULL for this value if you are unsure if a valid handle 
        ///                         existed. Genertal practice would be to call XAM_GetErrorToken() with both
        ///                         parameters flowing back to the XAMLibrary for resolution of error.</param>
        /// <param name="inStatus"> This is an error value used by the underlying XAMLibrary to identify the type
        ///                         of error message to be displayed.</param>
        /// <param name="outToken"> The error token from the underlying XAM compliant DLL.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall, 
        CharSet = CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool XAM_GetErrorToken(Types.XAMHandle inHandle, int inStatus, 
        StringBuilder outToken);

        /// <summary>
        /// This function opens an iterator that allows the user to retrieve either all field names 
        /// or fields name that match a specified title pattern.
        /// </summary>
        /// <param name="inHandle"> An opaque XAM handle.</param>
        /// <param name="inPattern"> The field names that match the title pattern.</param>
        /// <param name="outIterator"> Returns an opaque iterator handle.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XAM_OpenFieldIterator(Types.XAMHandle inHandle, string inPattern, 
        out Types.XIteratorHandle outIterator);

        /// <summary>
        /// Checks whether or not the field exists.
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inName">The name of the field.</param>
        /// <param name="outContained">Returns true if field is in the XSet or XStream.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XAM_ContainsField(Types.XAMHandle inHandle, string inName, 
        [MarshalAs(UnmanagedType.I1)]out bool outContained);

        /// <summary>
        /// This function sets the binding attribute of a field to true.  The field must exist.  If you save an
        /// XSet with a valid xuid and leave the binding attribute false, the value will not be saved to the 
        /// XSystem.  All fields that contain values must be flagged as binding before they can be saved.
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inName">The name of the field.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XAM_SetFieldAsBinding(Types.XAMHandle inHandle, string inName);

        /// <summary>
        /// This function sets the binding attribute of a field to false.  The field must exist.  Once a field is 
        /// saved to the XSystem, its value may not be changed.  To clear a saved value set the field to NULL and
        /// then mark the field as non-binding.
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inName">The name of the field.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XAM_SetFieldAsNonbinding(Types.XAMHandle inHandle, string inName);

        /// <summary>
        /// This function gets the underlying type of a field.  The types returned are the same as XAMSDK.Types.FieldTypes.
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inName">The name of the field.</param>
        /// <param name="outType">Returns the data type of the field.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall, 
        CharSet = CharSet.Ansi)]
        public static extern int XAM_GetFieldType(Types.XAMHandle inHandle, string inName, 
        StringBuilder outType);

        /// <summary>
        /// This function returns the length of the underlying field.  The returned value represents the size in bytes of:
        /// 1. For booleans and number types, this function returns the size of 8 bytes, where all the bytes are needed for 
        /// XAM_SetDouble() where the maximum and minimum values can be up to 2.225E-308. 
        /// 2. For XUID types, this function returns 8 bytes to accomodate an 8 byte input. 
        /// 3. For a string, the length excludes the null terminator. 
        /// 4. For a stream, the length represents the gross consumption of all its data.
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inName">The name of the field.</param>
        /// <param name="outLength">The size in bytes of the field.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XAM_GetFieldLength(Types.XAMHandle inHandle, string inName, 
        out long outLength);

        /// <summary>
        /// This function checks if the fields Binding flag is true or false.
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inName">The name of the field.</param>
        /// <param name="outBinding">true if the field is binding, false if it is not.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XAM_GetFieldBinding(Types.XAMHandle inHandle, string inName, 
        [MarshalAs(UnmanagedType.I1)]out bool outBinding);

        /// <summary>
        /// This function checks if the field is read only.  Fields that exist in the reserved space of the XSet or XStream
        /// are marked as read only.  Fields created by the user are marked as not read only.  A user cannot modify a field
        /// that is marked as read only.  It can only be modified by XAM.DLLs that may want to use the reserved space for
        /// other purposes (like for maintaining Saved XStream de-duplication).
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inName">The name of the field.</param>
        /// <param name="outReadOnly">true or false.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XAM_GetFieldReadOnly(Types.XAMHandle inHandle, string inName, 
        [MarshalAs(UnmanagedType.I1)]out bool outReadOnly);

        /// <summary>
        /// This function deletes a field from memory if the binding flag is set to false.  Fields that are not deleted
        /// will get saved to the underlying XSystem.
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inName">The name of the field.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XAM_DeleteField(Types.XAMHandle inHandle, string inName);

        /// <summary>
        /// This function adds a new field to an XStream or XSet with a boolean value.
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inName">The name of the field.</param>
        /// <param name="inBinding">Enterprise System binding attribute.</param>
        /// <param name="inValue">The value stored in the field.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XAM_CreateBoolean(Types.XAMHandle inHandle, string inName, 
        [MarshalAs(UnmanagedType.I1)]bool inBinding, [MarshalAs(UnmanagedType.I1)]bool inValue);

        /// <summary>
        /// This function adds a new field to an XStream or XSet with an integer value.
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inName">The name of the field.</param>
        /// <param name="inBinding">Enterprise System binding attribute.</param>
        /// <param name="inValue">The value stored in the field.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XAM_CreateInt(Types.XAMHandle inHandle, string inName, 
        [MarshalAs(UnmanagedType.I1)]bool inBinding, long inValue);

        /// <summary>
        /// This function adds a new field to an XStream or XSet with a double value.
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inName">The name of the field.</param>
        /// <param name="inBinding">Enterprise System binding attribute.</param>
        /// <param name="inValue">The value stored in the field.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XAM_CreateDouble(Types.XAMHandle inHandle, string inName, 
        [MarshalAs(UnmanagedType.I1)]bool inBinding, double inValue);

        /// <summary>
        /// This function adds a new field to an XStream or XSet with an XUID value.
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inName">The name of the field.</param>
        /// <param name="inBinding">Enterprise System binding attribute.</param>
        /// <param name="inValue">The value stored in the field.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XAM_CreateXUID(Types.XAMHandle inHandle, string inName, 
        [MarshalAs(UnmanagedType.I1)]bool inBinding, byte[] inValue);

        /// <summary>
        /// This function adds a new field to an XStream or XSet with a string value.
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inName">The name of the field.</param>
        /// <param name="inBinding">Enterprise System binding attribute.</param>
        /// <param name="inValue">The value stored in the field.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall, 
        CharSet = CharSet.Ansi)]
        public static extern int XAM_CreateString(Types.XAMHandle inHandle, string inName, 
        [MarshalAs(UnmanagedType.I1)]bool inBinding, string inValue);

        /// <summary>
        /// This function adds a new field to an XStream or XSet with a datetime value.
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inName">The name of the field.</param>
        /// <param name="inBinding">Enterprise System binding attribute.</param>
        /// <param name="inValue">The value stored in the field.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall, 
        CharSet = CharSet.Ansi)]
        public static extern int XAM_CreateDatetime(Types.XAMHandle inHandle, string inName, 
        [MarshalAs(UnmanagedType.I1)]bool inBinding, StringBuilder inValue);

        /// <summary>
        /// This function sets the value of a boolean field.  The field must already be created.
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inName">The name of the field.</param>
        /// <param name="inValue">The value stored in the field.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XAM_SetBoolean(Types.XAMHandle inHandle, string inName, 
        [MarshalAs(UnmanagedType.I1)]bool inValue);
        
        /// <summary>
        /// This function sets the value of an integer field.  The field must already be created.
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inName">The name of the field.</param>
        /// <param name="inValue">The value stored in the field.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XAM_SetInt(Types.XAMHandle inHandle, string inName, long inValue);

        /// <summary>
        /// This function sets the value of a double field.  The field must already be created.
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inName">The name of the field.</param>
        /// <param name="inValue">The value stored in the field.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XAM_SetDouble(Types.XAMHandle inHandle, string inName, double inValue);

        /// <summary>
        /// This function sets the value of an XUID field.  The field must already be created.
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inName">The name of the field.</param>
        /// <param name="inValue">The value stored in the field.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XAM_SetXUID(Types.XAMHandle inHandle, string inName, byte[] inValue);

        /// <summary>
        /// This function sets the value of a string field.  The field must already be created.
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inName">The name of the field.</param>
        /// <param name="inValue">The value stored in the field.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall, 
        CharSet = CharSet.Ansi)]
        public static extern int XAM_SetString(Types.XAMHandle inHandle, string inName, string inValue);

        /// <summary>
        /// This function sets the value of a datetime field.  The field must already be created.
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inName">The name of the field.</param>
        /// <param name="inValue">The value stored in the field.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall, 
        CharSet = CharSet.Ansi)]
        public static extern int XAM_SetDatetime(Types.XAMHandle inHandle, string inName, StringBuilder inValue);

        /// <summary>
        /// This function retrieves the value of a boolean field.
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inName">The name of the field.</param>
        /// <param name="outValue">The value stored in the field.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XAM_GetBoolean(Types.XAMHandle inHandle, string inName, [MarshalAs(UnmanagedType.I1)]out bool outValue);

        /// <summary>
        /// This function retrieves the value of an integer field.
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inName">The name of the field.</param>
        /// <param name="outValue">The value stored in the field.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XAM_GetInt(Types.XAMHandle inHandle, string inName, out long outValue);

        /// <summary>
        /// This function retrieves the value of a double field.
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inName">The name of the field.</param>
        /// <param name="outValue">The value stored in the field.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XAM_GetDouble(Types.XAMHandle inHandle, string inName, out double outValue);

        /// <summary>
        /// This function retrieves the value of an XUID field.
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inName">The name of the field.</param>
        /// <param name="outValue">The value stored in the field.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XAM_GetXUID(Types.XAMHandle inHandle, string inName, byte[] outValue);

        /// <summary>
        /// This function retrieves the value of a string field in a StringBuilder format.
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inName">The name of the field.</param>
        /// <param name="outValue">The value stored in the field.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern int XAM_GetString(Types.XAMHandle inHandle, string inName, StringBuilder outValue);

        /// <summary>
        /// This function retrieves the value of a datetime field in a string.
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inName">The name of the field.</param>
        /// <param name="outValue">The value stored in the field.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern int XAM_GetDatetime(Types.XAMHandle inHandle, string inName, StringBuilder outValue);

        /// <summary>
        /// This function adds a new field to an XStream or XSet with an XStream value.
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inName">The name of the field.</param>
        /// <param name="inBinding">Enterprise System binding attribute.</param>
        /// <param name="inType">The suggested MIME Type pass in NULL or "" if not needed.</param>
        /// <param name="outXStream">Returns an opaque XStream object handle.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern int XAM_CreateXStream(Types.XAMHandle inHandle, string inName, [MarshalAs(UnmanagedType.I1)]bool inBinding, string inType, out Types.XStreamHandle outXStream);

        /// <summary>
        /// This function opens an XStream to be used for streaming reads or writes.
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inName">The name of the field.</param>
        /// <param name="inMode">A string mode used like the ANSI fopen mode.</param>
        /// <param name="outXStream">Returns the opaque XStream handle.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern int XAM_OpenXStream(Types.XAMHandle inHandle, string inName, string inMode, out Types.XStreamHandle outXStream);
        #endregion

        #region XSystem Specific Methods

        /// <summary>
        /// This function closes the connection to the XSystem.
        /// </summary>
        /// <param name="inHandle"> An opaque XAM handle.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XSystem_Close(Types.XSystemHandle inHandle);

        /// <summary>
        /// This function creates an XSet.
        /// </summary>
        /// <param name="inHandle"> An opaque XAM handle.</param>
        /// <param name="inMode"> This parameter will always be set to NULL.</param>
        /// <param name="outXSet"> Returns an opaque XSet handle.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern int XSystem_CreateXSet(Types.XSystemHandle inHandle, string inMode, out Types.XSetHandle outXSet);

        /// <summary>
        /// This function opens an XSet with only the reserved bindable fields loaded in memory.
        /// </summary>
        /// <param name="inHandle"> An opaque XAM handle.</param>
        /// <param name="inXUID"> The unique document name</param>
        /// <param name="inMode"> The file mode "r", "rw", or "w"</param>
        /// <param name="outXSet"> Returns an opaque XSet handle.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern int XSystem_CopyXSet(Types.XSystemHandle inHandle, byte[] inXUID, string inMode, out Types.XSetHandle outXSet);

        /// <summary>
        /// This function opens an XSet with all metadata loaded in memory.
        /// </summary>
        /// <param name="inHandle"> An opaque XAM handle.</param>
        /// <param name="inXUID"> The unique document name</param>
        /// <param name="inMode"> The file mode "r", "rw", or "w"</param>
        /// <param name="outXSet"> Returns an opaque XSet handle.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern int XSystem_OpenXSet(Types.XSystemHandle inHandle, byte[] inXUID, string inMode, out Types.XSetHandle outXSet);

        /// <summary>
        /// This function deletes an XSet and its corresponding XStrams regardless of the effective
        /// retention period and if its underlying implementation supports record holds.  In other
        /// words, delete the XSet even if one or more holds were previously placed on the XSet and not yet
        /// released.
        /// </summary>
        /// <param name="inHandle"> An opaque XAM handle.</param>
        /// <param name="inXUID"> The unique document name</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XSystem_DeleteXSet(Types.XSystemHandle inHandle, byte[] inXUID);

        /// <summary>
        /// This function determines whether the records is currently retained.
        /// </summary>
        /// <param name="inHandle"> An opaque XAM handle.</param>
        /// <param name="inXUID"> The unique document name</param>
        /// <param name="outRetained"> Returns true if the XSet is retained, otherwise false.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XSystem_IsXSetRetained(Types.XSystemHandle inHandle, byte[] inXUID, 
        [MarshalAs(UnmanagedType.I1)]out bool outRetained);

        /// <summary>
        /// This function holds the XSet and its corresponding XStreams for the supplied document from being
        /// deleted. This does not prevent the record's effective retention period from elapsing.
        /// </summary>
        /// <param name="inHandle"> An opaque XAM handle.</param>
        /// <param name="inXUID"> The unique document name</param>
        /// <param name="inHoldID"> The user-supplied identifier used to group holds on an XSet and its
        ///                         corresponding XStreams.  The validity of the string is left up to the
        ///                         underlying XAM compliant DLL.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern int XSystem_HoldXSet(Types.XSystemHandle inHandle, byte[] inXUID, string inHoldID);

        /// <summary>
        /// This function removes any existing holds on the XSet and its corresponding XStreams.
        /// </summary>
        /// <param name="inHandle"> An opaque XAM handle.</param>
        /// <param name="inXUID"> The unique document name</param>
        /// <param name="inHoldID"> The user-supplied identifier used to group holds on an XSet and its
        ///                         corresponding XStreams.  The validity of the string is left up to the
        ///                         underlying XAM compliant DLL.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern int XSystem_ReleaseXSet(Types.XSystemHandle inHandle, byte[] inXUID, string inHoldID);

        /// <summary>
        /// This function updates the access time and count of outstanding opens of the XSet and its corresponding
        /// XStreams.  The XSystem_AccessXSet() passes generic access flags down to the underlying XAM compliant
        /// DLL, but it only has to handle the lowest significant 16 bits.  The upper 48 bits are intended for use by 
        /// the XAM compliant DLLs, and should be zero for 2.1. 
        /// </summary>
        /// <param name="inHandle"> An opaque XAM handle.</param>
        /// <param name="inXUID"> The unique document name</param>
        /// <param name="inMode"> 16-bits interpreted by the underlying XAM compliant DLL.  The upper 48-bits are
        ///                       reserved by XAM compliant DLL implementers.
        /// </param>
        /// <param name="outAccessible"> Returns true if the XSet is accessible</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XSystem_AccessXSet(Types.XSystemHandle inHandle, byte[] inXUID,
        long inMode, [MarshalAs(UnmanagedType.I1)]out bool outAccessible);

        /// <summary>
        /// This function gets the access time of an XSet and its corresponding XStreams.  The access time will
        /// in ISO-8601 non-interval format or in a standard hexidecimal format.
        /// </summary>
        /// <param name="inHandle"> An opaque XAM handle.</param>
        /// <param name="inXUID"> The unique document name</param>
        /// <param name="outAccessTime"> The last access time that the XSet was accessed.  This is represented
        ///                              in ISO-8601 non-interval format, excluding the timezone field.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall, 
        CharSet = CharSet.Ansi)]
        public static extern int XSystem_GetXSetAccessTime(Types.XSystemHandle inHandle, byte[] inXUID, 
        StringBuilder outAccessTime);

        /// <summary>
        /// This function takes a buffer of values specified in number of bytes and creates an authentication 
        /// record and places it in the underlying enterprise XSystem.  The function returns a readable XStream of 
        /// metadata that describes the authentication record it created.
        /// </summary>
        /// <param name="inHandle"> An opaque XAM handle.</param>
        /// <param name="inBuffer"> The buffer containing the data to create an authentication record
        ///                         for the specific XAM compliant DLL in use.
        /// </param>
        /// <param name="inByteCount"> The number of bytes in the array.</param>
        /// <param name="outXStream"> Returns an opaque XStream object handle.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern int XSystem_Authenticate(Types.XSystemHandle inHandle, string inBuffer, 
        long inByteCount, out Types.XStreamHandle outXStream);
        #endregion

        #region XIterator Specific Methods
        /// <summary>
        /// This function closes the iterator to be garbage collected.
        /// </summary>
        /// <param name="inHandle">An opaque iterator handle.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XIterator_Close(Types.XIteratorHandle inHandle);

        /// <summary>
        /// This function signals whether there are more values that can be iterated.
        /// </summary>
        /// <param name="inHandle">An opaque iterator handle.</param>
        /// <param name="outHasNext">Returns true or false.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XIterator_HasNext(Types.XIteratorHandle inHandle, [MarshalAs(UnmanagedType.I1)]out bool outHasNext);

        /// <summary>
        /// This function returns the next valid value based on the iterators
        /// </summary>
        /// <param name="inHandle">An opaque iterator handle.</param>
        /// <param name="outNext">Returns a value.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern int XIterator_Next(Types.XIteratorHandle inHandle, StringBuilder outNext);
        #endregion

        #region XSet Methods

        /// <summary>
        /// This function commits the XSet its corresponding XStreams and to the underlying XSystem implementation.
        /// Once the function completes, the opaque XSet object is implicitly closed.   Any attempts to use it
        /// thereafter is unsupported.
        /// </summary>
        /// <param name="inHandle"> An opaque XAM handle.</param>
        /// <param name="outXUID"> Returns the unique XUID value</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XSet_Commit(Types.XSetHandle inHandle, byte[] outXUID);

        /// <summary>
        /// This function closes an XSet and its corresponding XStreams, essentially not performing
        /// any modifications to the underlying XSystem other than unlocking any resources the XSet and
        /// XStream generated.
        /// </summary>
        /// <param name="inHandle"> An opaque XAM handle.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XSet_Close(Types.XSetHandle inHandle);

        /// <summary>
        /// This function exports an XSet and its corresponding XStreams from the XSystem.  The exported
        /// document will be provided in a XAM specific BLOB that is returned on the XStream.
        /// </summary>
        /// <param name="inHandle"> An opaque XAM handle.</param>
        /// <param name="outXStream">An opaque XStream handle.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XSet_OpenExportXStream(Types.XSetHandle inHandle, out Types.XStreamHandle outXStream);

        /// <summary>
        /// This function allows the user to create an XSet and its corresponding XStreams using a previously
        /// exported XStream returned by the XSet_OpenExportXStream() function.
        /// </summary>
        /// <param name="inHandle"> An opaque XAM handle.</param>
        /// <param name="outXStream">An opaque XStream handle.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XSet_OpenImportXStream(Types.XSetHandle inHandle, out Types.XStreamHandle outXStream);

        /// <summary>
        /// This function submits the Asynchronous job to the underlying Asynchronous API.  Once called
        /// control is relinquished to the underlying XAMLibrary and callback events will immediately begin to
        /// then feed into the Asynchronous handle.
        /// </summary>
        /// <param name="inHandle"> An opaque XAM handle.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XSet_SubmitJob(Types.XSetHandle inHandle);

        /// <summary>
        /// This function halts the asynchronous job.  This is a non-clean or forced exit shutdown of
        /// all asynchronous jobs.  This also shuts down the scheduler.
        /// </summary>
        /// <param name="inHandle"> An opaque XAM handle.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XSet_HaltJob(Types.XSetHandle inHandle);
        #endregion

        #region XStream Methods

        /// <summary>
        /// The XStream_Read() function is the core read function for the XAMLibrary API.  XStream_Read() attempts to 
        /// fill the buffer provided up to inBytecount.  By attempting to fill the buffer the function may block until 
        /// the outBytesRead value does not equal the inByteCount value
        /// (this can represent a partial read or fully filled buffer) or the XSystem infrastructure reports an error.  
        /// 
        /// A non-blocking read cannot be used with this interface.   The XStream_Read() will block indefinitely if 
        /// attempting to read beyond the end of file as the XAMLibrary will attempt to read the desired number of bytes 
        /// on behalf of the caller.
        /// </summary>
        /// <param name="inHandle"> An opaque XAM handle.</param>
        /// <param name="ioBuffer"> An unsigned char array to be used for reading.
        /// </param>
        /// <param name="inBufferLength"> The maximum number of bytes in the buffer to be used for reading;
        ///                               cannot exceed the size of the array.
        /// </param>
        /// <param name="outBytesRead"> Returns the number of bytes read into the buffer.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XStream_Read(Types.XStreamHandle inHandle, 
        [MarshalAs(UnmanagedType.LPArray)]byte[] ioBuffer, long inBufferLength, 
        out long outBytesRead);
        
        /// <summary>
        /// The XStream_Write() function is the core write function for the XAMLibrary API.  XStream_Write() attempts to 
        /// write inByteCount into the XSystem.  By attempting to complete this write the function may block until 
        /// the outBytesWritten value does not equal the inByteCount value 
        /// (this can represent a partial write if the underlying XSystem reports a partial write via the function itself)
        /// or the XSystem infrastructure reports an error.  
        /// </summary>
        /// <param name="inHandle"> An opaque XAM handle.</param>
        /// <param name="inBuffer"> A buffer of flattened bytes to be written to the underlying XSystem.</param>
        /// <param name="inByteCount"> The number of bytes in the array.</param>
        /// <param name="outBytesWritten"> Returns the number of bytes written.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XStream_Write(Types.XStreamHandle inHandle, 
        [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)]byte[] inBuffer, long inByteCount, 
        out long outBytesWritten);
        
        /// <summary>
        /// This function mutates the underlying cursor based on the given offset relating to the whence parameter.  
        /// This allows the underlying XStream to be used like any standard file pointer engine when opened in read 
        /// mode.   All whence parameters behave the same as defined in the POSIX standards.
        /// </summary>
        /// <param name="inHandle"> An opaque XAM handle.</param>
        /// <param name="inOffset">An integer representing the position relative to the anchor defined
        ///                        by inWhence.
        /// </param>
        /// <param name="inWhence"> An integer describing one of the three supported anchors:
        ///                         Types.XResourse.XSTREAM_SEEK_START 
        ///                         Types.XResourse.XSTREAM_SEEK_CURRENT
        ///                         Types.XResourse.XSTREAM_SEEK_END
        /// </param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XStream_Seek(Types.XStreamHandle inHandle, long inOffset, 
        long inWhence);
        
        /// <summary>
        /// This function returns the underlying cursor position used for reads on the XStream.  The position is always 
        /// given in bytes since the beginning of the file.  
        /// </summary>
        /// <param name="inHandle"> An opaque XAM handle.</param>
        /// <param name="outPosition"> This function returns the underlying cursor used for reads
        ///                            on the XStream.  The position is always given in bytes
        ///                            since the beginning of the file.
        /// </param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XStream_Tell(Types.XStreamHandle inHandle, out long outPosition);

        /// <summary>
        /// This function closes the XStream and shuts down any internal resources used the writing of the XStream.
        /// </summary>
        /// <param name="inHandle"> An opaque XAM handle.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XStream_Close(Types.XStreamHandle inHandle);

        /// <summary>
        /// This function closes the XStream and releases internal resources but places the object into a state of
        /// failure.   This causes the underlying infrastructure to ... 
        /// 1) Release all resources and any file handles and lock on the given writes that occurred. 
        /// 2) Cause any subsequent operations on that XSet or its corresponding XStreams to fail.  
        /// 3) Prevent committing the XSet to the underlying XSystem. 
        /// </summary>
        /// <param name="inHandle"> An opaque XAM handle.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XStream_Abandon(Types.XStreamHandle inHandle);
        #endregion

        #region Abandon Methods

        /// <summary>
        /// This function closes the XSystem and releases internal resources but places the object into a state of 
        /// failure.   This causes the underlying infrastructure to ...
        /// 1. Release all resources and any file handles and locks on the given writes that occurred.
        /// 2. Cause any subsequent operations on that XSet or its corresponding XStreams to fail.
        /// 3. Prevent committing the XSet to the underlying XSystem.
        /// </summary>
        /// <param name="inHandle"> An opaque XAM handle.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XSystem_Abandon(Types.XSystemHandle inHandle);

        /// <summary>
        /// This function closes the XSet and releases internal resources but places the object into a state of 
        /// failure.   This causes the underlying infrastructure to ...
        /// 1) Release all resources and any file handles and locks on the given writes that occurred.
        /// 2) Cause any subsequent operations on that XSet or its corresponding XStreams to fail.
        /// 3) Prevent committing the XSet to the underlying XSystem.
        /// </summary>
        /// <param name="inHandle"> An opaque XAM handle.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XSet_Abandon(Types.XSetHandle inHandle);
        #endregion

        #region Basic Retention Policy

        /// <summary>
        /// This function sets the Base Retention Period to be used when committing an XSet.  The duration is an
        /// ISO-8601 duration in seconds; in this first release the caller cannot force a past base retention
        /// period.  If the base retention option empty is configured in the underlying 
        /// infrastructure, it would be pointless to set a base retention period since that would 
        /// override it.  If it is not possible to override the setting on a per-commit basis for 
        /// all Enterprise Systems, XAM must error assuming the client will not override the underlying
        /// configuration options (for example, preventing shred).
        /// </summary>
        /// <param name="inHandle"> An opaque XAM handle.</param>
        /// <param name="inBinding"> Enterprise System binding attribute.</param>
        /// <param name="inDuration"> The duration in seconds starting from the application of the management
        ///                           policy that the Enterprise System will use to manage the record.  The value
        ///                           MUST be positive, but the behavior is that for all Enterprise Systems that
        ///                           the actual retention period will not be less than the supplied duration;
        ///                           in other words a value of 100 means that the actual retention consumed
        ///                           by the record will be at least 100 seconds, but may be more.
        /// </param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XSet_SetBaseRetention(Types.XSetHandle inHandle, 
        [MarshalAs(UnmanagedType.I1)]bool inBinding, long inDuration);

        /// <summary>
        /// This function sets the Autodelete mode for deleting retained records.
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inBinding"> Enterprise System binding attribute.</param>
        /// <param name="inAutoDelete">A flag with the following values.
        ///                            true = XAM-compliant DLL or Enterprise System will automatically  
        ///                                   delete the record at the end of its effective retention 
        ///                                   period (is any)
        ///                            false = The XAM Client application or an administrator 
        ///                                    must explicitly request deletion.
        /// </param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XSet_SetAutoDelete(Types.XSetHandle inHandle, 
        [MarshalAs(UnmanagedType.I1)]bool inBinding, 
        [MarshalAs(UnmanagedType.I1)]bool inAutoDelete);

        /// <summary>
        /// This function gets the Autodelete flag for deleting retained records.
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="outAutoDelete">A flag with the following values.
        ///                             true = XAM-compliant DLL or Enterprise System will delete record at 
        ///                                    the end of its effective retention period (is any)
        ///                             false = XAM Client application or administrator must explicitly
        ///                                     request deletion.
        /// </param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XSet_GetActualAutoDelete(Types.XSetHandle inHandle, 
        [MarshalAs(UnmanagedType.I1)]out bool outAutoDelete);

        /// <summary>
        /// This function sets the Shred mode for deleting retained records.
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inBinding"> Enterprise System binding attribute.</param>
        /// <param name="inShred">A flag with the following values.
        ///                       false = XAM-compliant DLL or Enterprise System performs normal delete 
        ///                               operation and may deleted retained record even if administrative 
        ///                               hold is in place XAM-compliant DLL or Enterprise System is allowed 
        ///                               to generate replicas.
        ///                       true = XAM-compliant DLL or Enterprise System performs best possible 
        ///                                "shred" operation, can only be applied to retained records and 
        ///                                returns an error if an enterprise system hold is in place. XAM-
        ///                                compliant DLL or Enterprise System must delete all replicas, 
        ///                                archives and backups in every logical location that are known 
        ///                                throughout all abstraction layers. 
        ///</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XSet_SetShred(Types.XSetHandle inHandle, 
        [MarshalAs(UnmanagedType.I1)]bool inBinding, 
        [MarshalAs(UnmanagedType.I1)]bool inShred);

        /// <summary>
        /// This function gets the Shred flag for deleting retained records.
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="outShred">A flag with the following values.
        ///                        false = XAM-compliant DLL or Enterprise System performs normal delete 
        ///                                operation and may deleted retained record even if administrative 
        ///                                hold is in place XAM-compliant DLL or Enterprise System is allowed 
        ///                                to generate replicas.
        ///                        true = XAM-compliant DLL or Enterprise System performs best possible 
        ///                               "shred" operation, can only be applied to retained records and 
        ///                               returns an error if an enterprise system hold is in place. XAM-
        ///                               compliant DLL or Enterprise System must delete all replicas, 
        ///                               archives and backups in every logical location that are known 
        ///                               throughout all abstraction layers. 
        ///</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XSet_GetActualShred(Types.XSetHandle inHandle, 
        [MarshalAs(UnmanagedType.I1)]out bool outShred);
        #endregion

        #region Extended Retention Policy
        /// <summary>
        /// This function creates a string retention period that is unbounded by the Enterprise Administrator.
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inBinding">Enterprise System binding attribute.</param>
        /// <param name="inRetentionID">The string ID used to create the retention field.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XSet_CreateRetention(Types.XSetHandle inHandle, 
        [MarshalAs(UnmanagedType.I1)]bool inBinding, string inRetentionID);

        /// <summary>
        /// This function sets the Enabled Flag on an existing string retention period.
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inRetentionID">The string ID used to create the retention field.</param>
        /// <param name="inBinding">The Enterprise System may give a warning message if the value is false.</param>
        /// <param name="inEnabled">Flag indicating if the associated retention is enabled or not.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XSet_SetRetentionEnabledFlag(Types.XSetHandle inHandle, 
        string inRetentionID, [MarshalAs(UnmanagedType.I1)]bool inBinding, 
        [MarshalAs(UnmanagedType.I1)]bool inEnabled);

        /// <summary>
        /// This function sets the Retention period associated with an existing string retention period.
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inRetentionID">The string ID used to create the retention field.</param>
        /// <param name="inBinding">Set to true indicates th Enterprise System will make sure the record cannot
        ///                         be retain less than this value.
        /// </param>
        /// <param name="inDuration">The required duration on a record, in seconds.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XSet_SetRetentionDuration(Types.XSetHandle inHandle, 
        string inRetentionID, [MarshalAs(UnmanagedType.I1)]bool inBinding, long inDuration);

        /// <summary>
        /// This function sets the starttime for the retention to occur on an existing string retention period.
        /// Typically, the starttime of retention begins at the application of the management policy.  You can
        /// set the starttime to be explicit to begin at some future time.
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inRetentionID">The string ID used to create the retention field.</param>
        /// <param name="inBinding">The Enterprise System may give a warning message if the value is false.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XSet_SetRetentionStarttime(Types.XSetHandle inHandle, 
        string inRetentionID, [MarshalAs(UnmanagedType.I1)]bool inBinding);

        /// <summary>
        /// This function gets the Enabled Flag on an existing string retention period.
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inRetentionID">The string ID used to create the retention field.</param>
        /// <param name="outEnabled">Flag indicating if the associated retention is enabled or not.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XSet_GetActualRetentionEnabled(Types.XSetHandle inHandle, 
        string inRetentionID, [MarshalAs(UnmanagedType.I1)]out bool outEnabled);

        /// <summary>
        /// This function gets the Retention Period associated with an existing string retention period
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inRetentionID">The string ID used to create the retention field.</param>
        /// <param name="outDuration">Returns the duration of the associated retention, in seconds.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XSet_GetActualRetentionDuration(Types.XSetHandle inHandle, 
        string inRetentionID, out long outDuration);

        /// <summary>
        /// This function resets all the access fields that exist on the XSet and its corresponding 
        /// XStreams to be set to none.  This will clear the lastaccessmode and the underlying counter; 
        /// this is appropriate if a user does a boot-strap/recovery of the underlying XSystem.
        /// </summary>
        /// <param name="inHandle"> An opaque XAM handle.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XSet_ResetAccessFields(Types.XSetHandle inHandle);

        /// <summary>
        /// This function resets all of the management fields that exist on the XSet and its corresponding 
        /// XStreams to be set to none.  This is appropriate if a user does a boot-strap/recovery of 
        /// the underlying XSystem.
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XSet_ResetManagementFields(Types.XSetHandle inHandle);
        #endregion

        #region Apply Policies
        /// <summary>
        /// This function applies a string value to the access policy on commit. The access policy nam is unique
        /// within a cluster or globally as far as the XAM function parameter is concerned and will cause a failure
        /// in the function invocation if the policy name does not resolve to an existing policy.
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inBinding">If set to true, guarantees that the Enterprise System will not
        ///                         allow any modifications to the retention for the record.  Any 
        ///                         attempts to change retention will be ignored.  The value of true
        ///                         can cause function failures for Enterprise Systems that can't 
        ///                         provide such guarantees.
        ///                         If set to false, then the enterprise system MAY ignore the access
        ///                         policy as a lifecycle management hint.
        /// </param>
        /// <param name="inPolicyName">The XAM field name that identifies the policy name
        ///                            to apply to the XSet.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XSet_ApplyAccessPolicy(Types.XSetHandle inHandle, 
        [MarshalAs(UnmanagedType.I1)]bool inBinding, string inPolicyName);

        /// <summary>
        /// This function applies a string value to the lifecycle management program on commit. The name is unique
        /// within a cluster or globally as far as the XAM function parameter is concerned and will cause a failure
        /// in the function invocation if the policy name does not resolve to an existing policy.
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inBinding">If set to true, guarantees that the Enterprise System will not
        /// allow any modifications to the retention for the record.  Any 
        /// attempts to change retention will be ignored.  The value of true
        /// can cause function failures for Enterprise Systems that can't 
        /// provide such guarantees.
        /// If set to false, then the enterprise system MAY ignore the access
        /// policy as a lifecycle management hint.
        /// </param>
        /// <param name="inPolicyName">The XAM field name that identifies the policy name
        ///                            to apply to the XSet.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XSet_ApplyManagementPolicy(Types.XSetHandle inHandle, 
        [MarshalAs(UnmanagedType.I1)]bool inBinding, string inPolicyName);

        /// <summary>
        /// This function applies a string value for the enabled field on an extended retention period;
        /// for use with XSet_SetRetentionEnabledFlag().
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inBinding">If set to true, guarantees that the Enterprise System will not
        ///                         allow any modifications to the retention for the record.  Any 
        ///                         attempts to change retention will be ignored.  The value of true
        ///                         can cause function failures for Enterprise Systems that can't 
        ///                         provide such guarantees.
        ///                         If set to false, then the enterprise system MAY ignore the access
        ///                         policy as a lifecycle management hint.
        /// </param>
        /// <param name="inPolicyName">The XAM field name that identifies the policy name
        ///                            to apply to the XSet.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XSet_ApplyRetentionEnabledPolicy(Types.XSetHandle inHandle, 
        string inRetentionID, [MarshalAs(UnmanagedType.I1)]bool inBinding, string inPolicyName);

        /// <summary>
        /// This function applies a string value for the duration field on an extended retention period;
        /// for use with XSet_SetRetentionDuration().  If a policy stating a minimum duration is applied to
        /// an XSet by the administrator, then applications settings that are overridden by the management
        /// policy can be read when querying XSet_GetActualRetentionDuration().
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inRetentionID">The string for the associated retention field name.</param>
        /// <param name="inBinding">If set to true, guarantees that the Enterprise System will not
        ///                         allow any modifications to the retention for the record.  Any 
        ///                         attempts to change retention will be ignored.  The value of true
        ///                         can cause function failures for Enterprise Systems that can't 
        ///                         provide such guarantees.
        ///                         If set to false, then the enterprise system MAY ignore the access
        ///                         policy as a lifecycle management hint.
        /// </param>
        /// <param name="inPolicyName">The XAM field name that identifies the policy name
        ///                            to apply to the XSet.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XSet_ApplyRetentionDurationPolicy(Types.XSetHandle inHandle, 
        string inRetentionID, [MarshalAs(UnmanagedType.I1)]bool inBinding, string inPolicyName);

        /// <summary>
        /// This function applies a string value to the default value for the base retention period on commit.
        /// The policy name is unique within a cluster or globally as far as the XAM function parameter is
        /// concerned and will cause a failure in the function invocation if the policy name does not resolve
        /// to an existing policy. If the application policy for an XSet resolves a longer retention period
        /// than the administrative policy mandates, the XSet continues to inherit the longer retention;
        /// otherwise the longer administrative policy takes precedence. The lifecycle management engine
        /// communicates the actual retention period applies to a specific XSet that can be read using
        /// XAM using the corresponding get function.
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inBinding">If set to true, guarantees that the Enterprise System will not
        ///                         allow any modifications to the retention for the record.  Any 
        ///                         attempts to change retention will be ignored.  The value of true
        ///                         can cause function failures for Enterprise Systems that can't 
        ///                         provide such guarantees.
        ///                         If set to false, then the enterprise system MAY ignore the access
        ///                         policy as a lifecycle management hint.
        /// </param>
        /// <param name="inPolicyName">The XAM field name that identifies the policy name
        ///                            to apply to the XSet.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XSet_ApplyBaseRetentionPolicy(Types.XSetHandle inHandle, 
        [MarshalAs(UnmanagedType.I1)]bool inBinding, string inPolicyName);

        /// <summary>
        /// This function applies a string value to the autodelete mode for deleting retained records.  Possible
        /// string values define the behavior of the Autodelete mode. The policy name is unique within a cluster or
        /// globally as far as the XAM function parameter is concerned and will cause a failure in the function
        /// invocation if the policy name does not resolve to an existing policy. The Autodelete "off" is the most
        /// restrictive. If there is a conflict between the XSet mode and the lifecycle management policy,
        /// the more restrictive mode is used. The lifecycle management engine communicates the
        /// actual mode applies to a specific XSet applied by the administrator which can be read using
        /// XAM using the corresponding get function: XSet_GetActualAutoDelete().
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inBinding">If set to true, guarantees that the Enterprise System will not
        ///                         allow any modifications to the retention for the record.  Any 
        ///                         attempts to change retention will be ignored.  The value of true
        ///                         can cause function failures for Enterprise Systems that can't 
        ///                         provide such guarantees.
        ///                         If set to false, then the enterprise system MAY ignore the access
        ///                         policy as a lifecycle management hint.
        /// </param>
        /// <param name="inPolicyName">The XAM field name that identifies the policy name
        ///                            to apply to the XSet.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XSet_ApplyAutoDeletePolicy(Types.XSetHandle inHandle, 
        [MarshalAs(UnmanagedType.I1)]bool inBinding, string inPolicyName);

        /// <summary>
        /// This function applies a string value to the shred mode for deleting retained records. Possible string
        /// values define the behavior of the Shred mode. The policy name is unique within a cluster or globally as
        /// far as the XAM function parameter is concerned and will cause a failure in the function invocation  if
        /// the policy name does not resolve to an existing policy. The mode "off" is the most restrictive. If there
        /// is a conflict between the XSet mode and the lifecycle management policy, the more restrictive mode is
        /// used. The lifecycle management engine communicates the actual mode applies to a specific XSet
        /// applied by the administrator which can be read using XAM using the corresponding get function.
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inBinding">If set to true, guarantees that the Enterprise System will not
        ///                         allow any modifications to the retention for the record.  Any 
        ///                         attempts to change retention will be ignored.  The value of true
        ///                         can cause function failures for Enterprise Systems that can't 
        ///                         provide such guarantees.
        ///                         If set to false, then the enterprise system MAY ignore the access
        ///                         policy as a lifecycle management hint.
        /// </param>
        /// <param name="inPolicyName">The XAM field name that identifies the policy name
        ///                            to apply to the XSet.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XSet_ApplyShredPolicy(Types.XSetHandle inHandle, 
        [MarshalAs(UnmanagedType.I1)]bool inBinding, string inPolicyName);

        /// <summary>
        /// This function applies a string value to the tier storage management policy of the XSet. The policy
        /// name is unique within a cluster or globally as far as the API is concerned and will cause a failure
        /// in the function invocation if the policy name does not resolve to an existing policy. 
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inBinding">If set to true, guarantees that the Enterprise System will not
        ///                         allow any modifications to the retention for the record.  Any 
        ///                         attempts to change retention will be ignored.  The value of true
        ///                         can cause function failures for Enterprise Systems that can't 
        ///                         provide such guarantees.
        ///                         If set to false, then the enterprise system MAY ignore the access
        ///                         policy as a lifecycle management hint.
        /// </param>
        /// <param name="inPolicyName">The XAM field name that identifies the policy name
        ///                            to apply to the XSet.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XSet_ApplyStoragePolicy(Types.XSetHandle inHandle, 
        [MarshalAs(UnmanagedType.I1)]bool inBinding, string inPolicyName);
        #endregion

        #region Asynchronous Methods

        /// <summary>
        /// The XAM Open method starts an Asynchronous commit to an underlying file system or
        /// Enterprise System for committing and locking a XAM Object.  It holds the method until the 
        /// underlying JobEngine thread has cleared the job.  At this point it releases the hold on the 
        /// method, passing back an 
        /// XAM Asynchronous handle to the user.  Everything about this method is consistent 
        /// with an Asynchronous model, the user just passes in a callback to be used when the 
        /// Enterprise System is finished with the job.
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inXUID">An 8-byte array representing the value of the XUID</param>
        /// <param name="inMode">The file mode "r", "rw", or "w".  NULL is treated as "r"</param>
        /// <param name="inID">An unsigned long representing the per process asynchronous OPID</param>
        /// <param name="inCallback">Asynchronous callback</param>
        /// <param name="outHandle">An opaque Asynchronous XAM Completion handle</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern int XSystem_AsyncOpenXSet(Types.XSystemHandle inHandle, byte[] inXUID, 
        string inMode, Int64 inID, Types.XAsyncCallback inCallback, out Types.XAsyncHandle outHandle);

        /// <summary>
        /// The XAM Copy method starts an Asynchronous commit to an underlying file system or
        /// Enterprise System for committing and locking a XAM Object.  It holds the method until the 
        /// underlying JobEngine thread has cleared the job.  At this point it releases the hold on the 
        /// method, passing back an XAM Asynchronous handle to the user.  
        /// Everything about this method is consistant with an Asynchronous model, the user just passes
        /// in a callback to be used when the Enterprise System is finished with the job.
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inXUID">An 8-byte array representing the value of the XUID</param>
        /// <param name="inMode">The file mode "r", "rw", or "w".  NULL is treated as "r"</param>
        /// <param name="inID">An unsigned long representing the per process asynchronous OPID</param>
        /// <param name="inCallback">Asynchronous callback</param>
        /// <param name="outHandle">An opaque Asynchronous XAM Completion handle</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern int XSystem_AsyncCopyXSet(Types.XSystemHandle inHandle, byte[] inXUID, 
        string inMode, long inID, Types.XAsyncCallback inCallback, out Types.XAsyncHandle outHandle);

        /// <summary>
        /// The XAM Open method starts an Asynchronous Open job on an underlying file system or
        /// Enterprise System for committing and locking a XAM Object's XStreams.  It holds the method until
        /// the underlying JobEngine thread has cleared the job.  At this point it releases the hold on the
        /// method, passing back an XAM Asynchronous handle to the user.  Everything about this method is
        /// consistant with an Asynchronous model, the user just passes in a callback to be used when the
        /// Enterprise System is finished with the job.
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inName">The name of the field.</param>
        /// <param name="inMode">The file mode "r" or "w"</param>
        /// <param name="inID">An unsigned long representing the per process asynchronous OPID</param>
        /// <param name="inCallback">Asynchronous callback</param>
        /// <param name="outHandle">An opaque Asynchronous XAM Completion handle</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern int XAM_AsyncOpenXStream(Types.XAMHandle inHandle, string inName, 
        string inMode, long inID, Types.XAsyncCallback inCallback, out Types.XAsyncHandle outHandle);

        /// <summary>
        /// The XAM made an Asynchronous call made to write the requested number of bytes (inBufferSize)
        /// from the provided buffer to the underlying file system or Enterprise System.
        /// holds the method until the underlying JobEngine thread has cleared the job.  At this point
        /// it releases the hold on the XAM method passing back a handle to an XAM Asynchronous Object
        /// to the user.  Everything about this method is consistant with an Asynchronous model,
        /// the user just passes in a callback to be used when the Enterprise System is finished with the job.
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inBuffer">The buffer of bytes to attempt to write</param>
        /// <param name="inBufferSize">An unsigned long representing the number of bytes to write</param>
        /// <param name="inID">An unsigned long representing the per process asynchronous OPID</param>
        /// <param name="inCallback">Asynchronous callback</param>
        /// <param name="outHandle">An opaque Asynchronous XAM Completion handle</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XStream_AsyncWrite(Types.XStreamHandle inHandle, byte[] inBuffer, 
        long inBufferSize, long inID, Types.XAsyncCallback inCallback, 
        out Types.XAsyncHandle outHandle);

        /// <summary>
        /// The XAM made an Asynchronous call made to read the number of bytes (inBufferSize)
        /// from the provided buffer to the underlying file system or Enterprise System.
        /// holds the method until the underlying JobEngine thread has cleared the job.  At this point
        /// it releases the hold on the XAM method passing back a handle to an XAM Asynchronous Object
        /// to the user.  Everything about this method is consistant with an Asynchronous model,
        /// the user just passes in a callback to be used when the Enterprise System is finished with the job.
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inBuffer">The buffer of bytes to attempt to read</param>
        /// <param name="inBufferSize">An unsigned long representing the number of bytes to read</param>
        /// <param name="inID">An unsigned long representing the per process asynchronous OPID</param>
        /// <param name="inCallback">Asynchronous callback</param>
        /// <param name="outHandle">An opaque Asynchronous XAM Completion handle</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XStream_AsyncRead(Types.XStreamHandle inHandle, byte[] inBuffer, 
        long inBufferSize, long inID, Types.XAsyncCallback inCallback, out Types.XAsyncHandle outHandle);

        /// <summary>
        /// The XStream_AsyncClose is an Asynchronous close method on a given XAM Object and has
        /// exactly the same characteristics as the XSet_Close().
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inID">An unsigned long representing the per process asynchronous OPID</param>
        /// <param name="inCallback">Asynchronous callback</param>
        /// <param name="outHandle">An opaque Asynchronous XAM Completion handle</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XStream_AsyncClose(Types.XStreamHandle inHandle, long inID, 
        Types.XAsyncCallback inCallback, out Types.XAsyncHandle outHandle);

        /// <summary>
        /// The XAM_AsynCommit starts an Asynchronous commit to an underlying file system or
        /// Enterprise System for committing and locking a XAM Object.  It holds the method until the underlying
        /// JobEngine thread has cleared the job.  At this point it releases the hold on the method, passing
        /// back an XAM Asynchronous handle to the user.  Everything about this method is consistant with an
        /// Asynchronous model, the user just passes in a callback to be used when the Enterprise System is
        /// finished with the job.
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inID">An unsigned long representing the per process asynchronous OPID</param>
        /// <param name="inCallback">Asynchronous callback</param>
        /// <param name="outHandle">An opaque Asynchronous XAM Completion handle</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XSet_AsyncCommit(Types.XSetHandle inHandle, long inID, 
        Types.XAsyncCallback inCallback, out Types.XAsyncHandle outHandle);

        /// <summary>
        /// The XAsync_Halt() function is used to halt the XAM Asynchronous job executing in the engine.  The XAM
        /// Asynchronous Jobs are to be finished and valid until the XAsync_Close() is called.
        /// </summary>
        /// <param name="inHandle">An opaque Asynchronous XAM Completion handle.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XAsync_Halt(Types.XAsyncHandle inHandle);

        /// <summary>
        /// This function checks whether or not the job has completed.  The result of this will return true
        /// if the job has been completed, or false if the job is still in progress.
        /// </summary>
        /// <param name="inHandle">An opaque Asynchronous XAM Completion handle.</param>
        /// <param name="outComplete">Returns true or false.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XAsync_IsComplete(Types.XAsyncHandle inHandle, [MarshalAs(UnmanagedType.I1)]out bool outComplete);

        /// <summary>
        /// As soon as a call to XAsync_IsComplete() evaluate to true, the status value should be called to
        /// check how the underlying XSystem put away all the job events.
        /// </summary>
        /// <param name="inHandle">An opaque Asynchronous XAM Completion handle.</param>
        /// <param name="outStatus">Returns the status of the Asynchronous job.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XAsync_GetStatus(Types.XAsyncHandle inHandle, out int outStatus);

        /// <summary>
        /// This function returns the underlying job or operation identifier originally fed into the asynchronous
        /// operation.
        /// </summary>
        /// <param name="inHandle">An opaque Asynchronous XAM Completion handle.</param>
        /// <param name="outXOPID">Returns the original job identifier.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XAsync_GetXOPID(Types.XAsyncHandle inHandle, out long outXOPID);

        /// <summary>
        /// This function gets the XSet associated with the asynchronous call.
        /// </summary>
        /// <param name="inHandle">An opaque Asynchronous XAM Completion handle.</param>
        /// <param name="outHandle">An opaque XAM set handle.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XAsync_GetXSet(Types.XAsyncHandle inHandle, out Types.XSetHandle outHandle);

        /// <summary>
        /// This function gets the XStream associated with the asynchronous call.
        /// </summary>
        /// <param name="inHandle">An opaque Asynchronous XAM Completion handle.</param>
        /// <param name="outHandle">An opaque XAM stream handle.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XAsync_GetXStream(Types.XAsyncHandle inHandle, out Types.XStreamHandle outHandle);

        /// <summary>
        /// This function gets the XUID value of an Asynchronous commit job.
        /// </summary>
        /// <param name="inHandle">An opaque Asynchronous XAM Completion handle.</param>
        /// <param name="outXUID">Returns an 8 byte array representing the XUID.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XAsync_GetXUID(Types.XAsyncHandle inHandle, byte[] outXUID);

        /// <summary>
        /// The XAsync_GetBytesRead function returns the number of bytes read on a complete
        /// XStream_AsyncRead call.
        /// </summary>
        /// <param name="inHandle">An opaque Asynchronous XAM Completion handle.</param>
        /// <param name="outRead">Returns the number of bytes read.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XAsync_GetBytesRead(Types.XAsyncHandle inHandle, out long outRead);

        /// <summary>
        /// The XAsync_GetBytesWritten function returns the number of bytes written on a complete
        /// XStream_AsyncWrite call.
        /// </summary>
        /// <param name="inHandle">An opaque Asynchronous XAM Completion handle.</param>
        /// <param name="outWritten">Returns the number of bytes written.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XAsync_GetBytesWritten(Types.XAsyncHandle inHandle, out long outWritten);

        /// <summary>
        /// This function closes the asynchronous handle.  Once closed, all actions on the 
        /// underlying asynchronous job are stopped.
        /// </summary>
        /// <param name="inHandle">An opaque Asynchronous XAM Completion handle.</param>
        [DllImport("xam.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XAsync_Close(Types.XAsyncHandle inHandle);
        #endregion

        #region XAM Toolkit Methods

        /// <summary>
        /// This function checks if the field is a property field.  All non property fields are
        /// generally stuffed into a 512 byte header file on the XSet.  These fields are usually used by 
        /// the user when they want to attach various metadata to a data record.
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inName">The name of the field.</param>
        /// <param name="outIsProperty">true or false.</param>
        [DllImport("xam_toolkit.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XAMToolkit_IsPropertyField(Types.XAMHandle inHandle, string inName, 
        [MarshalAs(UnmanagedType.I1)]out bool outIsProperty);

        /// <summary>
        /// This function checks if the field you are requesting information on is an XStream.
        /// XAMStreams are defined as any fields that contain anything other than a basic type.
        /// (string, int, datetime, or boolean)
        /// </summary>
        /// <param name="inHandle">An opaque XAM handle.</param>
        /// <param name="inName">The name of the field.</param>
        /// <param name="outIsXStream">True or false.</param>
        [DllImport("xam_toolkit.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XAMToolkit_IsXStreamField(Types.XAMHandle inHandle, string inName, 
        [MarshalAs(UnmanagedType.I1)]out bool outIsXStream);

        /// <summary>
        /// This function converts an array of bytes in an XUID into a valid character array.
        /// </summary>
        /// <param name="inBinaryXUID">An array of bytes representing an XUID.</param>
        /// <param name="outStringXUID">Returns a string representation of an XUID.</param>
        [DllImport("xam_toolkit.dll", CallingConvention = CallingConvention.StdCall, 
        CharSet = CharSet.Ansi)]
        public static extern int XAMToolkit_XUIDtoString(byte[] inBinaryXUID, StringBuilder outStringXUID);

        /// <summary>
        /// This function converts a character array into a valid array of bytes of an XUID.
        /// </summary>
        /// <param name="inStringXUID">The character value of an XUID</param>
        /// <param name="outBinaryXUID">The byte array value of an XUID.</param>
        [DllImport("xam_toolkit.dll", CallingConvention = CallingConvention.StdCall, 
        CharSet = CharSet.Ansi)]
        public static extern int XAMToolkit_StringtoXUID(string inStringXUID, byte[] outBinaryXUID);

        /// <summary>
        /// This function checks whether or not the XUID represents a valid XUID.
        /// </summary>
        /// <param name="inBinaryXUID">An array of bytes representing an XUID.</param>
        /// <param name="outIsValid">False or True</param>
        [DllImport("xam_toolkit.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int XAMToolkit_IsValidXUID(byte[] inBinaryXUID, 
        [MarshalAs(UnmanagedType.I1)]out bool outIsValid);
        #endregion

    }
    #endregion
}
