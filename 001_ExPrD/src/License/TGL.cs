/*
 * Derives the license key that matches a serial number and install date. The first 32 serial
 * characters have a salted date string written at the first position table, then go through SHA-1,
 * a few fixed character changes and MD5. The month, day, year and century are then written into
 * that MD5 hex at the first-table positions in reverse order. A 128-character second part is
 * overwritten at the second table, hashed with SHA-512, and stamped with count, type, mode and
 * version the same way getHshSN does. CheckLicense.vldLicense compares a stored key with this
 * result.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace ExPrD.License
{
    static class TGL
    {
        internal static string generate(string serialNumber, int[] posArrayPart1,string encrptStrpart1,
            int[] posArrayPart2,string encrptStrpart2, int d, int m, int y, LicenseType licType)
        {
            DebugClass.debugMessage("Validation: TGL for SN:" + serialNumber + ", license type: " + licType.ToExtendedString());

            string coded1 = "EdXl";
            string coded2 = "hpT*q2m9";
            
            StringBuilder curStrBuilder = new StringBuilder();
            StringBuilder ret2StrBuilder = new StringBuilder();

            // convert it to string used for MD5
            coded1 = "uw" + coded1;
            // major version
            coded1 += Convert.ToInt32(5).ToString();
            // The salt ends with the day and the 4-digit year, with '5' in the day and '0' in the
            // year replaced; day 15 and year 2020 append "1d" and "2?2?".
            coded1 += (d.ToString().Replace('5', 'd'));
            coded1 += (y.ToString().Replace('0', '?'));

            const int idxpart2 = 32;

            // The first 32 characters are always taken. The second part is used only when the
            // serial has at least 160 characters.
            string serial1 = serialNumber.Substring(0, idxpart2);
            string serial2 = string.Empty;
            if (serialNumber.Length >= CheckLicense.LIC_LENGTH_ExPrint_15_Frog)
                serial2 = serialNumber.Substring(idxpart2);

            // Returns an empty key when there are more positions than salt characters to place.
            if (posArrayPart1.Length > coded1.Length)
                return curStrBuilder.ToString();

            ret2StrBuilder.Insert(0, serial1);

            int i = 0;
            // The serial's date positions are overwritten with salt characters, so the key depends
            // on the date passed in, not on the characters stored there.
            for (i = 0; i < posArrayPart1.Length; ++i)
                ret2StrBuilder[posArrayPart1[i]] = coded1[i];

            // SHA-1
            SHA1CryptoServiceProvider cryptoServiceProvider =
                new SHA1CryptoServiceProvider();
            Byte[] sNum = Encoding.UTF8.GetBytes(ret2StrBuilder.ToString());
            sNum = cryptoServiceProvider.ComputeHash(sNum);

            foreach (Byte b in sNum)
            {
                curStrBuilder.Append(b.ToString("x2").ToLower());
            }

            // SHA-1 hex is always 40 characters, so len stays 19 and the first branch fixes four
            // characters before the MD5 hash.
            int len = 19;
            if (curStrBuilder.Length < 20)
                len = curStrBuilder.Length;

            if (len == 19)
            {
                curStrBuilder[13] = 'B'; curStrBuilder[16] = 'T';
                curStrBuilder[1] = '1'; curStrBuilder[19] = '0';
            }
            else
            {
                len = Math.Min(1, len);
                curStrBuilder[len] = 'B';
            }

            // MD5
            MD5CryptoServiceProvider md5CryptoServiceProvider =
                new MD5CryptoServiceProvider();
            // MD5 of the altered hex gives the 32-character first part of the key.
            sNum = Encoding.UTF8.GetBytes(curStrBuilder.ToString());
            sNum = md5CryptoServiceProvider.ComputeHash(sNum);
            curStrBuilder = new StringBuilder();
            foreach (Byte b in sNum)
            {
                curStrBuilder.Append(b.ToString("x2").ToLower());
            }

            // Runs when the sequence is no longer than the position table, which holds for seven
            // of each. The positions are used in reverse: month 11 writes encrptStrpart1[0]
            // advanced by 1 at posArrayPart1[6], and the units digit goes at posArrayPart1[5].
            if (encrptStrpart1.Length <= posArrayPart1.Length)
            {
                curStrBuilder[posArrayPart1[6]] = CheckLicense.getChrOffset(encrptStrpart1[0],
                    m / 10);
                curStrBuilder[posArrayPart1[5]] = CheckLicense.getChrOffset(encrptStrpart1[1],
                    m % 10);
                curStrBuilder[posArrayPart1[4]] = CheckLicense.getChrOffset(encrptStrpart1[2],
                    d / 10);
                curStrBuilder[posArrayPart1[3]] = CheckLicense.getChrOffset(encrptStrpart1[3],
                    d % 10);
                curStrBuilder[posArrayPart1[2]] = CheckLicense.getChrOffset(encrptStrpart1[4],
                    ((y % 100) / 10));
                if ((y % 10) == 0)
                    curStrBuilder[posArrayPart1[1]] = '0';
                else
                {
                    curStrBuilder[posArrayPart1[1]] = CheckLicense.getChrOffset(encrptStrpart1[5],
                    (y % 10) - 1);
                }

                // The century character is offset 2 for years before 2008 and offset 1 from 2008
                // on.
                if (y < 2008)
                    curStrBuilder[posArrayPart1[0]] = CheckLicense.getChrOffset(encrptStrpart1[6], 2);
                else
                    curStrBuilder[posArrayPart1[0]] = CheckLicense.getChrOffset(encrptStrpart1[6], 1);
            }

            StringBuilder myStrBuilder2 = new StringBuilder();
            // The second part is built only when exactly 128 characters follow the first 32.
            if (serial2.Length == 128)
            {
                // SN part2
                myStrBuilder2.Insert(0, serial2);
                // Each of the eight positions gets one coded2 character; coded2 has exactly eight,
                // matching the length of PosArrayPart2.
                for (i = 0; i < posArrayPart2.Length; ++i)
                    myStrBuilder2[posArrayPart2[i]] = coded2[i];

                // SHA - 512
                byte[] ret;
                SHA512Managed sha512 = new SHA512Managed();

                ret = Encoding.UTF8.GetBytes(myStrBuilder2.ToString());
                ret = sha512.ComputeHash(ret);

                myStrBuilder2 = new StringBuilder();                
                foreach (Byte b in ret)
                {
                    myStrBuilder2.Append(b.ToString("x2").ToLower());
                }

                // 000-255 is max value !!!
                string licCnt = String.Format("{0:000}", licType.LicensedUsersCount);
                // From here the stamping repeats getHshSN, so key and serial carry the same count,
                // type, mode and version characters.
                myStrBuilder2[posArrayPart2[0]] = CheckLicense.getChrOffset(encrptStrpart2[0],
                    CheckLicense.getNumberFromChr(licCnt[0]));
                myStrBuilder2[posArrayPart2[1]] = CheckLicense.getChrOffset(encrptStrpart2[1],
                    CheckLicense.getNumberFromChr(licCnt[1]));
                myStrBuilder2[posArrayPart2[2]] = CheckLicense.getChrOffset(encrptStrpart2[2],
                    CheckLicense.getNumberFromChr(licCnt[2]));

                myStrBuilder2[posArrayPart2[3]] = encrptStrpart2[3];

                switch (licType.License)
                {
                    case ExPrintLicenseType.Basic: myStrBuilder2[posArrayPart2[4]] = 'b'; break;
                    case ExPrintLicenseType.Developer: myStrBuilder2[posArrayPart2[4]] = 'd'; break;
                }

                switch (licType.LicenseMode)
                {
                    case ExPrintLicenseTypeMachine.DesktopLicense: myStrBuilder2[posArrayPart2[5]] = (char)(encrptStrpart2[5] - 1); break;
                    case ExPrintLicenseTypeMachine.ServerLicense: myStrBuilder2[posArrayPart2[5]] = (char)(encrptStrpart2[5] - 2); break;
                }

                DebugClass.debugMessage("TGL version: " + licType.VersionMajor.ToString() + "." + licType.VersionMinor.ToString());
                myStrBuilder2[posArrayPart2[6]] = (char)(encrptStrpart2[6] + licType.VersionMajor);
                myStrBuilder2[posArrayPart2[7]] = (char)(encrptStrpart2[7] + licType.VersionMinor);

                curStrBuilder.Append(myStrBuilder2.ToString());
            }

            // The key has 32 characters, or 160 with the second part.
            return curStrBuilder.ToString();
        }
    }
}
