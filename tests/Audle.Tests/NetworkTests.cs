/*
 * Checks IPADDRESS and IPENDPOINT against System.Net. It covers parsing from dotted or spaced text
 * and from IPAddress, the "IP:" text form, matching, conversion back, and the local and public
 * range tests. It also checks that the copy constructors of the socket message types share no
 * array or endpoint with their source.
 */
using System.Net;
using NorbeRo;
using Xunit;

namespace Audle.Tests
{
    public class NetworkTests
    {
        [Fact]
        public void IPaddress_isParsedFromTextOrSystemAddress_andMatched()
        {
            IPADDRESS address = new IPADDRESS("192.168.1.3");
            // Spaces work as separators just as dots do, so this address matches the dotted one.
            IPADDRESS spaced = new IPADDRESS("192 168 1 3");
            // With only three parts every field stays at -99, and such an address does not match a
            // valid one.
            IPADDRESS threeParts = new IPADDRESS("1.2.3");

            Assert.Equal("IP:192.168.1.3", address.GetAsString());
            Assert.True(address.IsMatch(ref spaced));
            Assert.Equal((-99, -99, -99, -99), (threeParts.m_A, threeParts.m_B, threeParts.m_C, threeParts.m_D));
            Assert.False(address.IsMatch(ref threeParts));
            Assert.Equal(IPAddress.Parse("192.168.1.3"), address.GetAsIPAddress());
            // An address built from an IPAddress has the same text form as one parsed from text.
            Assert.Equal("IP:203.0.113.4", new IPADDRESS(IPAddress.Parse("203.0.113.4")).GetAsString());
        }

        [Fact]
        public void IPendpoint_matchesByAddressAndPort_andKnowsTheLocalRanges()
        {
            IPENDPOINT endPoint = new IPENDPOINT(new IPEndPoint(IPAddress.Parse("10.1.2.3"), 5000));
            // Same address, port one higher.
            IPENDPOINT otherPort = new IPENDPOINT(new IPADDRESS(10, 1, 2, 3), 5001);

            Assert.Equal("IP:10.1.2.3: 5000", endPoint.GetAsString());
            Assert.Equal(new IPEndPoint(IPAddress.Parse("10.1.2.3"), 5000), endPoint.GetAsIPEndPoint());
            // IsMatch also compares the port, while DoIPaddressesMatch compares only the address.
            Assert.False(endPoint.IsMatch(otherPort));
            Assert.True(IPENDPOINT.DoIPaddressesMatch(endPoint, otherPort));
            // A copy built from the endpoint matches it.
            Assert.True(endPoint.IsMatch(new IPENDPOINT(endPoint)));

            Assert.True(endPoint.IsThisALocalEP());
            Assert.True(new IPENDPOINT(new IPADDRESS(192, 168, 0, 9), 1).IsThisALocalEP());
            Assert.True(new IPENDPOINT(new IPADDRESS(172, 16, 0, 1), 1).IsThisAPublicEP());
        }

        [Fact]
        public void SocketMessageCopies_shareNothingWithTheirSource()
        {
            SOCKETMESS_TO_SEND toSend = new SOCKETMESS_TO_SEND()
            {
                m_messUserData = new byte[] { 1, 2, 3 },
                m_destEndPoint = new IPENDPOINT(new IPADDRESS(192, 168, 0, 5), 7000)
            };
            RECEIVED_SOCKETMESS received = new RECEIVED_SOCKETMESS()
            {
                m_messUserData = new byte[] { 4, 5 },
                m_EndPointOfSenderAccordingToRecvFrom = new IPENDPOINT(new IPADDRESS(10, 0, 0, 8), 9000)
            };

            // The copies are taken before the originals' array, address byte and port are changed,
            // so copies that stay unchanged show that nothing was shared.
            SOCKETMESS_TO_SEND toSendCopy = new SOCKETMESS_TO_SEND(toSend);
            RECEIVED_SOCKETMESS receivedCopy = new RECEIVED_SOCKETMESS(received);
            toSend.m_messUserData[0] = 99;
            toSend.m_destEndPoint.m_IPaddress.m_D = 6;
            toSend.m_destEndPoint.m_port = 1;
            received.m_messUserData[0] = 99;
            received.m_EndPointOfSenderAccordingToRecvFrom.m_IPaddress.m_D = 9;

            Assert.Equal(new byte[] { 1, 2, 3 }, toSendCopy.m_messUserData);
            Assert.Equal("IP:192.168.0.5: 7000", toSendCopy.m_destEndPoint.GetAsString());
            Assert.Equal(new byte[] { 4, 5 }, receivedCopy.m_messUserData);
            Assert.Equal("IP:10.0.0.8: 9000", receivedCopy.m_EndPointOfSenderAccordingToRecvFrom.GetAsString());
        }
    }
}
