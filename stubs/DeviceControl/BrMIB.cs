// Stand-in for the outside SNMP packet library (namespace Norvirex.Common.DeviceControl): the OID value
// used as a varbind name.
using System;

namespace Norvirex.Common.DeviceControl
{
    /// <summary>
    /// An SNMP object identifier given as dotted text (e.g. "1.3.6.1.2.1.1.1.0"). Two instances are
    /// equal when they name the same OID, so it can serve as a dictionary key.
    /// </summary>
    public class BrMIB
    {
        /// <summary>
        /// Creates the OID from its dotted text. A leading dot is allowed; the text is checked when
        /// the OID is encoded.
        /// </summary>
        public BrMIB(string dottedOid)
        {
            if (dottedOid == null)
            {
                throw new ArgumentNullException(nameof(dottedOid));
            }

            Original = dottedOid;
            Dotted = dottedOid.Trim().TrimStart('.');
        }

        /// <summary>
        /// The dotted text exactly as given to the constructor.
        /// </summary>
        public string Original { get; }

        /// <summary>
        /// The dotted text without surrounding blanks or a leading dot, as put on the wire.
        /// </summary>
        internal string Dotted { get; }

        /// <summary>
        /// True when the other object is a BrMIB naming the same OID.
        /// </summary>
        public override bool Equals(object obj)
        {
            BrMIB other = obj as BrMIB;
            return other != null && string.Equals(Dotted, other.Dotted, StringComparison.Ordinal);
        }

        /// <summary>
        /// Hash code of the OID, consistent with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return StringComparer.Ordinal.GetHashCode(Dotted);
        }
    }
}
