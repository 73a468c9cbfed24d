// Stand-in for the outside SNMP packet library (namespace Norvirex.Common.DeviceControl): one SNMPv1 or
// SNMPv2c message, built for sending or parsed from a received datagram (BER).
using System;
using System.Collections.Generic;
using System.Formats.Asn1;
using System.Linq;
using System.Text;

namespace Norvirex.Common.DeviceControl
{
    /// <summary>
    /// An SNMPv1/v2c message: version, community and one PDU with its varbinds.
    /// </summary>
    public class BrSnmpPacket
    {
        /// <summary>
        /// The error-status of a PDU; each value is the number on the wire.
        /// </summary>
        public enum SnmpPacketError
        {
            NoError = 0,
            TooBig = 1,
            NoSuchName = 2,
            NoCreation = 11,
        }

        private readonly bool _parsed;
        private readonly int _version;
        private readonly string _community;
        private readonly BrAsn1ProtocolDataUnit.Function _function;
        private readonly int _requestId;
        private readonly int _errorStatus;
        private readonly int _errorIndex;
        private readonly List<KeyValuePair<BrMIB, BrAsn1Node>> _varbinds;

        /// <summary>
        /// A GetRequest for the OIDs, each varbind value NULL.
        /// </summary>
        /// <param name="requestId">request-id</param>
        /// <param name="mibs">OIDs to read</param>
        /// <param name="version">message version: 0 = SNMPv1, 1 = SNMPv2c</param>
        /// <param name="community">community string</param>
        public BrSnmpPacket(int requestId, List<BrMIB> mibs, int version, string community)
            : this(BrAsn1ProtocolDataUnit.Function.Get, requestId,
                  mibs.Select(mib => new KeyValuePair<BrMIB, BrAsn1Node>(mib, BrAsn1OtherValue.CreateNull())).ToList(),
                  version, community)
        {
        }

        /// <summary>
        /// A PDU of the given kind with the varbinds (a null value is sent as NULL).
        /// </summary>
        public BrSnmpPacket(BrAsn1ProtocolDataUnit.Function f, int requestId,
            List<KeyValuePair<BrMIB, BrAsn1Node>> varbinds, int version, string community)
            : this(f, requestId, varbinds, version, community, SnmpPacketError.NoError, 0)
        {
        }

        /// <summary>
        /// A PDU with an error-status and error-index, as an agent answers a request.
        /// </summary>
        /// <param name="errorIndex">1-based index of the varbind the error refers to, or 0</param>
        public BrSnmpPacket(BrAsn1ProtocolDataUnit.Function f, int requestId,
            List<KeyValuePair<BrMIB, BrAsn1Node>> varbinds, int version, string community,
            SnmpPacketError error, int errorIndex)
        {
            _parsed = true;
            _function = f;
            _requestId = requestId;
            _varbinds = new List<KeyValuePair<BrMIB, BrAsn1Node>>(varbinds);
            _version = version;
            _community = community ?? string.Empty;
            _errorStatus = (int)error;
            _errorIndex = errorIndex;
        }

        /// <summary>
        /// Parses a received datagram. Data that is not an SNMPv1/v2c message does not throw; the
        /// packet is then neither a valid response nor a request.
        /// </summary>
        public BrSnmpPacket(byte[] datagram)
        {
            if (datagram == null)
            {
                throw new ArgumentNullException(nameof(datagram));
            }

            _varbinds = new List<KeyValuePair<BrMIB, BrAsn1Node>>();
            try
            {
                AsnReader message = new AsnReader(datagram, AsnEncodingRules.BER).ReadSequence();
                _version = (int)BrAsn1Node.ReadLooseInteger(message);
                _community = Encoding.UTF8.GetString(message.ReadOctetString());

                Asn1Tag pduTag = message.PeekTag();
                if (pduTag.TagClass != TagClass.ContextSpecific || !pduTag.IsConstructed
                    || pduTag.TagValue > 3)
                {
                    return;
                }
                _function = (BrAsn1ProtocolDataUnit.Function)(0xA0 | pduTag.TagValue);

                AsnReader pdu = message.ReadSequence(pduTag);
                _requestId = (int)BrAsn1Node.ReadLooseInteger(pdu);
                _errorStatus = (int)BrAsn1Node.ReadLooseInteger(pdu);
                _errorIndex = (int)BrAsn1Node.ReadLooseInteger(pdu);

                AsnReader varbindList = pdu.ReadSequence();
                while (varbindList.HasData)
                {
                    AsnReader varbind = varbindList.ReadSequence();
                    BrMIB mib = new BrMIB(varbind.ReadObjectIdentifier());
                    _varbinds.Add(new KeyValuePair<BrMIB, BrAsn1Node>(mib, BrAsn1Node.Read(varbind)));
                }
                _parsed = true;
            }
            catch (AsnContentException)
            {
                _varbinds.Clear();
            }
        }

        /// <summary>
        /// The message encoded with BER, ready to send.
        /// </summary>
        public byte[] ReadPacket()
        {
            if (!_parsed)
            {
                throw new InvalidOperationException("The datagram was not an SNMP message.");
            }

            AsnWriter writer = new AsnWriter(AsnEncodingRules.BER);
            using (writer.PushSequence())
            {
                writer.WriteInteger(_version);
                writer.WriteOctetString(Encoding.UTF8.GetBytes(_community));
                using (writer.PushSequence(new Asn1Tag(TagClass.ContextSpecific, (int)_function & 0x1F, true)))
                {
                    writer.WriteInteger(_requestId);
                    writer.WriteInteger(_errorStatus);
                    writer.WriteInteger(_errorIndex);
                    using (writer.PushSequence())
                    {
                        foreach (KeyValuePair<BrMIB, BrAsn1Node> varbind in _varbinds)
                        {
                            using (writer.PushSequence())
                            {
                                writer.WriteObjectIdentifier(varbind.Key.Dotted);
                                (varbind.Value ?? BrAsn1OtherValue.CreateNull()).Write(writer);
                            }
                        }
                    }
                }
            }
            return writer.Encode();
        }

        /// <summary>
        /// True when the datagram parsed and holds a Response PDU.
        /// </summary>
        public bool IsValidPacket()
        {
            return _parsed && _function == BrAsn1ProtocolDataUnit.Function.Response;
        }

        /// <summary>
        /// True when the datagram parsed and holds a request PDU (Get or Set).
        /// </summary>
        public bool IsRequestPacket()
        {
            return _parsed && _function != BrAsn1ProtocolDataUnit.Function.Response;
        }

        /// <summary>
        /// The error-status.
        /// </summary>
        public SnmpPacketError GetError()
        {
            return (SnmpPacketError)_errorStatus;
        }

        /// <summary>
        /// The varbinds in message order.
        /// </summary>
        public List<KeyValuePair<BrMIB, BrAsn1Node>> GetResults()
        {
            return new List<KeyValuePair<BrMIB, BrAsn1Node>>(_varbinds);
        }

        /// <summary>
        /// The PDU kind.
        /// </summary>
        public BrAsn1ProtocolDataUnit.Function GetFunction()
        {
            return _function;
        }

        /// <summary>
        /// The request-id.
        /// </summary>
        public int GetRequestId()
        {
            return _requestId;
        }

        /// <summary>
        /// The message version (0 = SNMPv1, 1 = SNMPv2c).
        /// </summary>
        public int GetVersion()
        {
            return _version;
        }

        /// <summary>
        /// The community string.
        /// </summary>
        public string GetCommunity()
        {
            return _community;
        }
    }
}
