using System;
using System.Globalization;
using Microsoft.Win32;

namespace Optimist
{
    /// <summary>
    /// The time trial's record in the user's registry (Mono keeps it under ~/.mono/registry): the
    /// day of the first start.
    /// </summary>
    internal static class OptimLicense
    {
        internal const string KEY_FOLDER = "Software\\Optimist Software\\Optimist2";
        internal const string VALUE_TRIALSTART = "TrialStart";
        private const string DATE_FORMAT = "yyyy-MM-dd";

        /// <summary>
        /// True while the program has stored nothing for this user yet.
        /// </summary>
        internal static bool IsNewInstallation
        {
            get
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KEY_FOLDER, false))
                    return key == null;
            }
        }

        /// <summary>
        /// True while no trial has been started for this user: the record has no first day. A
        /// first day that does not read is a trial all the same.
        /// </summary>
        internal static bool IsNewTrialInstallation
        {
            get
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KEY_FOLDER, false))
                    return key == null || key.GetValue(VALUE_TRIALSTART) == null;
            }
        }

        /// <summary>
        /// Records today as the first day of the trial.
        /// </summary>
        internal static void CreateTrialKey()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KEY_FOLDER))
                key.SetValue(VALUE_TRIALSTART, DateTime.Today.ToString(DATE_FORMAT, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// The recorded first day of the trial, or null when there is none or it does not read.
        /// </summary>
        internal static DateTime? TrialStart
        {
            get
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KEY_FOLDER, false))
                {
                    string value = key == null ? null : key.GetValue(VALUE_TRIALSTART) as string;
                    DateTime start;
                    if (value != null && DateTime.TryParseExact(value, DATE_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.None, out start))
                        return start;
                    return null;
                }
            }
        }
    }
}
