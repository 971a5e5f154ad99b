/*
 * Adds nothing to UnityWebRequestAsync and behaves exactly like its base.
 */
namespace ETModel
{
    public class UnityWebRequestRenewalAsync : UnityWebRequestAsync
    {
    }
}
