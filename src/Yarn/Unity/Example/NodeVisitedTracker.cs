/*
 * Records completed Yarn nodes in a set and gives dialogue scripts a visited(name) function that
 * reports whether that node has completed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Yarn.Unity.Example
{
    public class NodeVisitedTracker : MonoBehaviour
    {
        [SerializeField] DialogueRunner dialogueRunner;

        void Awake()
        {
            // dialogueRunner must be set in the inspector, or this call throws in Awake.
            dialogueRunner.AddFunction<string, bool>("visited", (nodeName) =>
            {
                return _visitedNodes.Contains(nodeName);
            });
        }

        /// <summary>
        /// A node counts as visited only after NodeComplete, not at NodeStart, and adding a
        /// repeated name has no effect.
        /// </summary>
        public void NodeComplete(string nodeName)
        {
            _visitedNodes.Add(nodeName);
        }

        public void NodeStart(string nodeName)
        {
            var tags = new List<string>(dialogueRunner.GetTagsForNode(nodeName));
            Debug.Log($"Starting the execution of node {nodeName} with {tags.Count} tags.");
        }

        HashSet<string> _visitedNodes = new HashSet<string>();
    }
}
