/*
 * Exceptions raised by MspSensor.Exchange. noSensorException covers a timeout before any reply
 * byte and ObladorProtocolWrongLengthException a timeout after part of a reply.
 * ObladorProtocolCheckSumException covers a checksum mismatch, and ObladorProtocolException an
 * error reply from the device. Each supplies its own fixed Message text.
 */
using System;

namespace Oblador.Sensor15
{
    public class noSensorException : Exception
    {
        public override string Message
        {
            get
            {
                return "Датчик не отвечает";
            }
        }
    }
    
    public class ObladorProtocolException : Exception
    {
        public byte ErrorCode
        {
            get;
            set;
        }

        public override string Message
        {
            get
            {
                return string.Format("Ошибка протокола перадачи Мида. Код ошибки - {0}", ErrorCode);
            }
        }

        /// <summary>
        /// Takes the error code byte that follows the flagged command in the device's error reply;
        /// Message shows it as a decimal number.
        /// </summary>
        public ObladorProtocolException(byte errorCode)
        {
            ErrorCode = errorCode;
        }
    }

    public class ObladorProtocolCheckSumException : Exception
    {
        public override string Message
        {
            get
            {
                return string.Format("Ошибка контрольной суммы при передачи по протоколу Мида");
            }
        }
    }

    public class ObladorProtocolWrongLengthException : Exception
    {
        public override string Message
        {
            get
            {
                return string.Format("Ответ неверной длинны при передачи по протоколу Мида");
            }
        }

    }

}
