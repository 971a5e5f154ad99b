/*
 * Marked as an object system, this forwards each frame's update of a UnityWebRequestAsync to that
 * object's own Update method.
 */
using UnityEngine;
using UnityEngine.Networking;

namespace ETModel
{
    [ObjectSystem]
    public class UnityWebRequestUpdateSystem : UpdateSystem<UnityWebRequestAsync>
    {
        public override void Update(UnityWebRequestAsync self)
        {
            self.Update();
        }
    }
}
