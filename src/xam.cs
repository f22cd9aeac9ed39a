/*
 * Declares the fixed values a XAM client binding shares: buffer sizes, retention units,
 * configuration parameter names and their option values, field names, error token strings, MIME
 * types, job statuses, log levels, seek modes, access-permission bit flags and numeric error
 * codes. Everything is a compile-time constant held in two classes, Constants and Errors, with no
 * methods, no state and no required call order. Public constants are copied into any assembly
 * compiled against them, so changing a value here does not reach those callers until they are
 * rebuilt. The internal ones are visible only inside this assembly.
 */
namespace XAMSDK {
 
    /// <summary>
    /// Holds every string and numeric constant except the error codes. It has no instance members,
    /// so it is used only through the type name, as in Constants.XUID_SZ.
    /// </summary>
    public class Constants {

        /*
         * Magic Numbers
         */
        public const int XUID_SZ = 80;      /* is a xuid_t from XAM.H (IN/OUT) */
        /// <summary>
        /// Sizes are plain int counts. XUID_SZ above is public while STRING_SZ is internal, so code
        /// outside this assembly can read only the former.
        /// </summary>
        internal const int STRING_SZ = 512;
        /// <summary>
        /// The stream-direction flags are bool, so a direction has exactly two states: false for
        /// input and true for output.
        /// </summary>
        internal const bool INPUT_STREAM  = false;
        internal const bool OUTPUT_STREAM = true;
        /// <summary>
        /// Only primitive, string and enum types can be const, so this cast of 1 requires
        /// Types.XAMHandle to be an enum type; the handle value is fixed at compile time.
        /// </summary>
        internal const Types.XAMHandle XAM_LIBRARY_HANDLE = (Types.XAMHandle) 1;

            
        /*
         * Retention Time Durations
         */
        public const long       RETENTION_SECS          =      1000;
        /// <summary>
        /// Each duration is the one above times its factor, with one second counted as 1000 units:
        /// 60 x 1000 = 60000 per minute, 60 x 60000 = 3600000 per hour, 24 x 3600000 = 86400000 per
        /// day.
        /// </summary>
        public const long       RETENTION_MINS          =     60000;
        public const long       RETENTION_HOURS         =   3600000;
        public const long       RETENTION_DAYS          =  86400000;
        /// <summary>
        /// A year is taken as 365 x 86400000 = 31536000000 units, with no leap day. That is above
        /// int.MaxValue (2147483647), which is why these durations are long, and arithmetic with
        /// them is done in long.
        /// </summary>
        public const long       RETENTION_YEARS         = 31536000000;


        /*
         * Configuation Paramaters 
         */ 
        
        /* Vendor-specific Parameters */
        public const string CENTERA_APP_NAME = "com.emc.centera.application.name";
        /// <summary>
        /// The vendor-prefixed parameter keys are plain strings that all share one dotted prefix
        /// and differ only in their tail.
        /// </summary>
        public const string CENTERA_APP_VERSION = "com.emc.centera.application.version";
        public const string CENTERA_NON_AVAIL_TIME = "com.emc.centera.cluster.non.avail.time";
        public const string CENTERA_EMBEDDING_THRESHOLD = "com.emc.centera.embedded.data.threshold";
        public const string CENTERA_MAX_CONNECTIONS = "com.emc.centera.maxconnections";
        /// <summary>
        /// The multicluster keys form two parallel sets over the same five operations (delete,
        /// exists, query, read and write), one set ending in .strategy and the other in .clusters.
        /// </summary>
        public const string CENTERA_MULTICLUSTER_DELETE_STRATEGY = "com.emc.centera.multicluster.delete.strategy";
        public const string CENTERA_MULTICLUSTER_EXISTS_STRATEGY = "com.emc.centera.multicluster.exists.strategy";
        public const string CENTERA_MULTICLUSTER_QUERY_STRATEGY = "com.emc.centera.multicluster.query.strategy";
        public const string CENTERA_MULTICLUSTER_READ_STRATEGY = "com.emc.centera.multicluster.read.strategy";
        public const string CENTERA_MULTICLUSTER_WRITE_STRATEGY = "com.emc.centera.multicluster.write.strategy";
        public const string CENTERA_MULTICLUSTER_DELETE_CLUSTERS = "com.emc.centera.multicluster.delete.clusters";
        public const string CENTERA_MULTICLUSTER_EXISTS_CLUSTERS = "com.emc.centera.multicluster.exists.clusters";
        public const string CENTERA_MULTICLUSTER_QUERY_CLUSTERS = "com.emc.centera.multicluster.query.clusters";
        public const string CENTERA_MULTICLUSTER_READ_CLUSTERS = "com.emc.centera.multicluster.read.clusters";
        public const string CENTERA_MULTICLUSTER_WRITE_CLUSTERS = "com.emc.centera.multicluster.write.clusters";
        public const string CENTERA_OPEN_STRATEGY = "com.emc.centera.open.strategy";
        public const string CENTERA_PROBE_LIMIT = "com.emc.centera.probe.limit";
        public const string CENTERA_RETRY_COUNT = "com.emc.centera.retrycount";
        public const string CENTERA_RETY_SLEEP = "com.emc.centera.retrysleep";

        /// <summary>
        /// Option values are small consecutive ints counted from 0. The code declares no link
        /// between a value group and any key, so nothing stops a value from one group being passed
        /// where another is meant; CLUSTERS_ALL (3), for example, has no STRATEGY_ counterpart.
        /// </summary>
        public const int STRATEGY_NONE                   = 0;
        public const int STRATEGY_FAILOVER               = 1;
        public const int STRATEGY_REPLICATION            = 2;

        /// <summary>
        /// CLUSTERS_ runs from 0 to 3 and is the only option group here with four members.
        /// </summary>
        public const int CLUSTERS_PRIMARY_ONLY           = 0;
        public const int CLUSTERS_PRIMARY_AND_ITS_REPLICA = 1;
        public const int CLUSTERS_NO_REPLICAS             = 2;
        public const int CLUSTERS_ALL                    = 3;

        /// <summary>
        /// OPEN_NORMAL and OPEN_LAZY are 0 and 1, the same numbers as STRATEGY_NONE and
        /// STRATEGY_FAILOVER, so the int alone cannot tell which group a value came from.
        /// </summary>
        public const int OPEN_NORMAL                     = 0;
        public const int OPEN_LAZY                       = 1;

        /*
         * configuration keys
         */
        
        public const string API_LEVEL = ".xam.apiLevel";
        /// <summary>
        /// The block below is sorted by constant name and mixes several kinds of string: field
        /// names beginning with a dot (.xam, .xset, .xsystem), error tokens of the form xam/...,
        /// MIME types, and bare status words such as COMPLETE.
        /// </summary>
        public const string AUTH_DATA_NEEDED_TOKEN = "xam/authentication data needed";
        public const string AUTH_FAILED_TOKEN = "xam/authentication failed";
        public const string AUTH_REQUIRED_TOKEN = "xam/authentication required";
        public const string BAD_XUID_FORMAT_TOKEN = "xam/bad xuid format";
        /// <summary>
        /// The typed MIME strings differ only in their last segment (boolean, datetime, double,
        /// int, string, xuid). DEFAULT_MIME_TYPE is the generic octet-stream type rather than one
        /// of these.
        /// </summary>
        public const string BOOLEAN_MIME_TYPE = "application/vnd.snia.xam.boolean";
        public const string CONFIG_PATH = ".xam.config.path";
        public const string CONNECT_FAILED_TOKEN = "xam/connection failed";
        public const string DATETIME_MIME_TYPE = "application/vnd.snia.xam.datetime";
        public const string DEFAULT_MIME_TYPE = "application/octet-stream";
        public const string DOUBLE_MIME_TYPE = "application/vnd.snia.xam.double";
        public const string FIELD_EXISTS_TOKEN = "xam/field exists";
        public const string FIELD_IN_USE_TOKEN = "xam/field in use";
        public const string FIELD_IS_READ_ONLY_TOKEN = "xam/field is read only";
        public const string FIELD_NOT_FOUND_TOKEN = "xam/field not found";
        public const string FILESYSTEM_ERROR_TOKEN = "xam/filesystem error";
        public const string IDENTITY = ".xam.identity";
        public const string INT_MIME_TYPE = "application/vnd.snia.xam.int";
        public const string INVALID_FIELD_NAME_TOKEN = "xam/invalid field name";
        public const string INVALID_HANDLE_TOKEN = "xam/invalid handle";
        public const string INVALID_MIME_TYPE_TOKEN = "xam/invalid mime type";
        public const string INVALID_PARAM_TOKEN = "xam/invalid parameter";
        public const string INVALID_POLICY_NAME_TOKEN = "xam/invalid policy name";
        public const string INVALID_XRI_TOKEN = "xam/invalid XRI";
        public const string INVALID_XSET_MODE_TOKEN = "xam/invalid xset mode";
        public const string INVALID_XSTREAM_MODE_TOKEN = "xam/invalid xstream mode";
        public const string JOB_COMMAND = "org.snia.xam.job.command";
        public const string JOB_ERROR = ".xam.job.error";
        public const string JOB_ERRORHEALTH = ".xam.job.errorhealth";
        /// <summary>
        /// JOB_ERRORHEALTH takes one of just two upper-case words, ERROR or OK.
        /// </summary>
        public const string JOB_ERRORHEALTH_ERROR = "ERROR";
        public const string JOB_ERRORHEALTH_OK = "OK";
        /// <summary>
        /// Job error values use a double-colon form ending in ::not_a_job, unlike the xam/ tokens.
        /// The QUERY_ERROR_ values below follow the same double-colon form.
        /// </summary>
        public const string JOB_ERROR_NOT_A_JOB = "org.snia.xam::not_a_job";
        public const string JOB_INSUFFICIENT_PERMISSIONS_TOKEN = "xam/job insufficent permissions";
        public const string JOB_INSUFFICIENT_RESOURCES_TOKEN = "xam/job insufficent resources";
        public const string JOB_INVALID_CMD_SYNTAX_TOKEN = "xam/job invalid command syntax";
        public const string JOB_INVALID_CMD_TOKEN = "xam/job command invalid";
        public const string JOB_LEVEL_NOT_SUPPORTED_TOKEN = "xam/job level not supported";
        /// <summary>
        /// The job query keys lack the leading dot used by the .xam names, so xam.job.query and
        /// .xam.job.status start with different prefixes even though both name job fields.
        /// </summary>
        public const string JOB_QUERY = "xam.job.query";
        public const string JOB_QUERY_COMMAND = "xam.job.query.command";
        public const string JOB_QUERY_LEVEL = "xam.job.query.level";
        public const string JOB_QUERY_LEVEL_1 = "org.snia.xam.job.query.level.1";
        public const string JOB_QUERY_LEVEL_2 = "org.snia.xam.job.query.level.2";
        public const string JOB_QUERY_RESULTS = "xam.job.query.results";
        public const string JOB_QUERY_RESULTS_COUNT = "xam.job.query.results.count";
        public const string JOB_RUNNING_TOKEN = "xam/job already running";
        public const string JOB_STATUS = ".xam.job.status";
        /// <summary>
        /// The eight JOB_STATUS_ words are upper case. SHUTTING DOWN contains a space, so a status
        /// compared after splitting on whitespace would not match it.
        /// </summary>
        public const string JOB_STATUS_COMPLETE = "COMPLETE";
        public const string JOB_STATUS_HALTED = "HALTED";
        public const string JOB_STATUS_KILLED = "KILLED";
        public const string JOB_STATUS_NEW = "NEW";
        public const string JOB_STATUS_RUNNING = "RUNNING";
        public const string JOB_STATUS_SHUTTING_DOWN = "SHUTTING DOWN";
        public const string JOB_STATUS_STARTING = "STARTING";
        public const string JOB_STATUS_SUSPENDED = "SUSPENDED";
        public const string LOG_APPEND = ".xam.log.append";
        public const string LOG_COMP_FILTER = ".xam.log.component.filter";
        public const string LOG_FORMAT = ".xam.log.format";
        public const string LOG_LEVEL = ".xam.log.level";
        public const string LOG_MAX_ROLLOVERS = ".xam.log.max.rollovers";
        public const string LOG_MAX_SIZE = ".xam.log.max.size";
        public const string LOG_MSG_FILTER = ".xam.log.message.filter";
        public const string LOG_PATH = ".xam.log.path";
        public const string LOG_VERBOSITY = ".xam.log.verbosity";
        public const string MAX_FIELDS_EXCEEDED_TOKEN = "xam/reached maximum field limit";
        public const string MAX_STRING_FIELD = ".xam.maxstring";
        public const string NOT_A_JOB_TOKEN = "xam/not a job";
        public const string NOT_SUPPORTED_TOKEN = "xam/operation not supported";
        public const string OBJECT_IN_USE_TOKEN = "xam/object in use";
        /// <summary>
        /// OK_TOKEN is the one xam/ token with no matching code in Errors, whose codes start at
        /// 1001.
        /// </summary>
        public const string OK_TOKEN = "xam/OK";
        public const string OPERATION_NOT_ALLOWED_TOKEN = "xam/operation not allowed";
        public const string OUT_OF_MEMORY_TOKEN = "xam/out of memory";
        public const string PARAM_NOT_UTF8_TOKEN = "xam/non-UTF8 parameter";
        /// <summary>
        /// PROTOCOL is a URI scheme prefix ending in ://, so a full address is formed by appending
        /// the rest to it.
        /// </summary>
        public const string PROTOCOL = "snia-xam://";
        public const string QUERY_ERROR_INSUFFICIENT_PERMISSION = "xam.job.query::insufficient_permission";
        public const string QUERY_ERROR_INSUFFICIENT_RESOURCES = "xam.job.query::insufficient_resources";
        public const string QUERY_ERROR_INVALID_CMD_SYNTAX = "xam.job.query::invalid_command_syntax";
        public const string QUERY_ERROR_LEVEL_NOT_SUPPORTED = "xam.job.query::level_not_supported";
        public const string QUERY_ERROR_UNSPECIFIED_CMD = "org.snia.xam.query::unspecified_command";
        public const string QUERY_XUID_LIST_MIME_TYPE = "application/vnd.snia.query.xuid_list";
        public const string STRING_MIME_TYPE = "application/vnd.snia.xam.string";
        public const string TEXT_PLAIN_MIME_TYPE = "text/plain";
        public const string UNKNOWN_ERROR_TOKEN = "xam/unknown error";
        /// <summary>
        /// VIM_LIBRARY_TOKEN is a single '!' character. VIM_PATH_ENV_VAR holds the name of an
        /// environment variable, not a path itself.
        /// </summary>
        public const string VIM_LIBRARY_TOKEN = "!";
        public const string VIM_LIST = ".xam.vim.list";
        public const string VIM_NOT_FOUND_TOKEN = "xam/vim not found";
        public const string VIM_PATH_ENV_VAR = "XAM_VIM_PATH";
        public const string VIM_SYMBOL_NOT_FOUND_TOKEN = "xam/vim symbol not found";
        public const string XASYNC_HALTED_TOKEN = "xam/async operation halted";
        public const string XASYNC_PENDING_TOKEN = "xam/async operation pending";
        public const string XSET_ABANDONED_TOKEN = "xam/xset abandoned";
        public const string XSET_ACCESS_POLICY = ".xset.access.policy";
        public const string XSET_CORRUPT_TOKEN = "xam/xset corrupted";
        public const string XSET_DELETION_AUTODELETE = ".xset.deletion.autodelete";
        public const string XSET_DELETION_AUTODELETE_POLICY = ".xset.deletion.autodelete.policy";
        public const string XSET_DELETION_SHRED = ".xset.deletion.shred";
        public const string XSET_DELETION_SHRED_POLICY = ".xset.deletion.shred.policy";
        public const string XSET_DIRTY = ".xset.dirty";
        public const string XSET_HOLD = ".xset.hold";
        public const string XSET_HOLD_LIST = ".xset.hold.list";
        public const string XSET_INACCESSIBLE_TOKEN = "xam/xset inaccessible";
        public const string XSET_INVALID_HOLD_ID_TOKEN = "xam/invalid hold id";
        public const string XSET_INVALID_RETENTION_VALUE_TOKEN = "xam/invalid retention value or sequence";
        public const string XSET_MANAGEMENT_POLICY = ".xset.management.policy";
        /// <summary>
        /// The xset modes are three lower-case words. XSET_MODE_MODIFY holds the word unrestricted,
        /// so its name and its value differ.
        /// </summary>
        public const string XSET_MODE_MODIFY = "unrestricted";
        public const string XSET_MODE_READ_ONLY = "readonly";
        public const string XSET_MODE_RESTRICTED = "restricted";
        public const string XSET_RETENTION_BASE_DURATION = ".xset.retention.base.duration";
        public const string XSET_RETENTION_BASE_DURATION_POLICY = ".xset.retention.base.duration.policy";
        public const string XSET_RETENTION_BASE_ENABLED = ".xset.retention.base.enabled";
        public const string XSET_RETENTION_BASE_ENABLED_POLICY = ".xset.retention.base.enabled.policy";
        public const string XSET_RETENTION_BASE_START_TIME = ".xset.retention.base.starttime";
        public const string XSET_RETENTION_EVENT_DURATION = ".xset.retention.event.duration";
        public const string XSET_RETENTION_EVENT_DURATION_POLICY = ".xset.retention.event.duration.policy";
        public const string XSET_RETENTION_EVENT_ENABLED = ".xset.retention.event.enabled";
        public const string XSET_RETENTION_EVENT_ENABLED_POLICY = ".xset.retention.event.enabled.policy";
        public const string XSET_RETENTION_EVENT_START_TIME = ".xset.retention.event.starttime";
        public const string XSET_RETENTION_LIST = ".xset.retention.list";
        public const string XSET_STORAGE_POLICY = ".xset.storage.policy";
        public const string XSET_TIME_ACCESS = ".xset.time.access";
        public const string XSET_TIME_COMMIT = ".xset.time.commit";
        public const string XSET_TIME_CREATION = ".xset.time.creation";
        public const string XSET_TIME_RESIDENCY = ".xset.time.residency";
        public const string XSET_TIME_XUID = ".xset.time.xuid";
        public const string XSET_UNDER_HOLD_TOKEN = "xam/xset is under hold";
        public const string XSET_UNDER_RETENTION_TOKEN = "xam/xset is under retention";
        public const string XSET_XUID = ".xset.xuid";
        public const string XSTREAM_ABANDONED_TOKEN = "xam/xstream abandoned";
        public const string XSTREAM_CORRUPT_TOKEN = "xam/xstream corrupted";
        /// <summary>
        /// XSTREAM_MODE_READ_ONLY has the same value as XSET_MODE_READ_ONLY, readonly, so a mode
        /// string alone does not say whether it was meant for an xset or an xstream. The two write
        /// modes are appendonly and writeonly.
        /// </summary>
        public const string XSTREAM_MODE_READ_ONLY = "readonly";
        public const string XSTREAM_MODE_WRITEONLY_APPEND = "appendonly";
        public const string XSTREAM_MODE_WRITEONLY_TRUNCATE = "writeonly";
        public const string XSYSTEM_ABANDONED_TOKEN = "xam/xsystem abandoned";
        public const string XSYSTEM_ACCESS = ".xsystem.access";
        public const string XSYSTEM_ACCESS_POLICY_LIST = ".xsystem.access.policy.list";
        public const string XSYSTEM_AUTH_EXPIRATION = ".xsystem.auth.expiration";
        public const string XSYSTEM_AUTH_GRANULE_LIST = ".xsystem.auth.granule.list";
        public const string XSYSTEM_AUTH_IDENTITY_AUTHENTICATION = ".xsystem.auth.identity.authentication";
        public const string XSYSTEM_AUTH_IDENTITY_AUTHORIZATION = ".xsystem.auth.identity.authorization";
        public const string XSYSTEM_AUTODELETE = ".xsystem.deletion.autodelete";
        public const string XSYSTEM_AUTODELETE_POLICY_LIST = ".xsystem.deletion.autodelete.policy.list";
        public const string XSYSTEM_CORRUPT_TOKEN = "xam/xsystem corrupted";
        public const string XSYSTEM_IDENTITY = ".xsystem.identity";
        public const string XSYSTEM_INITIALIZING = ".xsystem.initializing";
        public const string XSYSTEM_JOB_COMMIT_SUPPORTED = ".xsystem.job.commit.supported";
        public const string XSYSTEM_JOB_LIST = ".xsystem.job.list";
        /// <summary>
        /// The job-support keys nest a job name inside the .xsystem.job prefix, so a single key
        /// repeats the word job twice.
        /// </summary>
        public const string XSYSTEM_JOB_LIST_QUERY = ".xsystem.job.list.xam.job.query";
        public const string XSYSTEM_JOB_QUERY_CONTINUANCE_SUPPORTED = ".xsystem.job.xam.job.query.continuance.supported";
        public const string XSYSTEM_JOB_QUERY_LEVEL1_SUPPORTED = ".xsystem.job.xam.job.query.level1.supported";
        public const string XSYSTEM_JOB_QUERY_LEVEL2_SUPPORTED = ".xsystem.job.xam.job.query.level2.supported";
        public const string XSYSTEM_MANAGEMENT_POLICY_DEFAULT = ".xsystem.management.policy.default";
        public const string XSYSTEM_MANAGEMENT_POLICY_LIST = ".xsystem.management.policy.list";
        /// <summary>
        /// The limit keys use camel case (maxFieldsPerXSet, maxSizeOfXStream), unlike the
        /// all-lower-case dotted names around them, so they must be used with their case exactly as
        /// written.
        /// </summary>
        public const string XSYSTEM_MAX_FIELDS = ".xsystem.limits.maxFieldsPerXSet";
        public const string XSYSTEM_MAX_SIZE_OF_XSTREAM = ".xsystem.limits.maxSizeOfXStream";
        public const string XSYSTEM_RETENTION_DURATION_POLICY_LIST = ".xsystem.retention.duration.policy.list";
        public const string XSYSTEM_RETENTION_ENABLED_POLICY_LIST = ".xsystem.retention.enabled.policy.list";
        public const string XSYSTEM_SASL_DEFAULT = ".xsystem.auth.SASLmechanism.default";
        public const string XSYSTEM_SASL_LIST = ".xsystem.auth.SASLmechanism.list";
        public const string XSYSTEM_SHRED = ".xsystem.deletion.shred";
        public const string XSYSTEM_SHRED_POLICY_LIST = ".xsystem.deletion.shred.policy.list";
        public const string XSYSTEM_STORAGE_POLICY_LIST = ".xsystem.storage.policy.list";
        public const string XSYSTEM_TIME = ".xsystem.time";
        public const string XUID_MIME_TYPE = "application/vnd.snia.xam.xuid";


        //-----------------------Start of Declarations---------------------

        /*
         * xlog_filtype_t
         */
        public const long LOG_ALL = 5;
        /// <summary>
        /// Log filter levels rise from LOG_OFF at 0 through LOG_FATAL 1, LOG_ERROR 2, LOG_WARN 3
        /// and LOG_INFO 4 to LOG_ALL at 5. They are declared in descending order.
        /// </summary>
        public const long LOG_INFO = 4;
        public const long LOG_WARN = 3;
        public const long LOG_ERROR = 2;
        public const long LOG_FATAL = 1;
        public const long LOG_OFF = 0;


        /*
         * xstream_seek_mode_t
         */
        public const long XSTREAM_SEEK_SET = 0;
        /// <summary>
        /// Seek origins 0, 1 and 2 match the numbers of C's SEEK_SET, SEEK_CUR and SEEK_END,
        /// measuring an offset from the start, the current position or the end.
        /// </summary>
        public const long XSTREAM_SEEK_CUR = 1;
        public const long XSTREAM_SEEK_END = 2;



        /*
         * Flags to define sub-permissions
         * within the access list field
         */

        public const long XSET_ACCESS_READ_OK = 0x80000000;
        /// <summary>
        /// Each permission flag is one distinct bit, from bit 31 (0x80000000) down to bit 23
        /// (0x00800000), so flags combine with | and are tested with &amp;. The value 0x80000000 is
        /// above int.MaxValue, which is why the flags are long.
        /// </summary>
        public const long XSET_ACCESS_WRITE_APP_OK = 0x40000000;
        public const long XSET_ACCESS_WRITE_SYSTEM_OK = 0x20000000;
        public const long XSET_ACCESS_CREATE_OK = 0x10000000;
        public const long XSET_ACCESS_DELETE_OK = 0x08000000;
        public const long XSET_ACCESS_HOLD_OK = 0x04000000;
        public const long XSET_ACCESS_RETENTION_EVENT_OK = 0x02000000;
        public const long XSET_ACCESS_JOB_OK = 0x01000000;
        public const long XSET_ACCESS_JOB_COMMIT_OK = 0x00800000;
        /// <summary>
        /// 0x40000000 | 0x20000000 gives XSET_ACCESS_WRITE_OK = 0x60000000, the app and system
        /// write bits together.
        /// </summary>
        public const long XSET_ACCESS_WRITE_OK = (
                             XSET_ACCESS_WRITE_APP_OK |
                             XSET_ACCESS_WRITE_SYSTEM_OK
                         );
        /// <summary>
        /// XSET_ACCESS_ALL_OK is 0x80000000 | 0x60000000 | 0x10000000 | 0x08000000 = 0xF8000000. It
        /// leaves out the hold, retention-event, job and job-commit bits, so a mask holding only
        /// ALL_OK has those four bits clear.
        /// </summary>
        public const long XSET_ACCESS_ALL_OK = (
                             XSET_ACCESS_READ_OK              |
                             XSET_ACCESS_WRITE_OK              |
                             XSET_ACCESS_CREATE_OK              |
                             XSET_ACCESS_DELETE_OK
                         );

       

    } /* C# Constants */


    /// <summary>
    /// The numeric error codes run from 1001 to 1047 with no gaps, 47 in all. Their names mirror
    /// the *_TOKEN strings in Constants, but no code here maps a number to its token.
    /// </summary>
    public class Errors {
        public const int UNKNOWN_ERROR = 1001;
        public const int OUT_OF_MEMORY = 1002;
        public const int INVALID_PARAM = 1003;
        public const int PARAM_NOT_UTF8 = 1004;
        public const int INVALID_HANDLE = 1005;
        public const int INVALID_MIME_TYPE = 1006;
        public const int INVALID_XSTREAM_MODE = 1007;
        public const int INVALID_XRI = 1008;
        public const int INVALID_XSET_MODE = 1009;
        public const int INVALID_FIELD_NAME = 1010;
        public const int VIM_NOT_FOUND = 1011;
        public const int VIM_SYMBOL_NOT_FOUND = 1012;
        public const int FIELD_NOT_FOUND = 1013;
        public const int FIELD_IS_READ_ONLY = 1014;
        public const int FIELD_EXISTS = 1015;
        public const int FIELD_IN_USE = 1016;
        public const int MAX_FIELDS_EXCEEDED = 1017;
        public const int FILESYSTEM_ERROR = 1018;
        public const int XSYSTEM_ABANDONED = 1019;
        public const int XSET_ABANDONED = 1020;
        public const int XSTREAM_ABANDONED = 1021;
        public const int XSYSTEM_CORRUPT = 1022;
        public const int XSET_CORRUPT = 1023;
        public const int XSTREAM_CORRUPT = 1024;
        public const int CONNECT_FAILED = 1025;
        public const int AUTH_REQUIRED = 1026;
        public const int AUTH_DATA_NEEDED = 1027;
        public const int AUTH_FAILED = 1028;
        public const int BAD_XUID_FORMAT = 1029;
        public const int XSET_INACCESSIBLE = 1030;
        public const int XASYNC_PENDING = 1031;
        public const int NOT_SUPPORTED = 1032;
        public const int OPERATION_NOT_ALLOWED = 1033;
        public const int OBJECT_IN_USE = 1034;
        public const int NOT_A_JOB = 1035;
        public const int JOB_INVALID_CMD = 1036;
        public const int JOB_INVALID_CMD_SYNTAX = 1037;
        public const int JOB_LEVEL_NOT_SUPPORTED = 1038;
        public const int JOB_INSUFFICIENT_PERMISSIONS = 1039;
        public const int JOB_INSUFFICIENT_RESOURCES = 1040;
        public const int JOB_RUNNING = 1041;
        public const int XSET_UNDER_RETENTION = 1042;
        public const int XSET_UNDER_HOLD = 1043;
        public const int XSET_INVALID_HOLD_ID = 1044;
        public const int XSET_INVALID_RETENTION_VALUE = 1045;
        public const int INVALID_POLICY_NAME = 1046;
        /// <summary>
        /// XASYNC_HALTED comes after INVALID_POLICY_NAME, so the codes do not follow the
        /// alphabetical order of the tokens.
        /// </summary>
        public const int XASYNC_HALTED = 1047;
    }
}
