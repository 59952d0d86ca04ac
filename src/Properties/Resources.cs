/*
 * Supplies each user-facing text as a static read-only property whose getter returns one fixed
 * English literal. Nothing here takes a culture or reads Scan.defaultlanguge, so the texts stay
 * English even when that field is fr. Changing a text means changing its literal. Renaming a
 * property means renaming every use of it with it.
 */
namespace pridelin.Properties
{
    /// <summary>
    /// The program's texts, in English.
    /// </summary>
    public class Resources
    {
        /// <summary>
        /// The properties are listed in ordinal order of their names, capitals before lower case,
        /// which is why every, issues and mb come last; new entries keep that order.
        /// </summary>
        public static string Alert { get { return "Alert"; } }
        public static string All_issues_fixed { get { return "All issues are fixed"; } }
        public static string AreYouSurewanttomoveonDefaultSettings { get { return "Are you sure you want to restore the default settings?"; } }
        /// <summary>
        /// The question mark is part of both confirmation literals.
        /// </summary>
        public static string Are_You_stop_scan { get { return "Are you sure you want to stop the scan?"; } }
        public static string Automatic { get { return "Automatic"; } }
        public static string Cancel_Log { get { return "Cancel"; } }
        public static string ClickScanNowtobegin { get { return "Click Scan Now to begin"; } }
        public static string Close { get { return "Close"; } }
        public static string CustomerID { get { return "Customer ID"; } }
        public static string Daily { get { return "Daily"; } }
        public static string Date { get { return "Date"; } }
        public static string Day1 { get { return "1 Day"; } }
        public static string DeletedVirusLogs { get { return "Deleted Virus Logs"; } }
        /// <summary>
        /// DescriptionAt ends in a space so it joins straight onto what follows: "At " + "10:00"
        /// gives "At 10:00"; trimming it runs the words together.
        /// </summary>
        public static string DescriptionAt { get { return "At "; } }
        public static string Description_Idle { get { return "When computer is idle"; } }
        public static string DownloadCompleted { get { return "Download completed"; } }
        public static string Email { get { return "Email"; } }
        public static string Error { get { return "Error"; } }
        public static string ErrorInvalidlicensekey { get { return "Invalid licence key"; } }
        public static string FixallissueswithActivatedVersion { get { return "Fix all issues with the activated version"; } }
        public static string Friday { get { return "Friday"; } }
        public static string GarrozoPCSecurityfullversionisactivated { get { return "The full version is activated"; } }
        public static string InternetconnectionError { get { return "Internet connection error"; } }
        public static string Internetconnectionisnotavailable { get { return "Internet connection is not available"; } }
        public static string Issues_has_been_Fixed { get { return "Issues have been fixed"; } }
        public static string Manual { get { return "Manual"; } }
        public static string Moderate { get { return "Moderate"; } }
        public static string Monday { get { return "Monday"; } }
        public static string Month { get { return "Month"; } }
        public static string Month1 { get { return "1 Month"; } }
        public static string Monthly { get { return "Monthly"; } }
        public static string No { get { return "No"; } }
        /// <summary>
        /// No_issue_found_PC and Noissuefound differ only by the words "on your PC".
        /// </summary>
        public static string No_issue_found_PC { get { return "No issue found on your PC"; } }
        public static string Noissuefound { get { return "No issue found"; } }
        public static string Nomorecharacter { get { return "No more characters allowed"; } }
        public static string Nonewupdateavailable { get { return "No new update available"; } }
        public static string NumberofIssues_ScanResult { get { return "Number of issues"; } }
        public static string OnIdle { get { return "OnIdle"; } }
        public static string PleaseWaitdownloadingisinprocess { get { return "Please wait, downloading is in process"; } }
        public static string Please_Choose_Run_Type { get { return "Please choose a run type"; } }
        public static string Please_wait { get { return "Please wait"; } }
        public static string Pleaseenteractivationcode { get { return "Please enter activation code"; } }
        /// <summary>
        /// The names spell it licensekey, but ErrorInvalidlicensekey and
        /// Pleaseenteravalidlicensekey both say licence in their text.
        /// </summary>
        public static string Pleaseenteravalidlicensekey { get { return "Please enter a valid licence key"; } }
        public static string PleasewaitScanisrunning { get { return "Please wait, scan is running"; } }
        public static string PleasewaitSignatureDownloadProcessisrunnning { get { return "Please wait, signature download is running"; } }
        public static string PopupSystemStatus { get { return "System status"; } }
        public static string Popup_WithoutScan { get { return "You have not scanned your PC yet. Scan now to find the issues."; } }
        /// <summary>
        /// Progress keeps a trailing space for a value to follow: "Progress " + "45%" shows
        /// "Progress 45%".
        /// </summary>
        public static string Progress { get { return "Progress "; } }
        public static string Registered { get { return "Registered"; } }
        public static string RegistryLogs { get { return "Registry Logs"; } }
        public static string Reporthasbeenexport { get { return "Report has been exported"; } }
        public static string ScanCompleted { get { return "Scan completed"; } }
        public static string ScanLogs { get { return "Scan Logs"; } }
        public static string SchedularUpdatedSuccessfully { get { return "Scheduler updated successfully"; } }
        public static string Select { get { return "Select"; } }
        public static string SettingsLogs { get { return "Settings Logs"; } }
        public static string SettingsSavedSuccessfully { get { return "Settings saved successfully"; } }
        public static string SomeerroroccuredPleasetryagain { get { return "Some error occurred, please try again"; } }
        /// <summary>
        /// Successful and Successful_CS hold the same word, and each can be reworded on its own.
        /// </summary>
        public static string Successful { get { return "Successful"; } }
        public static string Successful_CS { get { return "Successful"; } }
        public static string Sunday { get { return "Sunday"; } }
        public static string TempandBrowser { get { return "Temp and Browser Logs"; } }
        public static string Thursday { get { return "Thursday"; } }
        public static string Today { get { return "Today"; } }
        /// <summary>
        /// Held as a string, so the dashes show as written.
        /// </summary>
        public static string Tollfree { get { return "1-800-555-0100"; } }
        public static string Tuesday { get { return "Tuesday"; } }
        public static string Type { get { return "Type"; } }
        /// <summary>
        /// Same words as the other full-version text further up; each name has its own literal, so
        /// rewording one leaves the other as it is.
        /// </summary>
        public static string UltrahealPCSecurityfullversionisactivated { get { return "The full version is activated"; } }
        public static string Unregistered { get { return "Unregistered"; } }
        public static string VirusLogs { get { return "Virus Logs"; } }
        public static string Warning { get { return "Warning"; } }
        public static string Wednesday { get { return "Wednesday"; } }
        public static string Week { get { return "Week"; } }
        public static string Week1 { get { return "1 Week"; } }
        public static string Weekly { get { return "Weekly"; } }
        public static string Yes { get { return "Yes"; } }
        public static string Yesterday { get { return "Yesterday"; } }
        public static string Youareusingthelatestversionoftheproduct { get { return "You are using the latest version of the product"; } }
        public static string YourSystemmaybeinfected { get { return "Your system may be infected"; } }
        public static string Your_PC_high { get { return "Your PC is at high risk"; } }
        public static string Your_PC_safe { get { return "Your PC is safe"; } }
        /// <summary>
        /// every and every_day begin with a space, and every also ends in one, so they append to a
        /// time: "At " + "10:00" + " every day" reads "At 10:00 every day", and a day name can
        /// follow every.
        /// </summary>
        public static string every { get { return " every "; } }
        public static string every_day { get { return " every day"; } }
        /// <summary>
        /// These issue texts start in lower case and hold no count, so they read as the end of a
        /// sentence, as in "3 " + issuesfound giving "3 issues found".
        /// </summary>
        public static string issues_are_fixing { get { return "issues are being fixed"; } }
        public static string issues_found_PC { get { return "issues found on your PC"; } }
        public static string issuesarefixedFREE { get { return "issues are fixed free"; } }
        public static string issuesarefoundonyoursystem { get { return "issues are found on your system"; } }
        public static string issuesarestillneedtofixed { get { return "issues still need to be fixed"; } }
        public static string issuesfound { get { return "issues found"; } }
        /// <summary>
        /// mb10 and mb5 are labels only; nothing here reads them back as sizes.
        /// </summary>
        public static string mb10 { get { return "10 mb"; } }
        public static string mb5 { get { return "5 mb"; } }
        /// <summary>
        /// off, ok and on are capitalised in their text although their names are not.
        /// </summary>
        public static string off { get { return "Off"; } }
        public static string ok { get { return "OK"; } }
        public static string on { get { return "On"; } }
        /// <summary>
        /// on_Date has a space at each end, so "Monthly" + on_Date + "15" reads "Monthly on day
        /// 15".
        /// </summary>
        public static string on_Date { get { return " on day "; } }
        public static string poor { get { return "Poor"; } }
        /// <summary>
        /// These are fixed labels; checking the running Windows is left to OSInfo.
        /// </summary>
        public static string sixtyfourBit { get { return "64 Bit"; } }
        public static string thirtytwoBit { get { return "32 Bit"; } }
        public static string uptodate { get { return "Up to date"; } }
    }
}
