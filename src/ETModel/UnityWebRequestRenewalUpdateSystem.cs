/*
 * Marked as an object system, this forwards each frame's update of a UnityWebRequestRenewalAsync
 * to that object's own Update method.
 */
using UnityEngine.Networking;

namespace ETModel
{
    [ObjectSystem]
    public class UnityWebRequestRenewalUpdateSystem : UpdateSystem<UnityWebRequestRenewalAsync>
    {
        public override void Update(UnityWebRequestRenewalAsync self)
        {
            self.Update();
        }
    }
}
