using System;

namespace BaseImplementModule.Commons
{
    /// <summary>
    /// Vietnamese user messages. The licence ones are shown by AbstractModule.checkLicenseKey, one
    /// for each licence exception.
    /// </summary>
    public class Constants
    {
        public Constants() { }
        /// <summary>
        /// Module này không được phép sử dụng trong license!
        /// </summary>
        public const String MissingLicenseKey = "Module này không được phép sử dụng trong license!";

        /// <summary>
        /// Bạn không có quyền thực hiện chức năng này!
        /// </summary>
        public const String Not_ExitstFunction_Run_Able = "Bạn không có quyền thực hiện chức năng này!";

        /// <summary>
        /// Expired_date
        /// </summary>
        public const String Expired_date = "             License Key đã quá hạn sử dụng.                "
            + "\nXin vui lòng liên hệ với nhà cung cấp để nhận license key mới!";
    
        /// <summary>
        /// Chưa đến thời hạn dùng license key!
        /// </summary>
        public const String Not_to_use_LicenseKey = "Chưa đến thời hạn dùng license key!";

        /// <summary>
        /// Hãy đăng ký license key để sử dụng ứng dụng!
        /// </summary>
        public const String Not_Found_LicenseKey = "Hãy đăng ký license key để sử dụng ứng dụng!";
    }
}
