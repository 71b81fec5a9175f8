/*
 * Defines image file formats and three image modes: All, Video and Osd.
 */
namespace ZapDreamBoxLibrary
{
    public enum ImageFormat
    {
        Jpg,
        Png,
        Bmp
    }

    public enum ImageMode
    {
        All,
        Video,
        Osd
    }
}
