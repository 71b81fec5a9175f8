/*
 * Names the application's forms; implicit values follow declaration order, so reordering changes
 * them.
 */
namespace ZapDreamBoxLibrary
{

    public enum ScreenName
    {
        FrmMain,
        FrmAllEpg,
        FrmDownload,
        FrmEditPrg,
        FrmEpg,
        Frmnetwork,
        FrmRemote,
        FrmTimer,
        FrmAbout
    }
}
