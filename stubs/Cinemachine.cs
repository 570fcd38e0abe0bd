// Stand-in for Cinemachine's impulse source: a camera effect, so it only records that it fired.
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineImpulseSource : MonoBehaviour
    {
        /// <summary>Host: how many impulses fired.</summary>
        public int impulses;
        public void GenerateImpulse() { impulses++; }
    }
}
