/*
 * Static, independent helpers: string checks, cleanup, and display formatting for times, sizes,
 * percentages, colors and numbers. The float time overloads round with Convert.ToInt32 and then
 * call the int formatters.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;

namespace jalriNor.Utils
{
    public class StringUtils
    {
        /// <summary>
        /// 只保留大小写字母
        /// ^a-z或者0-9，^表示剔除，也就是剔除非英文的字符
        /// </summary>
        /// <param name="str">原始字符串</param>
        /// <returns>纯英文字符串</returns>
        public static string OnlyLetter(string str)
        {
            string result = Regex.Replace(str, "[^a-zA-Z]", string.Empty); //只保留大小写字母；
            return result;
        }

        /// <summary>
        /// Strips every non-digit, so "-12" gives 12 and "1.5" gives 15; with no digits left,
        /// int.Parse throws FormatException.
        /// </summary>
        public static int OnlyInteger(string str)
        {
            string result = Regex.Replace(str, "[^0-9]", string.Empty); //只保留数字；
            return int.Parse(result);
        }

        /// <summary>
        /// Only ASCII digits and '-' are accepted, so "+5" fails; a null str throws on TrimStart.
        /// </summary>
        public static bool IsInteger(string str)
        {
            // Digits with at most one leading minus sign pass; "", "-" and "--1" do not.
            if (str.TrimStart('-').Length == 0 || str.LastIndexOf('-') > 0)
            {
                return false;
            }
            foreach (char chr in str)
            {
                if (chr < '0' || '9' < chr)
                {
                    if (chr != '-')
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        public static bool IsBool(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return false;
            }
            // ToLower makes the match case-insensitive, so "TRUE" passes while " true" fails.
            return str.ToLower().Equals("true") || str.ToLower().Equals("false");
        }

        /// <summary>
        /// Returns true at the first character that is not an ASCII digit, '.' or '-', so "1 2"
        /// gives true, while "-1.5" and "" give false.
        /// </summary>
        public static bool ContainsLetter(string str)
        {
            foreach (char chr in str)
            {
                if (chr < '0' || '9' < chr)
                {
                    if (chr != '.' && chr != '-')
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Cuts at the first '.' without rounding: "3.99" gives "3" and ".5" gives "".
        /// </summary>
        public static string FloatStrToIntStr(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return str;
            }
            var index = str.IndexOf(".", StringComparison.Ordinal);
            if (index < 0)
            {
                return str;
            }
            return str.Substring(0, index);
        }

        public static string Name(string str)
        {
            // Removes one non-alphanumeric character followed by whitespace at the end, then
            // trims, so "Tom, " becomes "Tom".
            var s = System.Text.RegularExpressions.Regex.Replace(str, "[^a-zA-Z0-9]\\s$", string.Empty);
            return s.Trim();
        }

        public static bool IsChinese(string str)
        {
            string pattern = "[\\u4e00-\\u9fa5]";

            // True when any single character is in the range, not only when all are.
            return Regex.IsMatch(str, pattern);
        }

        public static string ToMinutes(float time)
        {
            // Rounds to nearest with ties to even: 59.5 becomes 60, shown as "01:00".
            return ToMinutes(Convert.ToInt32(time));
        }

        public static string ToMinutesCountDown(float totalTime, float time)
        {
            // 90 minus 25.4 is 64.6, which rounds to 65 and shows as "01:05".
            return ToMinutes((Convert.ToInt32(totalTime - time)));
        }

        public static string ToSecondsCountDown(float totalTime, float time)
        {
            return ToSeconds((Convert.ToInt32(totalTime - time)));
        }

        public static string ToMinutes(int time)
        {
            // Hours are dropped from the output: 3725 seconds is 1:02:05 and prints "02:05".
            var span = new TimeSpan(0, 0, time);
            var minute = span.Minutes >= 10 ? span.Minutes.ToString() : "0" + span.Minutes;
            var second = span.Seconds >= 10 ? span.Seconds.ToString() : "0" + span.Seconds;
            return minute + ":" + second;
        }

        public static string ToSeconds(int time)
        {
            return time >= 10 ? time.ToString() : "0" + time;
        }

        public static string ToCountDown(long endTime, long now)
        {
            if (now >= endTime)
            {
                return "00:00:00";
            }
            // Inputs are milliseconds; a span of a day or more prints days and hours, so
            // 90,000,000 ms shows "1d 1h".
            var span = TimeSpan.FromMilliseconds(endTime - now);

            if (span.Days > 0)
            {
                return string.Format("{0}d {1}h", span.Days, span.Hours);
            }
            // Rebuilding the span drops milliseconds, so ToString prints hh:mm:ss; 3,723,500 ms
            // gives "01:02:03".
            span = new TimeSpan(span.Hours, span.Minutes, span.Seconds);
            return span.ToString();
        }

        public static string ToPercent(float percent)
        {
            // P1 multiplies by 100 and keeps one decimal, so 0.1234 shows as 12.3 with the current
            // culture's percent sign.
            return string.Format("{0:P1}", percent);
        }

        public static Color ToColor(string colorStr)
        {
            try
            {
                // "255,128,0" gives r 1, g about 0.502, b 0 and alpha 1; a wrong count, null or a
                // parse failure falls through to white.
                var colors = colorStr.Split(new[] { ',' });
                if (colors.Length == 3)
                {
                    return new Color()
                               {
                                   r = Convert.ToSingle(colors[0]) / 255,
                                   g = Convert.ToSingle(colors[1]) / 255,
                                   b = Convert.ToSingle(colors[2]) / 255,
                                   a = 1
                               };
                }
            }
            catch (Exception)
            {
            }
            return Color.white;
        }

        public static string ToHours(double minutes)
        {
            // Truncates to whole minutes with no padding: 135.7 gives "2:15" and 65 gives "1:5".
            return (int) minutes / 60 + ":" + (int) minutes % 60;
        }

        public static string ToKB(long byteCount)
        {
            return ((byteCount * 1f) / 1024).ToString("0.0") + "KB";
        }

        public static string ToMB(long byteCount)
        {
            return ((byteCount * 1f) / 1024 / 1024).ToString("0.0") + "MB";
        }

        public static string ToSize(long byteCount)
        {
            // The switch point is 1,048,576 bytes; one byte less prints "1024.0KB".
            return byteCount >= 1024 * 1024 ? ToMB(byteCount) : ToKB(byteCount);
        }

        public static string AddComma(int value)
        {
            // Groups digits with the current culture's separator, so 1234567 gives "1,234,567".
            return decimal.Parse(value.ToString()).ToString("#,##0");
        }
    }
}
