/*
 * Looks up block textures by a block key, a part name and a size. GetPartial gets the whole
 * partials set for the key from GetPartials, then returns the one texture field that matches the
 * TextureName. GetTextureFrameName maps an index from 0 to 3 to the frame names, so callers can
 * step through frame textures by number.
 */
using UnityEngine;

public enum TextureName { main, grass, top, bottom, left, right, frame0, frame1, frame2, frame3 };
/// <summary>
/// Each member's value is its number, so (int)TextureSize.x64 is 64.
/// </summary>
public enum TextureSize { x32 = 32, x64 = 64, x128 = 128, x256 = 256, x512 = 512, };

[System.Serializable]
public struct BlockPartials
{
    public Texture2D main, grass, top, bottom, left, right, frame0, frame1, frame2, frame3;
}

[System.Serializable]
public struct Textures
{
    public string key;
    public TextureName name;
    public Texture2D texture;
    public Sprite sprite;
}

public class TextureDictionary : MonoBehaviour


{    public PartialsGroup[] partials;

    /// <summary>
    /// Each enum value returns the struct field of the same name, and the default falls back to
    /// main. An unknown key gives an empty struct, so the result is null.
    /// </summary>
    public Texture2D GetPartial(string key, TextureName name, TextureSize size = TextureSize.x128)
    {
        BlockPartials p = GetPartials(key, size);
        switch (name)
        {
            case TextureName.main:
                return p.main;
            case TextureName.grass:
                return p.grass;
            case TextureName.top:
                return p.top;
            case TextureName.bottom:
                return p.bottom;
            case TextureName.left:
                return p.left;
            case TextureName.right:
                return p.right;
            case TextureName.frame0:
                return p.frame0;
            case TextureName.frame1:
                return p.frame1;
            case TextureName.frame2:
                return p.frame2;
            case TextureName.frame3:
                return p.frame3;
            default:
                return p.main;
        }
    }

    public BlockPartials GetPartials(string key, TextureSize size = TextureSize.x128)
    {
        // This is a linear scan where the first group with a matching blockName wins, so a
        // duplicate name hides later entries.
        foreach (PartialsGroup pg in partials)
        {
            if (key == pg.blockName)
            {
                return pg.Get(size);

            }
        }
        // A key with no match returns a default struct whose textures are all null, rather than
        // throwing.
        return new BlockPartials();
    }

    public TextureName GetTextureFrameName(int i)
    {
        // An index out of range, such as 5 or -1, falls back to frame0.
        switch (i)
        {
            case 0:
                return TextureName.frame0;
            case 1:
                return TextureName.frame1;
            
            case 2:
                return TextureName.frame2;
            
            case 3:
                return TextureName.frame3;                
            
            default:
                return TextureName.frame0;
            }
    }
}
