/*
 * Declares the message types with fixed numeric values from 0 to 3.
 */
namespace ZapDreamBoxLibrary
{
    public enum EnumMessageType
    {
        YesNo = 0,
        Info = 1,
        Message = 2,
        Attention = 3,
    }
}
