using System.Configuration;

namespace CommonVariables
{
    /// <summary>
    /// Figures read from the host program's settings (appSettings of its .config).
    /// </summary>
    public class EnvironmentVars
    {
        /// <summary>
        /// Số bệnh nhân tối đa khi dùng thử
        /// </summary>
        public static int getPatientMaxRecordInTrial()
        {
            return getIntSetting("PatientMaxRecordInTrial");
        }

        /// <summary>
        /// Số lần khám tối đa khi dùng thử
        /// </summary>
        public static int getExaminationMaxRecord()
        {
            return getIntSetting("ExaminationMaxRecordInTrial");
        }

        /// <summary>
        /// Số nhân viên tối đa khi dùng thử
        /// </summary>
        public static int getEmployeeMaxRecordInTrial()
        {
            return getIntSetting("EmployeeMaxRecordInTrial");
        }

        private static int getIntSetting(string key)
        {
            return int.Parse(ConfigurationManager.AppSettings[key]);
        }
    }
}
