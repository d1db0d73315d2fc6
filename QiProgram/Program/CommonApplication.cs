/*
 * Converts numeric ids to and from short codes in a 34-character alphabet, names card states and
 * prices points. ToCode writes a number in that alphabet, and CheckChar derives a weighted check
 * character. UpUserEncrypt joins the two, and UpUserDecrypt reverses the process, returning 0 on
 * any mismatch.
 */
namespace System.BOI.Program
{
    /// <summary>
    /// 应用相关的换算：账号代码、记录编号、充值卡状态、积分价格.
    /// </summary>
    public static class CommonApplication
    {
        private const string Digits = "0123456789ABCDEFGHJKLMNPQRSTUVWXYZ";

        private static string ToCode(long value)
        {
            string text = "";
            do
            {
                // Digits are built least significant first; 35 gives 35%34 = 1, then 35/34 = 1, so
                // "11". The do-while makes 0 come out as "0".
                text = Digits[(int)(value % Digits.Length)] + text;
                value /= Digits.Length;
            } while (value > 0);
            return text;
        }

        private static char CheckChar(string code)
        {
            int sum = 0;
            // Weights start at 3: for "11" the sum is 1*3 + 1*4 = 7, giving '7', so
            // UpUserEncrypt(35) is "117".
            for (int i = 0; i < code.Length; i++) sum += Digits.IndexOf(code[i]) * (i + 3);
            return Digits[sum % Digits.Length];
        }

        /// <summary>
        /// 用户ID转为账号代码：ID的34进制（不含I、O）加一位校验.
        /// </summary>
        public static string UpUserEncrypt(long id)
        {
            string code = ToCode(id);
            return code + CheckChar(code);
        }

        /// <summary>
        /// 账号代码转回用户ID，不是账号代码时返回0.
        /// </summary>
        public static long UpUserDecrypt(string code)
        {
            code = (code ?? "").Trim().ToUpper();
            // At most 11 body digits, and 34^11 still fits in a long, so the accumulation below
            // cannot overflow.
            if (code.Length < 2 || code.Length > 12) return 0;
            string body = code.Substring(0, code.Length - 1);
            long id = 0;
            foreach (char c in body)
            {
                int d = Digits.IndexOf(c);
                if (d < 0) return 0;
                id = id * Digits.Length + d;
            }
            return CheckChar(body) == code[code.Length - 1] ? id : 0;
        }

        /// <summary>
        /// 记录编号：ID的34进制，至少6位.
        /// </summary>
        public static string IDEncrypt(long id)
        {
            // 35 becomes "11" and then "000011"; longer codes are not cut.
            return ToCode(id).PadLeft(6, '0');
        }

        public static string Field_Card_Status(int status)
        {
            switch (status)
            {
                case 0: return "未使用";
                case 10: return "已使用";
                case 100: return "已废弃";
            }
            return status.ToString();
        }

        /// <summary>
        /// 积分价格：1000积分1元，每个VIP级别优惠一成.
        /// </summary>
        public static decimal Point2Money(int points, UserAttrib attrib)
        {
            // 5000 points at userpower 2 cost 5 * 8 / 10 = 4.0.
            return points / 1000m * (10 - attrib.userpower) / 10m;
        }
    }
}
