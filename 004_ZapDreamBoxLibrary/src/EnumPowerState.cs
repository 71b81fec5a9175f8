/*
 * Lists power actions; each value is implicit, counting up from zero.
 */
namespace ZapDreamBoxLibrary
{
    public enum EnumPowerState
        {
            ToggleStandBy,
            DeepStandby,
            Reboot,
            RestartEnigma,
            WakeUp,
            StandBy
        }
}
