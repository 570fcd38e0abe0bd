/*
 * Destroys its whole GameObject in Awake unless the game runs on a mobile platform or WebGL.
 */
using UnityEngine;

namespace Yarn.Unity.Example
{
    public class MobileOnly : MonoBehaviour 
    {

        void Awake()
        {
            if (Application.isMobilePlatform == false && Application.platform != RuntimePlatform.WebGLPlayer)
            {
                Destroy(this.gameObject);
            }
        }
    }
}
