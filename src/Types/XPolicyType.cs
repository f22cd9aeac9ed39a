/*
 * Policy categories under which XSystem.GetPolicies files each policy list it reads.
 */
namespace XAMSDK.Types
{
  public enum XPolicyType
  {
    Access,
    Management,
    BaseRetention,
    AutoDelete,
    Shred,
    Storage,
    RetentionEnabled,
    RetentionDuration
  }
}
