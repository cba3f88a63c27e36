/*
 * A static set of conversions. It parses and formats numbers under the current culture and matches
 * enum names regardless of case. It maps null and DBNull to text or defaults, reads and writes
 * dates in a year-month-day form, and converts bytes to and from chars and hexadecimal digits.
 * Several methods fall back to 0, an empty string or null, while others throw on text they cannot
 * read. The hex helpers build on GetHexByte and GetHexChar, and the string-to-byte helpers build
 * on the char-array ones.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Globalization;

namespace Unity.JalvoDor.Utils
{
    public sealed class Conv
    {

        #region Math

        public const float degToRad = 0.017453292f;
        public const float radToDeg = 57.29578f;

        public const float PI = 3.14159274f;
        public const float PI12 = 1.57079637f;
        public const  float PI14 = 0.7853982f;
        public const float PI34 = 4.712389f;
        public const float PI2 = 6.28318548f;

        #endregion Math

        #region Single

        /// <summary>
        /// Byte order follows BitConverter, the machine's endianness; SingleFromData reads the
        /// first four bytes back in the same order.
        /// </summary>
        public static byte[] SingleData(float v)
        {
            return BitConverter.GetBytes(v);
        }

        public static float SingleFromData(byte[] vData)
        {
            return BitConverter.ToSingle(vData, 0);
        }

        #endregion Single

        #region Math

        public static float RadToDeg(float rad)
        {
            return rad * radToDeg;
        }

        public static float DegToRad(float deg)
        {
            return deg * degToRad;
        }

        #endregion Math

        /// <summary>
        /// Parsing goes through double with integer style, so a sign and surrounding whitespace are
        /// accepted but a decimal point is not: "42" gives 42, while "4.2" or null gives 0.
        /// </summary>
        public static int StringToInt(string val)
        {
            double res = 0;

            int retVal = 0;

            if (double.TryParse(val, NumberStyles.Integer, CultureInfo.CurrentCulture.NumberFormat, out res))
            {
                retVal = (int)res;
            }

            return retVal;
        }

        /// <summary>
        /// Pads the absolute value with leading zeros to the digits width and then puts the sign in
        /// front, so -7 with 3 digits gives "-007"; longer numbers are not cut.
        /// </summary>
        public static string IntToString(int val, int digits)
        {
            string res = Math.Abs(val).ToString();

            if (res.Length < digits)
            {
                res = new string('0', digits - res.Length) + res;
            }

            if (val < 0)
            {
                res = "-" + res;
            }

            return res;
        }

        /// <summary>
        /// Builds a lowercase name-to-value table and looks up eval lowercased. An unknown name
        /// returns the value at index 0 of Enum.GetValues instead of failing. Names differing only
        /// in case would make Add throw.
        /// </summary>
        public static object StringToEnum(Type enumType, string eval)
        {
            string[] enums = Enum.GetNames(enumType);

            SortedList names = new SortedList();

            Array enumVals = Enum.GetValues(enumType);

            for (int i = 0; i < enums.Length; i++)
            {
                names.Add(enums[i].ToLower(), enumVals.GetValue(i));
            }//for: i

            enums = null;

            object result = names[eval.ToLower()];

            if (result == null)
            {
                result = enumVals.GetValue(0);
            }

            enumVals = null;

            return result;
        }

        /// <summary>
        /// Normalizes the text through Misc.GetCurCultureNumberString and then cuts it before any
        /// second decimal separator, so text reading 1.2.3 after that step (with '.' as separator)
        /// is read as 1.2. Unparseable text yields 0.
        /// </summary>
        public static float StringToSigle(string val)
        {
            var sep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            char sepChar = sep[0];

            string cultureVal = Misc.GetCurCultureNumberString(val);

            int first = cultureVal.IndexOf(sepChar);
            // With no separator present, first is -1, so the second search starts at 0 and also
            // finds none.
            int next = cultureVal.IndexOf(sepChar, first + 1);

            if (next > 0)
            {
                cultureVal = cultureVal.Substring(0, next);
            }

            double result = 0;
            if (double.TryParse(cultureVal, NumberStyles.Float, CultureInfo.CurrentCulture.NumberFormat, out result))
            {
                return (float)result;
            }

            return 0;

        }

        /// <summary>
        /// Every value is followed by a comma, so {"a","b"} gives "a,b," and an empty array gives
        /// an empty string.
        /// </summary>
        public static string StringArrayToCommSep(string[] vals)
        {
            string res = string.Empty;
            foreach (string aVal in vals)
            {
                res += aVal + ",";
            }

            return res;
        }


        #region NULL

        public static string NullStringToString(object val)
        {
            return NullStringToString(val, "NULL");
        }

        /// <summary>
        /// Both null and DBNull.Value map to nullText; the one-argument overload passes "NULL".
        /// </summary>
        public static string NullStringToString(object val, string nullText)
        {
            if (val == null)
            {
                return nullText;
            }
            if (val == DBNull.Value)
            {
                return nullText;
            }

            return val.ToString();
        }

        #endregion NULL


        #region Conv

        /// <summary>
        /// Each char is narrowed to its low byte and a zero byte is appended, so "AB" gives three
        /// bytes with the last one 0; characters above 255 lose their high bits.
        /// </summary>
        public static byte[] StringEToByteArray(string val)
        {
            byte[] data = new byte[val.Length + 1];
            char[] chrs = val.ToCharArray();

            for (int i = 0; i < chrs.Length; i++)
            {
                data[i] = (byte)chrs[i];
            }
            data[data.Length - 1] = 0;

            chrs = null;

            return data;
        }

        /// <summary>
        /// Uses "yyyy-MM-dd", plus " HH:mm:ss" when outputTime is set, or "yyyyMMdd" and " HHmmss"
        /// in short mode. Values that Null.IsNull accepts give an empty string.
        /// </summary>
        public static string DateTimeDBNullToPXPDateString(object val, bool outputTime, bool shortMode)
        {
            if (Null.IsNull(val))
                return string.Empty;

            DateTime dt = Convert.ToDateTime(val);

            string res = string.Empty;

            if (shortMode)
            {
                res = dt.ToString("yyyyMMdd");
            }
            else
            {
                res = dt.ToString("yyyy-MM-dd");
            }

            if (outputTime)
            {

                res += " ";

                if (shortMode)
                {
                    res += dt.ToString("HHmmss");
                }
                else
                {
                    res += dt.ToString("HH:mm:ss");
                }
            }

            return res;
        }

        public static string DateTimeDBNullToPXPDateString(object val)
        {
            return DateTimeDBNullToPXPDateString(val, false, false);
        }

        /// <summary>
        /// Null-like values give an empty string; other values are formatted through Null.ToInt.
        /// </summary>
        public static string IntDBNullToString(object val)
        {
            if (Null.IsNull(val))
                return string.Empty;

            return Null.ToInt(val).ToString();

        }

        /// <summary>
        /// Every element must be a string, because the foreach cast throws on any other type.
        /// </summary>
        public static string[] ArrayListToStringArray(ArrayList sData)
        {
            string[] res = new string[sData.Count];

            int i = 0;
            foreach (string line in sData)
            {
                res[i] = line;
                i++;
            }

            return res;
        }


        public static int TryStringToInt(string sval)
        {
            return TryStringToInt(sval, 0);
        }

        /// <summary>
        /// Text that parses but lies outside the int range makes Convert.ToInt32 throw instead of
        /// returning defVal.
        /// </summary>
        public static int TryStringToInt(string sval, int defVal)
        {
            double dVal = 0;

            if (double.TryParse(sval, NumberStyles.Integer, CultureInfo.CurrentCulture.NumberFormat, out dVal))
            {
                return Convert.ToInt32(dVal);
            }

            return defVal;
        }


        /// <summary>
        /// Maps both null and "" to null; whitespace-only strings are returned unchanged.
        /// </summary>
        public static string StringToStringNull(string val)
        {
            if (val == null)
                return null;

            if (val.Length == 0)
                return null;

            return val;

        }

        /// <summary>
        /// Empty text becomes DBNull.Value; any other text is returned as is.
        /// </summary>
        public static object StringToStringDBNull(string val)
        {
            if (val.Length == 0)
                return DBNull.Value;

            return val;
        }

        public static string SingleDBNullToString(object val)
        {
            return SingleDBNullToString(val, -1);
        }

        /// <summary>
        /// A roundDec of -1 means no rounding; otherwise the float is rounded as a double, so 1.26f
        /// with 1 gives 1.3.
        /// </summary>
        public static string SingleDBNullToString(object val, int roundDec)
        {
            if (Null.IsNull(val))
                return string.Empty;

            float res = Convert.ToSingle(val);

            if (roundDec == -1)
            {
                return res.ToString();
            }

            return Math.Round(res, roundDec).ToString();

        }


        /// <summary>
        /// Trims first; blank text gives DBNull.Value, and anything else must be an integer that
        /// Convert.ToInt32 accepts, or it throws.
        /// </summary>
        public static object StringToIntNull(string strVal)
        {
            strVal = strVal.Trim();

            if (strVal.Length == 0)
            {
                return DBNull.Value;
            }

            return Convert.ToInt32(strVal);

        }

        public static object StringToFloatNull(string strVal)
        {

            strVal = strVal.Trim();

            if (strVal.Length == 0)
            {
                return DBNull.Value;
            }

            // Both ',' and '.' become the culture's decimal separator, so "1,5" and "1.5" read the
            // same. A string holding both, such as "1,000.5", ends up with two separators and
            // fails to convert.
            char numDec = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];
            strVal = strVal.Replace(',', numDec).Replace('.', numDec);

            return Convert.ToSingle(strVal);
        }

        public static object StringToDecimalNull(string strVal)
        {
            strVal = strVal.Trim();

            if (strVal.Length == 0)
            {
                return DBNull.Value;
            }

            char numDec = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];
            strVal = strVal.Replace(',', numDec).Replace('.', numDec);

            return Convert.ToDecimal(strVal);

        }

        /// <summary>
        /// Only strings with exactly three '-' parts go on to PXPDateStrToDateTime; null or
        /// anything else returns null.
        /// </summary>
        public static object PXPDateStrToDateTimeNull(string dateStr)
        {
            if (dateStr == null)
                return null;

            string[] ds = dateStr.Split('-');

            if (ds.Length == 3)
            {
                return PXPDateStrToDateTime(dateStr);
            }

            return null;

        }

        /// <summary>
        /// A ':' marks a time part after the first space. Hour and minute are required and seconds
        /// are optional. '.' also splits, so "10:20:30.5" keeps 30 seconds and drops the 5. The
        /// date part must be three '-' separated numbers, or the result is null; bad numbers or an
        /// impossible date throw.
        /// </summary>
        public static DateTime? PXPDateStrToDateTime(string dateStr)
        {
            int hour = 0;
            int minute = 0;
            int second = 0;

            if (dateStr.Contains(":"))
            {
                int splitPnt = dateStr.IndexOf(' ');

                string timeStart = dateStr.Substring(splitPnt + 1);
                string[] ts = timeStart.Split(':', '.');

                hour = TryStringToInt(ts[0], 0);
                minute = TryStringToInt(ts[1], 0);

                if (ts.Length > 2)
                {
                    second = TryStringToInt(ts[2], 0);
                }

                dateStr = dateStr.Substring(0, splitPnt);
            }

            string[] vals = dateStr.Split('-');
            if (vals.Length == 3)
            {
                int y = Convert.ToInt32(vals[0]);
                int m = Convert.ToInt32(vals[1]);
                int d = Convert.ToInt32(vals[2]);

                DateTime dt = new DateTime(y, m, d, hour, minute, second);

                return dt;
            }

            return null;
        }

        public static bool BoolFromString(string val)
        {
            return BoolFromString(val, false);
        }

        /// <summary>
        /// Case and surrounding whitespace are ignored, and any text other than true or false
        /// returns defaultValue.
        /// </summary>
        public static bool BoolFromString(string val, bool defaultValue)
        {
            string lval = val.ToLower().Trim();

            if (lval == "true")
            {
                return true;
            }
            else if (lval == "false")
            {
                return false;
            }

            return defaultValue;
        }

        /// <summary>
        /// Only exactly 1 is true; 2 or -1 give false.
        /// </summary>
        public static bool BoolFromInt(int val)
        {
            if (val == 1)
            {
                return true;
            }

            return false;
        }
        public static int IntFromBool(bool val)
        {
            if (val)
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Null and DBNull.Value both give an empty string, with no replacement text as in
        /// NullStringToString.
        /// </summary>
        public static string DBNullString(object val)
        {
            string res = string.Empty;

            if (val != null)
            {
                if (val != DBNull.Value)
                {
                    res = val.ToString();
                }
            }

            return res;
        }

        #endregion Conv

        #region Bytes
        /// <summary>
        /// Each byte becomes the char with the same code, 0 to 255, so this and
        /// ByteArrayFromCharArray round-trip only chars below 256.
        /// </summary>
        public static char[] CharArrayFromByteArray(byte[] data)
        {
            char[] sdata = new char[data.Length];

            for (int i = 0; i < data.Length; i++)
            {
                sdata[i] = (char)data[i];
            }

            return sdata;
        }

        public static string StringFromByteArray(byte[] data)
        {
            char[] sData = CharArrayFromByteArray(data);

            string res = new string(sData);

            sData = null;

            return res;
        }

        public static byte[] ByteArrayFromCharArray(char[] data)
        {
            byte[] bData = new byte[data.Length];

            for (int i = 0; i < data.Length; i++)
            {
                bData[i] = (byte)data[i];
            }

            return bData;
        }

        /// <summary>
        /// Narrows each char to its low byte with no trailing zero, unlike StringEToByteArray.
        /// </summary>
        public static byte[] ByteArrayFromString(string val)
        {
            char[] cData = val.ToCharArray();
            byte[] bData = ByteArrayFromCharArray(cData);

            cData = null;

            return bData;

        }

        /// <summary>
        /// Case is ignored, and any character outside 0-9 and A-F yields 0 rather than an error.
        /// </summary>
        public static byte GetHexByte(char val)
        {
            val = char.ToUpper(val);

            switch (val)
            {
                case '0':
                    {
                        return 0x0;
                    }
                case '1':
                    {
                        return 0x1;
                    }
                case '2':
                    {
                        return 0x2;
                    }
                case '3':
                    {
                        return 0x3;
                    }
                case '4':
                    {
                        return 0x4;
                    }
                case '5':
                    {
                        return 0x5;
                    }
                case '6':
                    {
                        return 0x6;
                    }
                case '7':
                    {
                        return 0x7;
                    }
                case '8':
                    {
                        return 0x8;
                    }
                case '9':
                    {
                        return 0x9;
                    }
                case 'A':
                    {
                        return 0xA;
                    }
                case 'B':
                    {
                        return 0xB;
                    }
                case 'C':
                    {
                        return 0xC;
                    }
                case 'D':
                    {
                        return 0xD;
                    }
                case 'E':
                    {
                        return 0xE;
                    }
                case 'F':
                    {
                        return 0xF;
                    }
                default:
                    {
                        return 0x0;
                    }
            }//switch
        }

        /// <summary>
        /// Values above 15 yield a space.
        /// </summary>
        public static char GetHexChar(byte val)
        {

            switch (val)
            {
                case 0x0:
                    {
                        return '0';
                    }
                case 0x1:
                    {
                        return '1';
                    }
                case 0x2:
                    {
                        return '2';
                    }
                case 0x3:
                    {
                        return '3';
                    }
                case 0x4:
                    {
                        return '4';
                    }
                case 0x5:
                    {
                        return '5';
                    }
                case 0x6:
                    {
                        return '6';
                    }
                case 0x7:
                    {
                        return '7';
                    }
                case 0x8:
                    {
                        return '8';
                    }
                case 0x9:
                    {
                        return '9';
                    }
                case 0xA:
                    {
                        return 'A';
                    }
                case 0xB:
                    {
                        return 'B';
                    }
                case 0xC:
                    {
                        return 'C';
                    }
                case 0xD:
                    {
                        return 'D';
                    }
                case 0xE:
                    {
                        return 'E';
                    }
                case 0xF:
                    {
                        return 'F';
                    }
                default:
                    {
                        return ' ';
                    }
            }//switch
        }

        /// <summary>
        /// Reads two characters per byte, so an odd trailing character is ignored: "ABC" gives one
        /// byte.
        /// </summary>
        public static byte[] HexStringToByteArray(string val)
        {
            byte[] data = new byte[val.Length / 2];

            for (int i = 0; i < data.Length; i++)
            {
                data[i] = HexStringToByte(val.Substring(i * 2, 2));
            }//for i

            return data;
        }

        /// <summary>
        /// A single character is treated as the low digit, so "F" gives 15, and an empty string
        /// gives 0. The first character is shifted four bits into the high nibble, so "A5" gives
        /// 165.
        /// </summary>
        public static byte HexStringToByte(string val)
        {
            if (val.Length == 0)
            {
                return 0;
            }

            if (val.Length == 1)
            {
                val = "0" + val;
            }

            byte lowNibble = GetHexByte(val[1]);
            byte highNibble = Convert.ToByte(GetHexByte(val[0]) << 4);

            return Convert.ToByte(highNibble | lowNibble);

        }

        /// <summary>
        /// Masks the low and high four bits and maps each through GetHexChar, always giving two
        /// uppercase digits, so 10 gives "0A".
        /// </summary>
        public static string ByteToHexString(byte val)
        {
            byte lowNibble = Convert.ToByte(val & 0x00F);
            byte highNibble = Convert.ToByte((val & 0x0F0) >> 4);

            return new string(new char[] { GetHexChar(highNibble), GetHexChar(lowNibble) });

        }

        /// <summary>
        /// Concatenates two digits per byte in order, so {1, 255} gives "01FF".
        /// </summary>
        public static string ByteArrayToHexString(byte[] data)
        {
            string res = string.Empty;

            for (int i = 0; i < data.Length; i++)
            {
                res += ByteToHexString(data[i]);
            }

            return res;
        }

        #endregion Bytes 

    }//class
}//namespace
