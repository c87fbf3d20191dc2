/*
 * Message containers: SOCKET_MESSAGE carries the payload bytes, and the two subclasses add either
 * the destination endpoint for sending or the sender endpoint reported on receipt. Their copy
 * constructors copy the payload into a fresh array and build a new IPENDPOINT, so a copy shares no
 * arrays or endpoints with its source.
 */
using System;
namespace NorbeRo
{
  public class SOCKET_MESSAGE
  {
    public byte[] m_messUserData = null; // the actual message

    public SOCKET_MESSAGE() { }
    public SOCKET_MESSAGE(SOCKET_MESSAGE src) { Copy_SOCKETMESSAGE_fromSrc(src); }

    public void Copy_SOCKETMESSAGE_fromSrc(SOCKET_MESSAGE src)
    {
      // A null source payload leaves this object's payload as it was, which in the copy
      // constructors means it stays null.
      if (src.m_messUserData != null)
      {
        m_messUserData = new byte[src.m_messUserData.Length];
        // copy byte array data 
        System.Buffer.BlockCopy(src.m_messUserData, 0, m_messUserData, 0, src.m_messUserData.Length);
      }
    }
  }

  public class SOCKETMESS_TO_SEND : SOCKET_MESSAGE
  {
    public IPENDPOINT m_destEndPoint = null;

    public SOCKETMESS_TO_SEND() {}
    public SOCKETMESS_TO_SEND(SOCKETMESS_TO_SEND src) 
    {
      Copy_SOCKETMESSAGE_fromSrc(src);
      if (src.m_destEndPoint != null)
        this.m_destEndPoint = new IPENDPOINT(src.m_destEndPoint);
    }
  }

  public class RECEIVED_SOCKETMESS : SOCKET_MESSAGE
  {
    public IPENDPOINT m_EndPointOfSenderAccordingToRecvFrom = null;

    public RECEIVED_SOCKETMESS() { }
    public RECEIVED_SOCKETMESS(RECEIVED_SOCKETMESS src) 
    {
      Copy_SOCKETMESSAGE_fromSrc(src);
      if (src.m_EndPointOfSenderAccordingToRecvFrom != null)
        this.m_EndPointOfSenderAccordingToRecvFrom = new IPENDPOINT(src.m_EndPointOfSenderAccordingToRecvFrom);
    }
  }
}
