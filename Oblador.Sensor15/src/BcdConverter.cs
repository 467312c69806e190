/*
 * Converts between a double and the sensor's four-byte BCD form, which MspSensor's ReadBcd and
 * WriteBcd use for range limits. Five digits d.dddd sit in the nibbles of bytes 2 (low nibble
 * only), 1 and 0. Byte 3's low nibble holds a power-of-ten exponent stored plus 8, and bit 7 of
 * byte 2 holds the sign.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace Oblador.Sensor15
{
    public static class BcdConverter
    {

        /// <summary>
        /// Конвертирует из BCD
        /// </summary>
        /// <param name="buff">Буфер (4 байта)</param>
        /// <returns></returns>
        public static double FromBcd(byte[] buff)
        {
            double result = 0;

            // До запятой
            result = buff[2] & 0x0F;

            // После запятой
            result += ((buff[1] & 0xF0) >> 4) / 10.0;
            result += (buff[1] & 0x0F) / 100.0;
            result += ((buff[0] & 0xF0) >> 4) / 1000.0;
            result += (buff[0] & 0x0F) / 10000.0;

            // Экспонент
            int exponent = (buff[3] & 0x0F) - 8;
            // With the bias of 8, a stored 6 gives exponent -2, so digits 1.5000 become 0.015, and
            // a stored 8 leaves the digits as they are.
            if (exponent < 0)
            {
                for (int i = 0; i < -exponent; i++)
                {
                    result /= 10.0;
                }
            }
            else
            {
                for (int i = 0; i < exponent; i++)
                {
                    result *= 10.0;
                }
            }

            // Знак
            if ((buff[2] & 0x80) == 0x80)
            {
                result = -result;
            }

            return result;

        }

        /// <summary>
        /// Конвертирует в BCD
        /// </summary>
        /// <param name="orig">Оригинальный аргумент</param>
        /// <returns>Буфер (4 байта)</returns>
        public static byte[] ToBcd(double orig)
        {
            bool minus = orig < 0;
            if (minus)
            {
                orig = -orig;
            }

            // Scaling by 10^8 makes the formatted exponent equal the stored biased one: 0.015
            // becomes 1.5E+06 and is stored as 6.
            orig *= 100000000.0;          

            string tmp = orig.ToString("0.0000E+00");
            tmp = tmp.Replace(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, "");
            
            tmp = "0" + tmp;
            byte[] result = new byte[4];           

            string resultString = "";
            // For 1.5, tmp is "015000E+08"; the pairs taken in reverse are "00", "50", "01",
            // parsed as hex into bytes 0x00, 0x50, 0x01 so each digit fills one nibble.
            for (int i = 2; i >= 0; i--)
            {
                resultString += tmp.Substring(2 * i, 2);
            }

            for (int i = 0; i < 3; i++)
            {
                result[i] = Convert.ToByte(resultString.Substring(2 * i, 2), 16);
            }

            if (orig == 0)
            {
                result[3] = 0x08;
            }
            else
            {
                result[3] = byte.Parse(tmp.Substring(8, 2));
            }

            if (orig < 0)
            {
                result[3] |= 0x80;
            }          

            if (minus)
            {
                result[2] |= 0x80;
            }

            return result;
        }
    }
}
