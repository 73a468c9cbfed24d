// Stand-in for the outside SNMP packet library (namespace Norvirex.Common.DeviceControl): the value of
// a varbind and its BER encoding.
using System;
using System.Formats.Asn1;

namespace Norvirex.Common.DeviceControl
{
    /// <summary>
    /// The value of one varbind. INTEGER (and Counter32, Gauge32, TimeTicks) values are
    /// BrAsn1Integer, OCTET STRING values are BrAsn1OctetString; NULL, the SNMPv2 exceptions
    /// (noSuchObject, noSuchInstance, endOfMibView) and every other type are a different subclass.
    /// </summary>
    public abstract class BrAsn1Node
    {
        internal BrAsn1Node()
        {
        }

        /// <summary>
        /// Writes the value as one BER element.
        /// </summary>
        internal abstract void Write(AsnWriter writer);

        /// <summary>
        /// Reads one BER element and returns it as the matching node type.
        /// </summary>
        internal static BrAsn1Node Read(AsnReader reader)
        {
            Asn1Tag tag = reader.PeekTag();
            if (tag.TagClass == TagClass.Universal && tag.TagValue == (int)UniversalTagNumber.Integer)
            {
                return new BrAsn1Integer(unchecked((int)ReadLooseInteger(reader)));
            }

            if (tag.TagClass == TagClass.Universal && tag.TagValue == (int)UniversalTagNumber.OctetString)
            {
                return new BrAsn1OctetString(reader.ReadOctetString());
            }

            // Counter32 (1), Gauge32 (2) and TimeTicks (3) are unsigned 32-bit numbers; values above
            // int.MaxValue wrap to negative numbers.
            if (tag.TagClass == TagClass.Application && !tag.IsConstructed && tag.TagValue >= 1 && tag.TagValue <= 3)
            {
                return new BrAsn1Integer(unchecked((int)ReadLooseInteger(reader)));
            }

            return new BrAsn1OtherValue(reader.ReadEncodedValue().ToArray());
        }

        /// <summary>
        /// Reads an INTEGER-like element of up to 8 content bytes. Unlike AsnReader.ReadInteger it
        /// also accepts non-minimal encodings such as 02 02 00 05, which some agents send.
        /// </summary>
        internal static long ReadLooseInteger(AsnReader reader)
        {
            ReadOnlyMemory<byte> encoded = reader.ReadEncodedValue();
            AsnDecoder.ReadEncodedValue(
                encoded.Span, AsnEncodingRules.BER, out int contentOffset, out int contentLength, out int _);
            ReadOnlySpan<byte> content = encoded.Span.Slice(contentOffset, contentLength);
            if (content.Length == 0 || content.Length > 8)
            {
                throw new AsnContentException("Unsupported integer length: " + content.Length);
            }

            long value = (content[0] & 0x80) != 0 ? -1 : 0;
            foreach (byte b in content)
            {
                value = (value << 8) | b;
            }
            return value;
        }
    }

    /// <summary>
    /// An INTEGER value.
    /// </summary>
    public class BrAsn1Integer : BrAsn1Node
    {
        private readonly int _value;

        /// <summary>
        /// Creates the value.
        /// </summary>
        public BrAsn1Integer(int value)
        {
            _value = value;
        }

        /// <summary>
        /// The number.
        /// </summary>
        public int GetValue()
        {
            return _value;
        }

        internal override void Write(AsnWriter writer)
        {
            writer.WriteInteger(_value);
        }
    }

    /// <summary>
    /// An OCTET STRING value: raw bytes that can be read as text in a given character set.
    /// </summary>
    public class BrAsn1OctetString : BrAsn1Node
    {
        private readonly byte[] _value;

        /// <summary>
        /// Creates the value from text encoded with the character set.
        /// </summary>
        public BrAsn1OctetString(string value, BrCharacterSet charSet)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            _value = BrCharacterSetEncoding.Get(charSet).GetBytes(value);
        }

        /// <summary>
        /// Creates the value from raw bytes (copied).
        /// </summary>
        public BrAsn1OctetString(byte[] value)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            _value = (byte[])value.Clone();
        }

        /// <summary>
        /// The raw bytes.
        /// </summary>
        public byte[] GetValue()
        {
            return _value;
        }

        /// <summary>
        /// The bytes decoded with the character set.
        /// </summary>
        public string GetStringValue(BrCharacterSet charSet)
        {
            return BrCharacterSetEncoding.Get(charSet).GetString(_value);
        }

        /// <summary>
        /// The bytes decoded as UTF-8.
        /// </summary>
        public string GetStringValue()
        {
            return GetStringValue(BrCharacterSet.fromUTF8);
        }

        internal override void Write(AsnWriter writer)
        {
            writer.WriteOctetString(_value);
        }
    }

    /// <summary>
    /// Any other value (NULL, an SNMPv2 exception, OBJECT IDENTIFIER, IpAddress, ...), kept as its
    /// encoded BER element so it can be written back unchanged.
    /// </summary>
    internal class BrAsn1OtherValue : BrAsn1Node
    {
        private readonly byte[] _encoded;

        internal BrAsn1OtherValue(byte[] encoded)
        {
            _encoded = encoded;
        }

        /// <summary>
        /// A NULL value, as put in the varbinds of a GetRequest.
        /// </summary>
        internal static BrAsn1OtherValue CreateNull()
        {
            return new BrAsn1OtherValue(new byte[] { 0x05, 0x00 });
        }

        /// <summary>
        /// True for the SNMPv2 exceptions noSuchObject [0], noSuchInstance [1] and endOfMibView [2].
        /// </summary>
        internal bool IsException
        {
            get
            {
                return _encoded.Length > 0 && _encoded[0] >= 0x80 && _encoded[0] <= 0x82;
            }
        }

        internal override void Write(AsnWriter writer)
        {
            writer.WriteEncodedValue(_encoded);
        }
    }
}
