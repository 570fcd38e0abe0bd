/*
 * Holds two inspector strings, characterName and talkToNode, with no behaviour of its own.
 */
using UnityEngine;

namespace Yarn.Unity.Example
{
    public class NPC : MonoBehaviour
    {
        public string characterName = "";
        public string talkToNode = "";
    }
}
