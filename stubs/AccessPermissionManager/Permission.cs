// Stand-in for the licence and user-rights service, which is not part of this library and is not
// rebuilt here. No licence key is registered on this machine, so CheckLicenseKey always refuses;
// IsKeyTrial answers true (unpaid). The rights are those that the host's sign-in granted to the
// signed-in user through GrantFunction.
using System.Collections.Generic;

using AppcationExceptions.LicenseKeyExceptions;

namespace AccessPermissionManager
{
    public class Permission
    {
        #region Member
        //ma chuc nang -> chi duoc doc
        private static readonly Dictionary<string, bool> _Rights = new Dictionary<string, bool>();
        #endregion

        /// <summary>
        /// Always refuses: there is no licence key to find.
        /// </summary>
        public static bool CheckLicenseKey(string moduleId)
        {
            throw new NotFoundLicenseKeyException();
        }

        public static bool IsKeyTrial()
        {
            return true;
        }

        /// <summary>
        /// Called by the host's sign-in: grants the signed-in user one function, read-only or not.
        /// </summary>
        public static void GrantFunction(string functionID, bool readOnly)
        {
            _Rights[functionID] = readOnly;
        }

        public static bool IsAccessFunction(string functionID)
        {
            return _Rights.ContainsKey(functionID);
        }

        /// <summary>
        /// A function never granted counts as read-only.
        /// </summary>
        public static bool IsReadOnly(string functionID)
        {
            bool readOnly;
            return !_Rights.TryGetValue(functionID, out readOnly) || readOnly;
        }
    }
}
