// Stand-in for the Standard Assets' Camera2DFollow (not the real asset): the camera keeps its
// target's x.
using UnityEngine;

namespace UnityStandardAssets._2D
{
    public class Camera2DFollow : MonoBehaviour
    {
        public Transform target;

        void LateUpdate()
        {
            if (target != null) transform.position = new Vector3(target.position.x, transform.position.y, transform.position.z);
        }
    }
}
