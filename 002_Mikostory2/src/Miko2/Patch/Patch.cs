/*
 * Two outcome enumerations, PatchResult for a patch attempt and VersionCheckResult for a version
 * check.
 */
using System.Security.Cryptography;

namespace Miko2.Patch
{
    public enum PatchResult
    {
        OK,
        GameNotFound,
        PatchError,
        InvalidVersion,
        AlreadyPatched,
        InUse,
    }

    public enum VersionCheckResult
    {
        OK,
        Error,
        AlreadyPatched,
        InUse,
    }

}
