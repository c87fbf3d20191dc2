/*
 * Pairs an IPADDRESS with a port and converts to and from System.Net endpoints, with equality
 * checks and a private-range test. Copying goes through CopyFromSrc, which fills the address field
 * in place. The two-argument constructor keeps the caller's IPADDRESS instance rather than copying
 * it.
 */
using System;
using System.Net;

namespace NorbeRo
{
  [Serializable]
  public class IPENDPOINT
  {
    public IPADDRESS m_IPaddress = null;
    public int m_port = -99;

    public IPENDPOINT() { }
    public IPENDPOINT(IPENDPOINT src) { this.CopyFromSrc(src); }
    public void CopyFromSrc(IPENDPOINT src)
    {
      if (src.m_IPaddress == null)
        m_IPaddress = null;
      else
      {
        // An existing address object is reused and its octets overwritten, so any other holder of
        // that same instance sees the change. A new object is made only when the field is null.
        if (m_IPaddress == null) m_IPaddress = new IPADDRESS();
        m_IPaddress.CopyIPaddress(src.m_IPaddress);
      }
      m_port = src.m_port;
    }

    public IPENDPOINT(System.Net.EndPoint endPoint)
    {
      // The cast throws InvalidCastException for any EndPoint that is not an IPEndPoint.
      System.Net.IPEndPoint ipEndPoint = (System.Net.IPEndPoint)endPoint;

      IPADDRESS fromIP = new IPADDRESS(ipEndPoint.Address.ToString());
      int fromPort = ipEndPoint.Port;

      this.m_IPaddress = fromIP;
      this.m_port = fromPort;
    }

    public IPENDPOINT(IPADDRESS ipAddr, int port)
    {
      // Stores the reference, not a copy, so later changes to ipAddr show through this endpoint.
      m_IPaddress = ipAddr;
      m_port = port;
    }

    public System.Net.IPEndPoint GetAsIPEndPoint()
    {
      System.Net.IPEndPoint ep = new System.Net.IPEndPoint(m_IPaddress.GetAsIPAddress(), m_port);
      return ep;
    }

    public bool IsMatch(IPENDPOINT ep2)
    {
      if (m_IPaddress.IsMatch(ref ep2.m_IPaddress) == false)
        return false;
      if (m_port != ep2.m_port)
        return false;
      return true;
    }

    public string GetAsString()
    {
      string sIP = m_IPaddress.GetAsString();
      string sPort = string.Format("{0}", m_port);
      string s2 = sIP + ": " + sPort;
      return s2;
    }

    //: return true if 192.168.x.x or 10.x.x.x
    public bool IsThisALocalEP()
    {
      // Only 192.168.x.x and 10.x.x.x count as local; 172.16-31.x.x and loopback are treated as
      // public; with a null address this throws.
      if ((m_IPaddress.m_A == 192) && (m_IPaddress.m_B == 168))
        return true;
      if (m_IPaddress.m_A == 10) // 10.x.x.x
        return true;

      return false;
    }

    public bool IsThisAPublicEP()
    {
      return !IsThisALocalEP();
    }

    public static bool DoIPaddressesMatch(IPENDPOINT ep1, IPENDPOINT ep2)    {return ep1.m_IPaddress.IsMatch(ref ep2.m_IPaddress);}
  }
}
