namespace LauncherCore;

/// <summary>
/// Immutable progress snapshot; identical reports compare equal, being records.
/// </summary>
public sealed record PatchProgress(
    PatchPhase Phase,
    string FileName,
    long CompletedBytes,
    long TotalBytes);

public sealed record PatchResult(
    bool Ok,
    string Message,
    int DownloadedFiles);
