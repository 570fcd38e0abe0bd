/*
 * Gives Yarn scripts a setsprite command that swaps this object's sprite for the entry in sprites
 * whose name matches the argument.
 */
using System;
using UnityEngine;

namespace Yarn.Unity.Example
{
    // changes the sprite of the sprite renderer attached to this game object
    [RequireComponent(typeof(SpriteRenderer))]
    public class SpriteSwitcher : MonoBehaviour
    {
        [Serializable]
        public struct SpriteInfo
        {
            public string name;
            public Sprite sprite;
        }

        public SpriteInfo[] sprites;

        [YarnCommand("setsprite")]
        public void UseSprite(string spriteName)
        {
            Sprite s = null;

            // The first match wins, so duplicate names hide later entries, and an entry whose
            // sprite is null also counts as not found.
            foreach (var info in sprites)
            {
                if (info.name == spriteName)
                {
                    s = info.sprite;
                    break;
                }

            }

            // An unknown name logs an error and leaves the current sprite unchanged.
            if (s == null)
            {
                Debug.LogErrorFormat("Can't find sprite named {0}!", spriteName);
            }
            else
            {
                GetComponent<SpriteRenderer>().sprite = s;
            }
        }
    }
}
