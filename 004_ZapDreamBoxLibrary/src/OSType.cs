/*
 * Lists Windows versions; values are implicit, so inserting a member renumbers every member after
 * it.
 */
namespace ZapDreamBoxLibrary
{
    public enum OSType
        {
            Windows95,
            Windows98,
            Windows98SecondEdition,
            WindowsMe,
            WindowsNT351,
            WindowsNT4,
            Windows2000,
            WindowsServer2003,
            WindowsXP,
            WindowsVista,
            Windows7
        }
}
