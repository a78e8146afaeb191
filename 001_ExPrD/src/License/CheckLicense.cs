/*
 * Builds and checks a machine-bound serial number and license key. getHshSN hashes a salted mix of
 * machine name and company, first with SHA-1 and then with MD5, into a 32-character hex string. It
 * writes the install date as offset characters at the PosArrayPart1 positions, and for license
 * version 1.5 and up it appends a 128-character SHA-512 part that stamps user count, type, mode
 * and version. validation and validateLicense both lead to chckLicense, which compares the
 * registry serial with a fresh one, decodes the install date and asks TGL.generate for the
 * expected key. The outcome is kept in static fields that the properties read, so a validation
 * must run first.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using Microsoft.Win32;
using System.Windows.Forms;

using ExPrD.Database;
using ExPrint;

namespace ExPrD.License
{
    static class CheckLicense
    {
        /// <summary>
        /// Starts restricted and changes only through the logging setter below; most failed checks
        /// in chckLicense set it back to Restricted.
        /// </summary>
        private static ExPrintLicenseType _type = ExPrintLicenseType.Restricted;

        /// <summary>
        /// Outcome of the last validation run. It is Failed until a check assigns a result, and an
        /// exception caught in chckLicense leaves the previous value in place.
        /// </summary>
        private static CheckLicenseResultType _checkResult = CheckLicenseResultType.Failed;
        #region Properties
        /// <summary>
        /// Write-only setter that logs every change, so the debug log shows how a validation
        /// arrived at its license type.
        /// </summary>
        private static ExPrintLicenseType Type
        {
            set
            {
                _type = value;
                DebugClass.debugMessage("Set license type: " + value.ToString());
            }
        }

        /// <summary>
        /// Same logging pattern for the check result; GetCheckResult reads it back.
        /// </summary>
        private static CheckLicenseResultType CheckResult
        {
            set
            {
                _checkResult = value;
                DebugClass.debugMessage("Set CheckResult: " + value.ToString());
            }
        }

        internal static CheckLicenseResultType GetCheckResult()
        { 
            return _checkResult;
        }


        /// <summary>
        /// True while the current type is Restricted. That is the state before any validation and
        /// after most failed checks.
        /// </summary>
        internal static bool ProgramRestricted
        {
            get { return (LicenseType == ExPrintLicenseType.Restricted); }
        }

        internal static ExPrintLicenseType LicenseType
        {
            get { return _type; }
        }
        #endregion

        /// <summary>
        /// Type granted during the grace period of DAYS_TO_RESTRICT days when a license key is
        /// missing or does not match.
        /// </summary>
        private static ExPrintLicenseType DemoLicenseType = ExPrintLicenseType.Basic;

        #region Sequences

        /// <summary>
        /// Start characters for the seven install-date characters. Each digit is stored as its
        /// start character advanced by the digit, so getChrOffset, getNumberFromChr and getDate
        /// rely on this string staying in step with PosArrayPart1.
        /// </summary>
        internal static string EncrptStr1 = "aa4gd1e"; // sequence in one line !!!

        /// <summary>
        /// Indices inside the 32-character first part where the month, day, year and century
        /// characters go, paired with EncrptStr1 by order. Every entry must stay below 32. getHshSN
        /// needs seven entries, while the masking loops use only the first six.
        /// </summary>
        internal static int[] PosArrayPart1 = { 5, 2, 11, 10, 4, 18, 26 };
        /// <summary>
        /// Length of the first serial part, which is the MD5 hex digest; a serial of this length
        /// has no second part.
        /// </summary>
        internal const int LIC_LENGTH_ExPrint_10 = 32;
        
        // sequence in one line !!! MUST be of equal length to PosArrayPart2
        internal static string EncrptStr2 = "gdap 9gc";

        // posArray data - must be with length 8 only 
        // first three - max users
        // forth - license type
        // fivth - program type
        internal static int[] PosArrayPart2 = { 8, 119, 86, 49, 26, 53, 2, 92 };
        /// <summary>
        /// Length of a serial that has both parts: 32 characters plus the 128 hex characters of a
        /// SHA-512 digest.
        /// </summary>
        internal const int LIC_LENGTH_ExPrint_15_Frog = 160;
        #endregion Sequences

        /// <summary>
        /// Generates the serial number for a given company, license type, date of installation and machine name
        /// </summary>
        /// <param name="company">company name</param>
        /// <param name="licType">license type to be generated</param>
        /// <param name="dateInstall">date of install</param>
        /// <param name="machineName">name of host machine</param>
        internal static string getSN(string company, LicenseType licType, DateTime dateInstall, string machineName)
        {
            // Thin entry point; all the work is done in getHshSN.
            return getHshSN(company, licType, dateInstall, machineName);
        }
        
        /// <summary>
        /// Salts the machine name and company into the text hashed for the first serial part.
        /// Changing any literal here changes every generated serial, so serials already stored in
        /// the registry would no longer compare equal.
        /// </summary>
        private static string getStr(string company, string machineName)
        {
            string str = "_ %!)" + machineName;
            str += "p*";
            str = str + "?8D" + company;
            return str;
        }

        /// <summary>
        /// Part 2 of serial nimber generation
        /// </summary>
        private static string getStrPart2(string company, string machineName)
        {
            // Same role for the second part, with different literals so the two hashes differ for
            // the same company and machine.
            string str = ":<#@" + machineName;
            str += "q^-";
            str = str + "?f4" + company;
            str += "+3.";
            return str;
        }

        /// <summary>
        /// The date is written only when the first part is at least this long. An MD5 hex string
        /// always has 32 characters, so the check passes, and every PosArrayPart1 index fits.
        /// </summary>
        private const int minLength = 27;

        /// <summary>
        /// Get SN
        /// </summary>
        private static string getHshSN(string company, LicenseType licType, DateTime dateInstall, string machineName)
        {
            // An empty machine name means the local machine. chckLicense passes "", so the
            // regenerated serial is always tied to the computer it runs on.
            if (machineName == "") machineName = System.Environment.MachineName;

            // Seven start characters and seven positions are written below. With fewer of either,
            // the method returns an empty serial instead of failing on an index.
            if ((EncrptStr1.Length < 7) || (PosArrayPart1.Length < 7))
                return string.Empty;

            DateTime curDT = dateInstall;
            string ret = string.Empty;

            Byte[] sNum = null;

            using (SHA1CryptoServiceProvider cryptoServiceProvider =
                new SHA1CryptoServiceProvider())
            {
                // SHA-1 of the salted text gives 20 bytes, which are hex-encoded into 40 lowercase
                // characters.
                sNum = Encoding.UTF8.GetBytes(getStr(company, machineName));
                sNum = cryptoServiceProvider.ComputeHash(sNum);
                cryptoServiceProvider.Clear();
            }

            StringBuilder myStrBuilder = new StringBuilder();
            foreach (byte b in sNum)
            {
                myStrBuilder.Append(b.ToString("x2").ToLower());
            }


            // second hash, using the upper one 
            using (MD5CryptoServiceProvider cryptoServiceProvider =
                new MD5CryptoServiceProvider())
            {
                // The SHA-1 hex text is hashed again with MD5. Its 16 bytes become 32 hex
                // characters, which form the first part of the serial.
                sNum = Encoding.UTF8.GetBytes(myStrBuilder.ToString());
                sNum = cryptoServiceProvider.ComputeHash(sNum);
                cryptoServiceProvider.Clear();
            }

            myStrBuilder = new StringBuilder();
            foreach (byte b in sNum)
            {
                myStrBuilder.Append(b.ToString("x2").ToLower());
            }

            // insert into it date install in it
            if (myStrBuilder.Length >= minLength)
            {
                // The month is stored as two offset characters. For November (11), EncrptStr1[0]
                // and EncrptStr1[1] are each advanced by 1.
                int num = curDT.Month;

                myStrBuilder[PosArrayPart1[0]] = 
                    getChrOffset(EncrptStr1[0], num / 10);
                myStrBuilder[PosArrayPart1[1]] = 
                    getChrOffset(EncrptStr1[1], num % 10);
                
                // The day is stored the same way. For day 7 the tens digit is 0, so EncrptStr1[2]
                // stays unchanged, and the units character is EncrptStr1[3] advanced by 7.
                num = curDT.Day;
                myStrBuilder[PosArrayPart1[2]] = 
                    getChrOffset(EncrptStr1[2], num / 10);
                myStrBuilder[PosArrayPart1[3]] = 
                    getChrOffset(EncrptStr1[3], num % 10);

                // Only the last two digits of the year are kept. For 2024 num is 24, and the tens
                // character is EncrptStr1[4] advanced by 2.
                num = curDT.Year % 100;
                myStrBuilder[PosArrayPart1[4]] = 
                    getChrOffset(EncrptStr1[4],num / 10);
                // A units digit of zero is written as the literal '0'. Other digits are stored one
                // less, so 2024 gives EncrptStr1[5] advanced by 3. getDate reads this position as
                // a numeric character.
                if (num % 10 == 0)
                    myStrBuilder[PosArrayPart1[5]] = '0';
                else
                {
                    myStrBuilder[PosArrayPart1[5]] = 
                        getChrOffset(EncrptStr1[5], (num % 10) - 1);
                }

                // Year / 1000 is 2 for every year from 2000 to 2999, so the stored offset is 1,
                // which is the only century value getDate accepts.
                num = curDT.Year / 1000;
                myStrBuilder[PosArrayPart1[6]] = 
                    getChrOffset(EncrptStr1[6], num - 1);
            }

            // ADD range [2]
            // version 10 has 2 [0] and [1]
            if ((licType.VersionMajor >= 1) && (licType.VersionMinor >= 5))
            {
                // This part is built only when major >= 1 and minor >= 5 both hold. Minor is
                // tested on its own, so version 1.5 gets a second part but 2.0 does not.
                StringBuilder myStrBuilder2 = new StringBuilder();
                using (MD5CryptoServiceProvider cryptoServiceProvider =
                    new MD5CryptoServiceProvider())
                {
                    // MD5 of the second salted text, hex-encoded to 32 characters, is the input to
                    // the SHA-512 hash below.
                    sNum = Encoding.UTF8.GetBytes(getStrPart2(company, machineName));
                    sNum = cryptoServiceProvider.ComputeHash(sNum);
                    cryptoServiceProvider.Clear();
                }

                foreach (Byte b in sNum)
                {
                    myStrBuilder2.Append(b.ToString("x2").ToLower());
                }
                // second hash, using the upper one 
                using (SHA512Managed cryptoServiceProvider =
                    new SHA512Managed())
                {
                    sNum = Encoding.UTF8.GetBytes(myStrBuilder2.ToString());
                    sNum = cryptoServiceProvider.ComputeHash(sNum);
                    cryptoServiceProvider.Clear();
                }

                myStrBuilder2 = new StringBuilder();
                // SHA-512 gives 64 bytes, so the hex string without dashes has 128 characters. The
                // length check below therefore always passes, and every PosArrayPart2 index fits
                // inside it.
                string hashString = BitConverter.ToString(sNum).Replace("-", "").ToLower();
                myStrBuilder2.Append(hashString);
                if (myStrBuilder2.Length >= 128)
                {
                    // The user count becomes three zero-padded digits, so 7 gives "007", and each
                    // digit is stored as an offset from EncrptStr2. A count of 1000 or more gives
                    // four digits, of which only the first three are used.
                    string licCnt = String.Format("{0:000}", licType.LicensedUsersCount);
                    myStrBuilder2[PosArrayPart2[0]] = getChrOffset(EncrptStr2[0], 
                        getNumberFromChr(licCnt[0]));
                    myStrBuilder2[PosArrayPart2[1]] = getChrOffset(EncrptStr2[1], 
                        getNumberFromChr(licCnt[1]));
                    myStrBuilder2[PosArrayPart2[2]] = getChrOffset(EncrptStr2[2], 
                        getNumberFromChr(licCnt[2]));

                    // Fixed marker character, copied straight from the sequence.
                    myStrBuilder2[PosArrayPart2[3]] = EncrptStr2[3];

                    // Basic and Developer get a letter that GetLicenseType reads back. Any other
                    // type leaves the hash character in place, which GetLicenseType maps to None
                    // unless it happens to be 'b' or 'd'.
                    switch (licType.License)
                    {
                        case ExPrintLicenseType.Basic: myStrBuilder2[PosArrayPart2[4]] = 'b'; break;
                        case ExPrintLicenseType.Developer: myStrBuilder2[PosArrayPart2[4]] = 'd'; break;
                    }

                    // Machine mode is stored below the sequence character: one below for a desktop
                    // license, two below for a server license.
                    switch (licType.LicenseMode)
                    {
                        case ExPrintLicenseTypeMachine.DesktopLicense: 
                            myStrBuilder2[PosArrayPart2[5]] = (char)(EncrptStr2[5] - 1); break;
                        case ExPrintLicenseTypeMachine.ServerLicense: 
                            myStrBuilder2[PosArrayPart2[5]] = (char)(EncrptStr2[5] - 2); break;
                    }

                    DebugClass.debugMessage("CheckLicense version: " + licType.VersionMajor.ToString() + "." + licType.VersionMinor.ToString());
                    // Version numbers are added to their start characters; GetLicenseType
                    // subtracts them to recover the version.
                    myStrBuilder2[PosArrayPart2[6]] = (char)(EncrptStr2[6] + licType.VersionMajor);
                    myStrBuilder2[PosArrayPart2[7]] = (char)(EncrptStr2[7] + licType.VersionMinor);
                }

                // store it to ret string
                myStrBuilder.Append(myStrBuilder2.ToString());
            }

            // The result has 32 characters, or 160 when the second part was appended.
            return myStrBuilder.ToString();
        }

        /// <summary>
        /// Check validation of the license key
        /// </summary>
        internal static bool validation()
        {
            // Explicit demo mode, set by SetDemoVersion, skips every check. The program then runs
            // restricted, yet validation still reports true.
            bool res = false;  // assume that it is bad !!!

            try
            {
                if (_explicitDemoVersion) {
                    Type = ExPrintLicenseType.Restricted;
                    DebugClass.debugMessage("Validation: Explicit RESTRICTED mode.");
                    CheckResult = CheckLicenseResultType.DemoVersionExpired;
                    return true;
                }

                DebugClass.debugMessage("Validate license.");

                // serial number and license are stored in the registry
                string lic = Settings.getLicenseValueFromRegistry().Replace("-", "");

                // check if the license is the same as the license in the database
                string settingsLic = "";
                // The registry and database copies of the key must match, with dashes ignored,
                // before chckLicense runs. When no database item exists, the registry key is
                // compared with an empty string.
                if (Settings.LicenseItemFromDB != null)
                    settingsLic = Settings.LicenseItemFromDB.LicenseValue.Replace("-", "");

                if (settingsLic.CompareTo(lic) == 0)
                {
                    // chckLicense receives the database item; if that item is null it runs with an
                    // empty key.
                    res = chckLicense(Settings.LicenseItemFromDB);
                }
                else
                {
                    DebugClass.debugMessage("License key in registry is different than the one from the settings.");
                    res = false;
                }
            }
            catch (Exception exc)
            {
                // Any exception counts as a failed validation. The check result stays whatever the
                // last setter wrote.
                DebugClass.debugError("Validation exception: ", exc);
                res = false;
            }

            return res;
        }

        /// <summary>
        /// Validate a given LicenseItem
        /// </summary>
        internal static bool validateLicense(LicenseItem licItem)
        {
            bool res = false;  // assume that it is bad !!!

            // A null item or an empty key returns false without reading the registry or changing
            // the stored type and result.
            if ((licItem != null) && (licItem.LicenseValue.Length > 0))
            try
            {
                res = chckLicense(licItem);
            }
            catch (Exception exc)
            {
                DebugClass.debugError("Validation exception: ", exc);
                res = false;
            }
            else
                return false;

            return res;
        }
        #region license checks

        /// <summary>
        /// Get number from a letter in a valid sequence
        /// </summary>
        /// <param name="startChr">start character</param>
        /// <param name="letter">digit/number to be determined</param>
        private static int getNumberFromChr(char startChr, char letter)
        {
            // Counts the steps from startChr to letter to get the digit 0 to 9; for example, start
            // 'a' and letter 'd' give 3. A letter not reached within ten steps returns -1, and so
            // does any letter below startChr.
            int res = 0;
            char curChr = startChr;

            while (res < 10)
            {
                if (curChr == letter) break;
                ++curChr;
                ++res;
            }

            if (res == 10) res = -1;

            return res;
        }

        /// <summary>
        /// Get number from a digit
        /// </summary>
        /// <param name="c">character to be translated to number</param>
        internal static int getNumberFromChr(char c)
        {
            // Non-digit characters give -1. char.IsDigit also accepts Unicode decimal digits,
            // whose numeric value GetNumericValue returns.
            if (!char.IsDigit(c))
                return -1;

            int res = -1;
            try
            {
                res = Convert.ToInt32(char.GetNumericValue(c));
            }
            catch (Exception exc)
            {
                DebugClass.debugError("CheckLicense.getNumberFromChr exception: ", exc);
                res = -1;
            }
            return res;
        }

        /// <summary>
        /// Check license against current key and the software version
        /// </summary>
        private static bool chckLicense(LicenseItem licItem)
        {
            // Spaces and dashes are stripped, so only the key characters are measured and
            // compared.
            string genSerialNumber = "";
            string licValue = "";

            if (licItem != null)
                licValue = licItem.LicenseValue.Replace(" ", "").Replace("-", "");

            bool res = false;

            try
            {
                // The flag is cleared at the start; the short-serial and mismatched-serial
                // failures below set it again.
                Settings.incorrectSN = false;
                RegistryKey licKey = Settings.GetExprintRegistryKey(true);
                // A missing program key or a missing "Value" entry restricts the program, each
                // with its own result code.
                if (licKey == null)
                {
                    DebugClass.debugMessage("Validation: Registry subkey programName not found!");
                    Type = ExPrintLicenseType.Restricted;
                    CheckResult = CheckLicenseResultType.RegistryProgramNameMissing;

                    return false;
                }
                object val = licKey.GetValue("Value");
                if (val == null)
                {
                    DebugClass.debugMessage("Validation: Registry SN value not found!");
                    Type = ExPrintLicenseType.Restricted;
                    CheckResult = CheckLicenseResultType.RegistrySerialNumberMissing;
                    return false;
                }

                // generate serial number
                if (Settings.LicenseItemFromDB != null)
                    genSerialNumber = getSN(Settings.LicenseItemFromDB.Company,
                        Settings.LicenseItemFromDB.LicType, DateTime.Today, "");

                // Guard on the table size before the masking loops, which index the first six
                // entries.
                if (PosArrayPart1.Length < 6)
                {
                    DebugClass.debugError("Validation: _posArray has not enough members!");
                    Type = ExPrintLicenseType.Restricted;
                    CheckResult = CheckLicenseResultType.InternalError;
                    return false;
                }

                // The expected serial was regenerated above with today's date and the local
                // machine name. The date and type positions are masked in both strings, so only
                // the hash characters and the unmasked positions must match.
                StringBuilder regSNWithMask = new StringBuilder();
                StringBuilder genSNWithMask = new StringBuilder();

                regSNWithMask.Insert(0, val.ToString().Replace("-", ""));   // strict
                // A registry serial shorter than 32 characters cannot hold the date positions and
                // is rejected as invalid.
                if (regSNWithMask.Length < LIC_LENGTH_ExPrint_10)
                {
                    Settings.incorrectSN = true;
                    Type = ExPrintLicenseType.Restricted;
                    CheckResult = CheckLicenseResultType.SerialNumberRegistryInvalid;
                    return false;
                }
                genSNWithMask.Insert(0, genSerialNumber);
                
                // replace masks
                int i;
                // The first six date positions are masked with 'X'. The seventh, the century
                // character, stays unmasked, so today's date and the install date must fall in the
                // same millennium.
                for (i = 0; i < 6; ++i)
                {
                    genSNWithMask[PosArrayPart1[i]] = 'X';
                    regSNWithMask[PosArrayPart1[i]] = 'X';
                }
                
                for (i = 0; i < 6; ++i)
                {
                    // Masks the count, marker, type and mode positions of the second part with
                    // 'Y', leaving the two version positions unmasked. The generated serial is
                    // written unconditionally; the registry serial is masked only when it has a
                    // second part.
                    genSNWithMask[LIC_LENGTH_ExPrint_10 + PosArrayPart2[i]] = 'Y';
                    if (regSNWithMask.Length > LIC_LENGTH_ExPrint_10)
                    {
                        regSNWithMask[LIC_LENGTH_ExPrint_10 + PosArrayPart2[i]] = 'Y';
                    }
                }                

                DebugClass.debugMessage("Validation: GenSN: " + genSNWithMask);
                // A mismatch is tolerated only when the registry serial is short and the generated
                // one has both parts, which is the previous-version case. Any other mismatch
                // restricts the program.
                if (genSNWithMask.ToString().CompareTo(regSNWithMask.ToString()) != 0)
                {
                    if ((regSNWithMask.Length < LIC_LENGTH_ExPrint_15_Frog)
                        && (genSNWithMask.Length >= LIC_LENGTH_ExPrint_15_Frog))
                    {
                        DebugClass.debugMessage("Validation: Serial number from previous version!!!");
                        DebugClass.debugMessage("Validation: SN from registry is different from GenSN!" + "\n" +
                            "(GenSN)1. " + genSNWithMask.ToString() + "\n" +
                            "(reg)2. " + regSNWithMask.ToString());
                    }
                    else
                    {
                        DebugClass.debugMessage("Validation: Serial number registry is different from GenSN!" + "\n" +
                            "(GenSN)1. " + genSNWithMask.ToString() + "\n" +
                            "(reg)2. " + regSNWithMask.ToString());

                        Settings.incorrectSN = true;

                        Type = ExPrintLicenseType.Restricted;
                        CheckResult = CheckLicenseResultType.SerialNumbersInconsistent;
                        return false;
                    }
                }
                else
                    DebugClass.debugMessage("Validation : Serial number is OK!");

                // serial number from the registry
                string serialNumber = (val.ToString().Replace("-", "")).Replace(" ", "");

                // serialNumber is the registry value with dashes and spaces removed, and its date
                // characters are decoded next.
                if ((serialNumber.Length < 25) || (PosArrayPart1.Length < 6))
                {
                    DebugClass.debugMessage("Validation: Bad length of SN or posArray!");
                    Type = ExPrintLicenseType.Restricted;
                    CheckResult = CheckLicenseResultType.SerialNumberIncorrectLength;
                    return false;
                }

                // getDate returns a default DateTime, whose year is 1, when any character fails to
                // decode; the check below treats that as a corrupted install date.
                DateTime dt = getDate(serialNumber);

                if (dt.Year <= 1)
                {
                    DebugClass.debugMessage("Validation: Bad install date!");
                    Type = ExPrintLicenseType.Restricted;
                    CheckResult = CheckLicenseResultType.InstallDateCorrupted;
                    return false;
                }

                // Days since install; the value is negative when the decoded date is after today.
                System.TimeSpan diffTimeSpan = DateTime.Today - dt;
                DebugClass.debugMessage("Validation: Using program for " + diffTimeSpan.Days.ToString() + " day(s)!");
                DebugClass.debugMessage("Validation: License length is " + licValue.Length.ToString());

                if (licValue.Length > 0)
                {
                    // The type is decoded from the key itself and set before the key is verified.
                    // _licType is also what TGL.generate uses to rebuild the expected key.
                    _licType = GetLicenseType(licValue); // 160 not 32
                    if (_licType != null)
                        Type = _licType.License;

                    // The key is valid only if it equals exactly what TGL.generate derives from
                    // the registry serial and the install date.
                    res = vldLicense(serialNumber, licValue, dt.Day, dt.Month, dt.Year);
                }
                else
                    res = false;

                DebugClass.debugMessage("Validation: is the license key valid? " + res.ToString());
                // On a failed key, an install date in the future restricts the program. More than
                // DAYS_TO_RESTRICT days restricts it as expired. Otherwise the grace period
                // applies with DemoLicenseType; with 15 days, day 15 still counts as grace and day
                // 16 is expired.
                if (!res)
                {
                    if (diffTimeSpan.Days < 0)
                    {
                        DebugClass.debugMessage("Validation: Installed in the future!");
                        Type = ExPrintLicenseType.Restricted;
                        CheckResult = CheckLicenseResultType.InstalledInTheFuture;
                        return false;
                    }
                    else
                        if (diffTimeSpan.Days > DAYS_TO_RESTRICT)
                        {
                            DebugClass.debugMessage("Validation: After " + DAYS_TO_RESTRICT.ToString() + "  days invalid! Starting RESTRICTED mode.");
                            Type = ExPrintLicenseType.Restricted;
                            CheckResult = CheckLicenseResultType.DemoVersionExpired;
                        }
                        else
                        {
                            DebugClass.debugMessage("Validation: Using less than " + (DAYS_TO_RESTRICT + 1).ToString() + "  days, but license is invalid.");
                            Type = DemoLicenseType;

                            // In the grace period, success is returned only when no key was
                            // entered. A wrong key keeps the demo type but reports failure.
                            if (licValue.Length == 0)
                            {
                                // this part is valid only is the user has no license
                                CheckResult = CheckLicenseResultType.DemoVersion;

                                return true;
                            }
                            else
                            {
                                CheckResult = CheckLicenseResultType.DemoVersionWithInvalidLicense;
                                return false;
                            }
                        }
                    // Reached after the expired branch, which has already set the restricted type
                    // and result.
                    return false;
                }
                DebugClass.debugMessage("Validation: PASSED");
                CheckResult = CheckLicenseResultType.OK;
                return true;
            }
            catch (Exception exc)
            {
                // A caught exception is only logged; res is still false unless the key check had
                // already succeeded.
                DebugClass.debugError("Validation: An exception occurred: ", exc);
            }
            return res;
        }

        /// <summary>
        /// Validate the serial number and license
        /// </summary>
        ///             
        /// <param name="serialNumber">Serial number</param>
        /// <param name="license">License</param>
        /// <param name="d">Day</param>
        /// <param name="m">Month</param>
        /// <param name="y">Year   4-digits !!!</param>
        private static bool vldLicense(string serialNumber, string license,
            int d, int m, int y)
        {
            // The expected key is derived from the serial, both position tables and sequences, the
            // install date and the license type decoded from the key.
            string lic = TGL.generate(serialNumber, PosArrayPart1, EncrptStr1,
                    PosArrayPart2, EncrptStr2, d, m, y, _licType);

            // Dashes are removed from the stored key, since the generated key contains none.
            bool result = string.Compare(license.Replace("-", ""),
                lic) == 0;
            DebugClass.debugMessage("Validation: Same licenses ("
                + result.ToString() + ")");
            return result;
        }

        /// <summary>
        /// Get installation date from the serial number
        /// </summary>
        internal static DateTime getDate(string serialNumber)
        {
            // The default DateTime, with year 1, is the failure value that chckLicense checks for.
            DateTime res = new DateTime();

            int m, d, y;
            char chr;
            char letter;
            
            int firstDig, secDig;

            // first two digits is month
            chr = serialNumber[PosArrayPart1[0]];
            // Both month characters must be letters that lie within ten steps of their start
            // characters.
            letter = serialNumber[PosArrayPart1[1]];

            if ((!char.IsLetter(chr)) || (!char.IsLetter(letter)))
                return res;

            firstDig = getNumberFromChr(EncrptStr1[0], chr);
            secDig = getNumberFromChr(EncrptStr1[1], letter);
            if ((firstDig == -1) || (secDig == -1)) 
                return res;

            m = firstDig * 10 + secDig;
            
            chr = serialNumber[PosArrayPart1[2]];
            letter = serialNumber[PosArrayPart1[3]];

            // The day tens position must be a numeric character, while the day units position must
            // be a letter.
            if ((!char.IsNumber(chr)) || (!char.IsLetter(letter)))
                return res;

            firstDig = getNumberFromChr(EncrptStr1[2], chr);
            secDig = getNumberFromChr(EncrptStr1[3], letter);
            if ((firstDig == -1) || (secDig == -1)) 
                return res;

            d = firstDig * 10 + secDig;

            chr = serialNumber[PosArrayPart1[4]];
            letter = serialNumber[PosArrayPart1[5]];

            // The year tens position must be a letter and the units position a numeric character.
            if ((!char.IsLetter(chr)) || (!char.IsNumber(letter)))
                return res;

            firstDig = getNumberFromChr(EncrptStr1[4], chr);
            // The units digit is read as a plain numeric value, not as an offset, so a stored '0'
            // decodes to 0.
            secDig = Convert.ToInt32(char.GetNumericValue(letter));
            if ((firstDig == -1) || (secDig < 0) || (secDig > 9)) 
                return res;

            y = firstDig * 10 + secDig;

            // first digit is century
            chr = serialNumber[PosArrayPart1[6]];
            // The century character must decode to exactly 1. The year is then rebuilt by adding
            // 2000, so only 2000 to 2099 can come out.
            firstDig = getNumberFromChr(EncrptStr1[6], chr);
            if (firstDig != 1)
                return res;
            
            y += 2000;

            if ((m < 1) || (m > 12))
            {
                return res;
            }

            // DaysInMonth rejects impossible days; for example, 29 February 2023 returns the
            // failure value.
            if ((d < 1) || (d > System.DateTime.DaysInMonth(y, m)))
            {
                return res;
            }

            return new System.DateTime(y, m, d);
        }

        /// <summary>
        /// An exception while reading the setting counts as having no rights.
        /// </summary>
        internal static bool GetAdminRights()
        {
            try
            {
                return Settings.IsAuthorizedToChangeSettings;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Only the "License" value is cleared; the serial in "Value" and the database copy stay as
        /// they are. Callers without rights get an error dialog, and a key that cannot be opened
        /// throws.
        /// </summary>
        internal static void DeleteLicValue()
        {
            if (GetAdminRights())
            {
                LicenseItem licItem = Settings.LicenseItemFromDB;

                RegistryKey licKey = Settings.GetExprintRegistryKey(false);
                if (licKey == null)
                {
                    throw new Exception("[DeleteLicValue] Open registry for writing failed.");
                }

                licKey.SetValue("License", "");

                licKey.Close();
            }
            else
            {
                Procedures.ShowError(Errors.NotAuthorizedToChangeLicense, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Writes the same six value names in every case. A null item writes empty strings plus the
        /// default license type, and a null key writes nothing.
        /// </summary>
        internal static void SaveLicItemToRegistryKey(LicenseItem licItem, RegistryKey key)
        {
            if (key != null)
            {
                if (licItem == null)
                {
                    DebugClass.debugMessage("SaveLicTypeToRegistryKey with empty license item to '"
                        + key.Name + "'");

                    LicenseType licType = GetDefaultLicType();

                    key.SetValue("Value", "");
                    key.SetValue("License", "");
                    key.SetValue("LicenseMode", licType.LicenseMode);
                    key.SetValue("LicenseType", licType.License);
                    key.SetValue("LicensedUsers", licType.LicensedUsersCount);
                    key.SetValue("Company", "");
                }
                else
                {
                    DebugClass.debugMessage("SaveLicTypeToRegistryKey with license item to '"
                        + key.Name + "' : " + licItem.ToExtendedString());

                    // value of the serial number
                    key.SetValue("Value", licItem.SerialNumber);
                    key.SetValue("License", licItem.LicenseValue);
                    key.SetValue("LicenseMode", licItem.LicType.LicenseMode);
                    key.SetValue("LicenseType", licItem.LicType.License);
                    key.SetValue("LicensedUsers", licItem.LicType.LicensedUsersCount);
                    key.SetValue("Company", licItem.Company);
                }
            }
        }

        /// <summary>
        /// Order of writes: the registry values first, then the database, then program name and
        /// vendor. When the registry key cannot be opened, it returns false without touching the
        /// database.
        /// </summary>
        internal static bool SaveLicInfo(LicenseItem licItem)
        {
            bool result = false;

            // save to registry
            RegistryKey licKey = Settings.GetExprintRegistryKey(false);
            if (licKey != null)
            {
                SaveLicItemToRegistryKey(licItem, licKey);

                // save to database
                DBConnection.Instance.SaveLicenseToDB(licItem);

                licKey.SetValue("Version", ExPrintInterface.ProgramName);
                licKey.SetValue("Vendor", ExPrintInterface.VendorName);

                licKey.Close();

                result = true;
            }
            return result;
        }

        /// <summary>
        /// Same condition as DeveloperModeEnabled: not restricted, a valid license, and the
        /// Developer type.
        /// </summary>
        internal static bool EnableEditorChanges
        {
            get
            {
                return
                (
                    !(Settings.ProgramRestricted) &&
                    (Settings.ValidLicense) &&
                    (LicenseType == ExPrintLicenseType.Developer)
                );
            }
        }

        internal static bool DeveloperModeEnabled
        {
            get
            {
                return
                (
                    !(Settings.ProgramRestricted) &&
                    (Settings.ValidLicense) &&
                    (LicenseType == ExPrintLicenseType.Developer)
                );
            }
        }

        /// <summary>
        /// Null until chckLicense decodes a non-empty key.
        /// </summary>
        internal static LicenseType License { get { return _licType; } }

        #endregion license checks

        /// <summary>
        /// Default type is Basic, with a desktop license unless the program runs on a server OS. It
        /// is used for empty registry entries and as the starting value in GetLicenseType.
        /// </summary>
        internal static LicenseType GetDefaultLicType()
        {
            ExPrintLicenseType lt = ExPrintLicenseType.Basic;
            ExPrintLicenseTypeMachine ltm = ExPrintLicenseTypeMachine.DesktopLicense;

            // detect machine type
            if (Settings.IsRunningServerOS)
                ltm = ExPrintLicenseTypeMachine.ServerLicense;

            LicenseType licType = new LicenseType(lt, ltm, 1, 1, 7);
            return licType;
        }

        /// <summary>
        /// Advances startChr by offset characters, so ('a', 3) gives 'd'. A negative offset returns
        /// startChr unchanged, so a -1 from getNumberFromChr ends up the same as offset 0.
        /// </summary>
        internal static char getChrOffset(char startChr, int offset)
        {
            char res = startChr; ;
            if (offset < 0) return startChr;

            for (int i = 0; i < offset; ++i)
            {
                ++res;
            }

            return res; ;
        }

        /// <summary>
        /// Mask serial number with X and Y
        /// </summary>
        internal static string getSerialWithMask(string serial)
        {
            // The length checks use the original string, while the builder holds the text without
            // dashes. A serial shorter than 32 characters gives an empty result. The 160 branch
            // masks all eight second-part positions, where chckLicense masks six.
            StringBuilder strb = new StringBuilder();
            if (serial.Length >= LIC_LENGTH_ExPrint_10)
            {
                strb.Insert(0, serial.Replace("-", ""));
                for (int i = 0; i < 6; ++i)
                    strb[PosArrayPart1[i]] = 'X';
            }

            if (serial.Length >= LIC_LENGTH_ExPrint_15_Frog)
            {
                for (int i = 0; i < 8; ++i)
                    strb[LIC_LENGTH_ExPrint_10 + PosArrayPart2[i]] = 'Y';
            }

            return strb.ToString();
        }

        /// <summary>
        /// Get type of the license from the serial number
        /// </summary>
        /// <param name="serial">full serial number</param>
        /// <returns>License type</returns>
        internal static LicenseType GetLicenseType(string serial)
        {
            // Serials shorter than 160 characters are reported as version 1.0, with the default
            // type and mode.
            LicenseType licType = GetDefaultLicType();

            string dummy = serial.Replace("-", "").Trim(); 
            if (dummy.Length < LIC_LENGTH_ExPrint_15_Frog)
            {
                licType.VersionMajor = 1;
                licType.VersionMinor = 0;
                return licType;
            }

            string dummy2 = dummy.Substring(LIC_LENGTH_ExPrint_10);
            char chr = '\0';
            int dig = -1;
            int licensedUsersCount = 0;

            // Three digits are rebuilt into the user count; offsets 0, 1 and 2 give 12. Any digit
            // that cannot be decoded sets the count to -1.
            for (int i = 0; i < 3; ++i)
            {

                chr = dummy2[PosArrayPart2[i]];
                dig = getNumberFromChr(EncrptStr2[i], chr);
                if (dig < 0)
                {
                    licensedUsersCount = -1;
                    break;
                }
                else
                    licensedUsersCount = 10 * licensedUsersCount + dig;
            }

            // max users count
            licType.LicensedUsersCount = licensedUsersCount;

            // license type
            chr = dummy2[PosArrayPart2[4]];
            // 'b' and 'd' map to their types, and any other character is None.
            switch (chr)
            {
                case 'b': licType.License = ExPrintLicenseType.Basic; break;
                case 'd': licType.License = ExPrintLicenseType.Developer; break;
                default: licType.License = ExPrintLicenseType.None; break;
            }

            // program type
            chr = dummy2[PosArrayPart2[5]];
            // Only the literal '7' is read as a server license; every other character means
            // desktop. After this, the versions are recovered as character differences from the
            // start characters, reversing getHshSN.
            switch (chr)
            {
                case '7': licType.LicenseMode = ExPrintLicenseTypeMachine.ServerLicense; break;
                default: licType.LicenseMode = ExPrintLicenseTypeMachine.DesktopLicense; break;
            }

            // major version
            licType.VersionMajor = dummy2[PosArrayPart2[6]] - EncrptStr2[6];
            
            // minor version
            licType.VersionMinor = dummy2[PosArrayPart2[7]] - EncrptStr2[7];

            return licType;
        }

        /// <summary>
        /// Type decoded from the last key checked by chckLicense.
        /// </summary>
        private static LicenseType _licType = null;

        // for developing purposes (init.cs)
        internal static void SetDemoVersion()
        {
            // Once this is set, every later validation call returns true in restricted mode.
            _explicitDemoVersion = true;
        }

        // demo / explicit restricted mode
        private static bool _explicitDemoVersion = false;

        /// <summary>
        /// Each call decodes the whole serial again through GetLicenseType.
        /// </summary>
        static internal int getSNVersionMajor(string serial)
        {
            LicenseType lt = GetLicenseType(serial);
            return lt.VersionMajor;
        }

        static internal int getSNVersionMinor(string serial)
        {
            LicenseType lt = GetLicenseType(serial);
            return lt.VersionMinor;
        }

        /// <summary>
        /// Grace period in days. The comparison is strictly greater-than, so day 15 after install
        /// is still within the grace period.
        /// </summary>
        private static int DAYS_TO_RESTRICT = 15;
    }
}
