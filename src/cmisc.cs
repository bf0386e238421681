/*
 * Small numeric helpers: parsing hex text, inclusive range checks, rounding half away from zero,
 * and counting integer digits for some device models. The two range checks return 0 for in range
 * and 1 for out of range, not a bool.
 */
using Microsoft.VisualBasic;
using System;
using System.Windows.Forms;

namespace TALRITIX
{
        class CMISC
        {
            public static string global_pwd_mb_str="";
            public static bool global_passwd_fail = false;

            /// <summary>
            /// Reads the string from its last character backwards, giving each digit a weight m
            /// that grows by 16 per step. For "1F": F gives 15*1, then 1 gives 1*16, so the sum is
            /// 31. An empty string returns 0.
            /// </summary>
            public uint StringToHex(string s)
            {
                char ch;
                byte fb;
                uint val, sum = 0, m;
                m = 1;
                fb = 0;

                if (0 < s.Length)
                {
                    do
                    {
                        ch = s[s.Length - fb - 1];
                        if ((ch >= 'A') && (ch <= 'F'))
                        {
                            // 'A' is 65, so subtracting 55 maps A to F onto 10 to 15. The
                            // lowercase branch does the same with 87.
                            ch = (char)(ch - 55);
                        }
                        else if ((ch >= 'a') && (ch <= 'f'))
                        {
                            ch = (char)(ch - 87);
                        }
                        else
                        {
                            ch = (char)(ch - 48);
                        }
                        val = ch * m;
                        sum = sum + val;
                        m = m * 0x10;
                        fb = (byte)(fb + 1);
                    } while (fb < s.Length);
                }
                return sum;
            }
 
            /// <summary>
            /// Both bounds are inclusive.
            /// </summary>
            public int CheckRangeInt(int val, int min, int max)
            {
                if ((val >= min) && (val <= max))
                {
                    return 0;
                }
                return 1;
            }

            public int CheckRangeFloat(double val, double min, double max)
            {
                if (!(val < min) && !(val > max))
                {
                    return 0;
                }
                return 1;
            }

            /// <summary>
            /// Rounds half away from zero: 2.5 gives 3 and -2.5 gives -3. Zero takes the else
            /// branch, and (int)(-0.5) truncates to 0.
            /// </summary>
            public int round(double x)
            {

                if (x > 0)
                {
                    return (int)(x + 0.5);
                }
                else
                {
                    return (int)(x - 0.5);
                }

            }
        /// <summary>
        /// Scales by 10^nachkomma, rounds half away from zero and scales back. For 1.236 with
        /// nachkomma 2: 123.6 becomes 124, which gives 1.24.
        /// </summary>
        public double double_norm_val(double val, int nachkomma)
        {
            double norm_val;
            int norm_1;

            norm_val = Math.Pow(10, nachkomma) * val;

            if (norm_val > 0)
            {
                norm_1 = (int)(norm_val + 0.5);
            }
            else
            {
                norm_1 = (int)(norm_val - 0.5);
            }
            norm_val = norm_1 / Math.Pow(10, nachkomma);

            return norm_val;
        }
       
        /// <summary>
        /// Divides by 10 until the value drops below 1, counting the steps. For 345 the result is
        /// 3. Values below 1, and devices other than the three listed, give 0.
        /// </summary>
        public int GetVorkomma(double val)
        {
            int vorkomma = 0;
          
          
            if ((Module1.device == Module1.UIR120_420) || (Module1.device == Module1.UIR120_20) || (Module1.device == Module1.UI1))
            {
                if (val < 1)
                {
                    vorkomma = 0;
                }
                else
                {
                    do
                    {
                        vorkomma = vorkomma + 1;
                        val = val / 10;
                    } while (val >= 1);
                }
            }
              
            return vorkomma;
        }
    }


}
