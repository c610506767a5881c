/*
 * Types for reporting a running patch: its current PatchState stage, its final PatchResult, and
 * progress counts.
 */
namespace Mikostory2.Patch
{
    public enum PatchState
    {
        Stopped,
        Verifying,
        CreatingDictionary,
        WritingFiles,
        FinalCheck,
        Finished
    }

    public enum PatchResult
    {
        Okay,
        StillRunning,
        VerificationFailed,
        FinalVerificationFailed,
        Error,
    }

    /// <summary>
    /// A mutable struct, so each assignment passes a copy; nothing checks CurrentProgress against
    /// TotalProgress.
    /// </summary>
    public struct PatchProgress
    {
        public PatchState CurrentState { get; set; }
        public int CurrentProgress { get; set; }
        public int TotalProgress { get; set; }
    }
}
