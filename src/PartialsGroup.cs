/// <summary>
/// Holds the BlockPartials of one named block for each texture size. Get returns the matching
/// field, and any size without its own case, including the default x128, gets size128.
/// </summary>
[System.Serializable]
public struct PartialsGroup
{
    public string blockName;
    public BlockPartials size32;
    public BlockPartials size64;
    public BlockPartials size128;
    public BlockPartials size256;
    public BlockPartials size512;

    public BlockPartials Get(TextureSize size = TextureSize.x128)
    {
        switch (size)
        {
            case TextureSize.x32:
                return size32;
            case TextureSize.x64:
                return size64;
            case TextureSize.x256:
                return size256;
            case TextureSize.x512:
                return size512;
            default:
                return size128;
        }
    }
}
