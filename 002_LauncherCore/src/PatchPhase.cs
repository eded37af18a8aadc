/*
 * Lists the stages a patch run moves through, ending Ready or Failed.
 */
namespace LauncherCore
{
    public enum PatchPhase
    {
        Idle,
        CheckingManifest,
        Downloading,
        ImportingPatch,
        Verifying,
        Ready,
        Failed
    }
}
