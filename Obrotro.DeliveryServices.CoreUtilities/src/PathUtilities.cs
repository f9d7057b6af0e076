/*
 * Holds, as private constants, the characters a file name may not start with, end with, or
 * contain; the last set comes from Path.GetInvalidFileNameChars.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

namespace Obrotro.DeliveryServices.CoreUtilities
{
    public static class PathUtilities
    {
        private const string illegalFileNameStartCharacters = " ";
        private const string illegalFileNameEndCharacters = ". ";
        private static readonly char[] illegalFileNameCharacters = Path.GetInvalidFileNameChars();
    }
}
