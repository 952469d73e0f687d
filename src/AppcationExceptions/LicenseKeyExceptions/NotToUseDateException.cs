using System;

namespace AppcationExceptions.LicenseKeyExceptions
{
    /// <summary>
    /// The licence key is not valid yet: thrown by the licence check.
    /// </summary>
    public class NotToUseDateException : Exception
    {
    }
}
