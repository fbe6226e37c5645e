/*
 * Checks identity numbers of 15 or 18 characters, and decides from the embedded birth date whether
 * the holder is at least 18. IDNumber dispatches on length to Verify18 or Verify15. Each of these
 * checks the digits, checks the first two characters against a fixed code list, and checks the
 * birth date; Verify18 also checks the final check character. CheckIDCardIsAdult parses the date
 * without checks, so it expects a number that already passed IDNumber.
 */
namespace TorroFen.Common
{
    using System;

    class IDCardValidation
    {
        internal static bool IDNumber(string idNumber)
        {
            // Any other length, including empty, is rejected; a null string throws instead.
            if (idNumber.Length == 18)
                return Verify18(idNumber);
            else if (idNumber.Length == 15)
                return Verify15(idNumber);
            else
                return false;
        }

        /// <summary>
        /// 验证18位身份编码是否符合规范
        /// </summary>
        /// <param name="verify">身份编码</param>
        private static bool Verify18(string verify)
        {
            //校验长度，类型
            if (!long.TryParse(verify.Remove(17), out long n) || n < Math.Pow(10, 16) || !long.TryParse(verify.Replace('x', '0').Replace('X', '0'), out _))
                return false;
            //校验地区
            if ("11x22x35x44x53x12x23x36x45x54x13x31x37x46x61x14x32x41x50x62x15x33x42x51x63x21x34x43x52x64x65x71x81x82x91".IndexOf(verify.Remove(2), StringComparison.Ordinal) == -1)
                return false;
            //校验年月日
            if (!DateTime.TryParse(verify.Substring(6, 8).Insert(6, "-").Insert(4, "-"), out _))
                return false;
            //校验位
            var arrVerifyCode = "1,0,x,9,8,7,6,5,4,3,2".Split(new char[] { ',' });
            // Each of the first 17 digits is multiplied by the weight at the same index and the
            // products are summed. The sum's remainder by 11 indexes arrVerifyCode. For example, a
            // remainder of 2 requires the last character to be x or X, because the comparison
            // lowercases it.
            var Wi = "7,9,10,5,8,4,2,1,6,3,7,9,10,5,8,4,2".Split(new char[] { ',' });
            // These characters can be parsed one digit at a time because the first check proved
            // they form a long of at least 10^16. A sign or a space would leave too few digits to
            // reach that.
            char[] Ai = verify.Remove(17).ToCharArray();
            int sum = 0;
            for (int i = 0; i < 17; i++)
            {
                sum += int.Parse(Wi[i]) * int.Parse(Ai[i].ToString());
            }
            // Only the remainder y is kept. It is always between 0 and 10, inside the 11 entries
            // of arrVerifyCode.
            Math.DivRem(sum, 11, out int y);
            if (arrVerifyCode[y] != verify.Substring(17, 1).ToLower())
            {
                return false;
            }
            return true;
        }

        internal static bool CheckIDCardIsAdult(string identityCard)
        {
            string birthday = "";

            if (identityCard.Length == 18)
            {
                // For 18 characters the date comes from positions 6 to 13 as yyyy-MM-dd. For 15
                // characters the two-digit year at positions 6 and 7 is prefixed with 19.
                birthday = identityCard.Substring(6, 4) + "-" + identityCard.Substring(10, 2) + "-" + identityCard.Substring(12, 2);
            }
            if (identityCard.Length == 15)
            {
                birthday = "19" + identityCard.Substring(6, 2) + "-" + identityCard.Substring(8, 2) + "-" + identityCard.Substring(10, 2);
            }

            // A date that cannot be parsed throws here instead of giving false.
            DateTime birthdayDt = DateTime.Parse(birthday);
            DateTime now = DateTime.Now;

            // The age is the difference in years, minus one if this year's birthday is still
            // ahead. For example, born in month 9 and checked in month 8 eighteen years later
            // gives 18 - 1 = 17, which is not adult.
            int age = now.Year - birthdayDt.Year;
            if (now.Month < birthdayDt.Month || (now.Month == birthdayDt.Month && now.Day < birthdayDt.Day))
            {
                age -= 1;
            }
            return age >= 18;
        }


        /// <summary>
        /// 验证15位身份编码是否符合规范
        /// </summary>
        /// <param name="verify">身份编码</param>
        private static bool Verify15(string verify)
        {
            //校验长度，类型
            if (!long.TryParse(verify, out long n) || n < Math.Pow(10, 14))
                return false;
            //校验地区 
            if ("11x22x35x44x53x12x23x36x45x54x13x31x37x46x61x14x32x41x50x62x15x33x42x51x63x21x34x43x52x64x65x71x81x82x91".IndexOf(verify.Remove(2), StringComparison.Ordinal) == -1)
                return false;
            //校验年月日
            if (!DateTime.TryParse("19" + verify.Substring(6, 6).Insert(4, "-").Insert(2, "-"), out _))
                return false;
            // Fifteen-character numbers have no check character, so passing the digit, code list
            // and date checks is enough.
            return true;
        }
    }
}
