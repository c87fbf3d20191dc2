using System;
using System.Timers;
namespace NorbeRo
{
  public class MessageStringAndDataSerializer
  {
    static int m_numTimesArrivedAtFunc = 0;
    static int m_numTimesSucceeded = 0;

    //: headerStr can be empty
    public static byte[] MessageHeaderAndData_to_ByteArray(ref byte[] initialIDbytes,
                                                           string headerStr,
                                                           byte[] userData,
                                                           CLoggingBase pNetMessagingLogger)
    {
      // A null packet means failure; the ID must be exactly 4 bytes.
      if (initialIDbytes.Length != 4) return null;

      try
      {
        if (userData == null)  // no data added to message so just use zero length
          userData = new byte[0];

        // Header length is taken in chars; with ASCII each char is one byte, checked below.
        int headerBytes = headerStr.Length;

        //: data needed
        // total bytes
        // 4 bytes that identify ID
        // 4 bytes that identify number of bytes of header message
        // 4 bytes that identify number of bytes of binary data
        //   num bytes of header
        //   num bytes of data
        byte[] toSendByteArray = new byte[12 + headerBytes + userData.Length];

        // ID bytes go first
        toSendByteArray[0] = initialIDbytes[0];
        toSendByteArray[1] = initialIDbytes[1];
        toSendByteArray[2] = initialIDbytes[2];
        toSendByteArray[3] = initialIDbytes[3];

        Converters.WriteIntToByteArray(headerBytes, ref toSendByteArray, 4);
        Converters.WriteIntToByteArray(userData.Length, ref toSendByteArray, 8);

        byte[] byteArray = System.Text.Encoding.ASCII.GetBytes(headerStr);
        // Guards the length written at offset 4 against disagreeing with the encoded header bytes.
        if (byteArray.Length != headerBytes)
        {
          pNetMessagingLogger.WriteLog(TextColour.red, "total bytes check failed before sending UDP message");
          return null;
        }

        // copy string to byte array
        System.Buffer.BlockCopy(byteArray, 0, toSendByteArray, 12, headerBytes);

        // copy byte array data to tail end (don't add ID - that is already at the start)
        System.Buffer.BlockCopy(userData, 0, toSendByteArray, 12 + headerBytes, userData.Length);

        return toSendByteArray;
      }
      catch (System.Exception ex)
      {
        pNetMessagingLogger.WriteLog(TextColour.red, "exception converting UDP message to byte array:  " + ex.ToString());
        return null;
      }
    }

    public static bool ByteArray_to_MessageHeaderAndData(ref byte[] initialIDbytes,
                                                         ref byte[] srcAllBytesArray,
                                                         ref string headerStr,
                                                         ref byte[] returnedUserData,
                                                         CLoggingBase pNetMessagingLogger)
    {
      // Counts every call, including rejected ones, unlike the success counter below.
      m_numTimesArrivedAtFunc++;
      if (initialIDbytes.Length != 4)
        return false;
      try
      {
        // A packet shorter than 4 bytes throws here and is logged and rejected by the catch.
        if ((srcAllBytesArray[0] != initialIDbytes[0]) ||
            (srcAllBytesArray[1] != initialIDbytes[1]) ||
            (srcAllBytesArray[2] != initialIDbytes[2]) ||
            (srcAllBytesArray[3] != initialIDbytes[3]))
          return false; // not a net message

        int len_header = Converters.GetIntFromByteArray(ref srcAllBytesArray, 4);
        int len_data = Converters.GetIntFromByteArray(ref srcAllBytesArray, 8);
        // Sums in long so two large lengths cannot overflow past the check; bytes beyond the
        // declared lengths are ignored.
        if ((len_header < 0) || (len_data < 0) ||
            (12L + len_header + len_data > srcAllBytesArray.Length))
        {
          pNetMessagingLogger.WriteLog(TextColour.red, "header and data lengths do not fit received UDP message");
          return false;
        }
        //: don't need to copy ID bytes they are at start

        // copy to string
        byte[] tempByteArray = new byte[len_header];
        System.Buffer.BlockCopy(srcAllBytesArray, 12, tempByteArray, 0, len_header);

        // ASCII decoding turns bytes above 127 into '?'.
        headerStr = System.Text.Encoding.ASCII.GetString(tempByteArray);

        // copy to byte array
        returnedUserData = new byte[len_data];
        System.Buffer.BlockCopy(srcAllBytesArray,
                                12 + len_header,
                                returnedUserData,
                                0,
                                len_data);

      }
      catch (System.Exception ex)
      {
        pNetMessagingLogger.WriteLog(TextColour.red, "exception converting byte array back to UDP message:  " + ex.ToString());
        return false;
      }
      // Reached only when both outputs were set; on a false return the ref outputs are left
      // untouched.
      m_numTimesSucceeded++;
      return true;
    }
  }
}
