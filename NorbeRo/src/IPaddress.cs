/*
 * Holds an IPv4 address as four separate integer octets, each starting at -99 until set, and
 * converts it to and from dotted text and System.Net.IPAddress. Text parsing in SetFromString is
 * the common path: the string and System.Net.IPAddress constructors both go through it.
 * GetAsIPAddress goes back through IPAddress.Parse.
 */
using System;
using System.Net;

namespace NorbeRo
{
  [Serializable]
  public class IPADDRESS
  {
    public int m_A = -99, m_B = -99, m_C = -99, m_D = -99;

    public IPADDRESS() { }
    public IPADDRESS(int A, int B, int C, int D) { m_A = A; m_B = B; m_C = C; m_D = D; }
    public IPADDRESS(string IPstring)
    {
      SetFromString(IPstring);
    }
    public IPADDRESS(System.Net.IPAddress ip)
    {
      IPADDRESS copy = new IPADDRESS(ip.ToString());
      this.m_A = copy.m_A;
      this.m_B = copy.m_B;
      this.m_C = copy.m_C;
      this.m_D = copy.m_D;
    }
    public IPADDRESS(IPADDRESS src)
    {
      if (src != null)
        CopyIPaddress(src);
    }

    public void CopyIPaddress(IPADDRESS src)
    {
      this.m_A = src.m_A;
      this.m_B = src.m_B;
      this.m_C = src.m_C;
      this.m_D = src.m_D;
    }

    public bool IsMatch(ref IPADDRESS two)
    {
      if ((m_A == two.m_A) && (m_B == two.m_B) && (m_C == two.m_C) && (m_D == two.m_D))
        return true;
      return false;
    }

    public string GetAsString()
    {
      return string.Format("IP:{0:0}.{1:0}.{2:0}.{3:0}", m_A, m_B, m_C, m_D);
    }

    // Example "192.168.1.3"
    public void SetFromString(string str)
    {
      try
      {
        // These separators mean "192,168,1,3", "192-168-1-3" and "192 168 1 3" are split the same
        // way as the dotted form.
        char[] delimiters = new char[] { '.', ' ', ',', '-' };
        string[] items = str.Split(delimiters);
        // Input that does not split into exactly four parts returns and leaves the fields as they
        // were. For example, "1.2.3" gives three parts and "1..2.3.4" gives five, so an object
        // built from either keeps -99 in every field.
        if (items.Length != 4)
          return;
        StringFuncs.GetIntFromString(items[0], out m_A);
        StringFuncs.GetIntFromString(items[1], out m_B);
        StringFuncs.GetIntFromString(items[2], out m_C);
        StringFuncs.GetIntFromString(items[3], out m_D);
      }
      catch { }
    }

    public System.Net.IPAddress GetAsIPAddress()
    {
      // IPAddress.Parse throws if the joined text is not a valid address.
      System.Net.IPAddress parsedAddress = System.Net.IPAddress.Parse(String.Format("{0}.{1}.{2}.{3}", m_A, m_B, m_C, m_D));
      System.Net.IPAddress addressCopy = new System.Net.IPAddress(parsedAddress.GetAddressBytes());
      return addressCopy;
    }

    public static string GetIPandPortAsString(IPADDRESS ipAddress, int port)
    {
      string sPort = string.Format("port:{0:0}", port);
      string sEP = "(" + ipAddress.GetAsString() + ", " + sPort + ")";
      return sEP;
    }
  }
}
