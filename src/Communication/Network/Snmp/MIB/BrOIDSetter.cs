/*
 * Wraps SNMP set operations as objects that each carry a target MIB OID, the ASN.1 value to write
 * and, once the set is done, its result. Before a set, InitializeSet clears any stored result;
 * EndSet then stores the result returned for the request, and State and IsEvaluated both read that
 * stored result. The String and Integer subclasses choose how the value is encoded, and the
 * predefined classes fix the OID, the scalar type and the OidType tag. Scalar OIDs get the
 * instance suffix ".0" added in the base constructor.
 */
using System;

using Norvirex.Common;
using Norvirex.Common.DeviceControl;

namespace Norvirex.AppDevKit.Query2.Communication.Network.Snmp.MIB
{
    /// <summary>
    /// BrOIDSetter
    /// </summary>
    public class BrOIDSetter
    {
        #region Enumerator...
        /// <summary>
        /// FunctionState
        /// </summary>
        public enum FunctionState
        {
            /// <summary>
            /// Returned by MIBSetObject.State; ErrorConnection also covers the case where no result
            /// has been stored.
            /// </summary>
            Success = 0,
            ErrorSet = 1,
            ErrorTargetNotFound = 2,
            ErrorConnection = 3,
        }

        /// <summary>
        /// MIBSetType
        /// </summary>
        public enum MIBSetType
        {
            /// <summary>
            /// SCALAR
            /// </summary>
            Scalar = 0,
            /// <summary>
            /// SEQUENCE
            /// </summary>
            TableEntry = 1
        }

        /// <summary>
        /// PredefinedOidType
        /// </summary>
        public enum PredefinedOidType
        {
            /// <summary>
            /// Predefined subclasses set this tag in their constructors; objects built directly
            /// from StringMIBSetObject or IntegerMIBSetObject keep the default value 0, which reads
            /// as OID_HrSystemDate.
            /// </summary>
            OID_HrSystemDate = 0,
            OID_BrSyncStstemDate = 1,
            OID_Location = 2,
            OID_Contact = 3,
        }
        #endregion Enumerator...

        #region Class...
        /// <summary>
        /// MIBSetObject
        /// </summary>
        public class MIBSetObject
        {
            #region Variable...
            /// <summary>
            /// mResult
            /// </summary>
            protected BrSnmpResult mResult = null;
            #endregion Variable...

            #region Property...

            /// <summary>
            /// OidType
            /// </summary>
            public PredefinedOidType OidType { get; protected set; }

            /// <summary>
            /// MibType
            /// </summary>
            public MIBSetType MibType { get; private set; }

            /// <summary>
            /// Mib
            /// </summary>
            public BrMIB Mib { get; private set; }

            /// <summary>
            /// SetValue
            /// </summary>
            public BrAsn1Node SetValue { get; set; }

            /// <summary>
            /// State
            /// </summary>
            public FunctionState State
            {
                // Maps the stored SNMP state onto FunctionState, so ErrorNoCreation is reported as
                // ErrorTargetNotFound.
                get
                {
                    if (mResult != null)
                    {
                        if (mResult.State == BrSnmpResult.SnmpState.Success)
                            return FunctionState.Success;
                        else if (mResult.State == BrSnmpResult.SnmpState.ErrorSet)
                            return FunctionState.ErrorSet;
                        else if (mResult.State == BrSnmpResult.SnmpState.ErrorNoCreation)
                            return FunctionState.ErrorTargetNotFound;
                    }

                    // Reached when no result is stored (before EndSet, after InitializeSet, or
                    // after EndSet got null) or when the stored state is not one of the three
                    // mapped ones.
                    return FunctionState.ErrorConnection;
                }
            }
            #endregion Property...

            #region Constructor...
            /// <summary>
            /// MIBSetObject
            /// </summary>
            internal MIBSetObject(MIBSetType m, String o)
            {
                // A scalar OID gets its instance suffix, so "1.3.6.1.2.1.1.6" becomes
                // "1.3.6.1.2.1.1.6.0"; a table entry OID is used exactly as given.
                MibType = m;
                if (MibType == MIBSetType.TableEntry)
                    Mib = new BrMIB(o);
                else
                    Mib = new BrMIB(o + ".0");
            }
            #endregion Constructor...

            #region Implementation...
            /// <summary>
            /// InitializeSet
            /// </summary>
            internal virtual void InitializeSet()
            {
                // Virtual entry point that delegates to the protected hook, so subclasses can
                // override either level.
                InitializeSetImplementation();
            }

            /// <summary>
            /// EndSet
            /// </summary>
            internal virtual bool EndSet(BrSnmpResult result)
            {
                // Returns whether a result was accepted and stored.
                return EndSetImplementation(result);
            }

            /// <summary>
            /// InitializeSetImplementation
            /// </summary>
            protected virtual void InitializeSetImplementation()
            {
                // Clears any earlier result, so State reads ErrorConnection until a new result
                // arrives.
                mResult = null;
            }

            /// <summary>
            /// EndSetImplementation
            /// </summary>
            protected virtual bool EndSetImplementation(BrSnmpResult result)
            {
                // A null result is not stored and false is returned, so the object keeps whatever
                // result it held before.
                if (result != null)
                {
                    mResult = result;
                    return true;
                }
                return false;
            }
            #endregion Implementation...

            #region Method...
            /// <summary>
            /// IsEvaluated
            /// </summary>
            public Boolean IsEvaluated()
            {
                if (mResult != null)
                {
                    // True exactly when State is not ErrorConnection, because the same three
                    // states are checked here.
                    if ((mResult.State == BrSnmpResult.SnmpState.Success) ||
                        (mResult.State == BrSnmpResult.SnmpState.ErrorSet) ||
                        (mResult.State == BrSnmpResult.SnmpState.ErrorNoCreation))
                    {
                        return true;
                    }
                }
                return false;
            }
            #endregion Method...
        }

        public class StringMIBSetObject : MIBSetObject
        {
            public StringMIBSetObject(MIBSetType mibType, String oid, String value)
                : base(mibType, oid)
            {
                // Strings are encoded with the Japanese character set; the byte-array overload
                // below keeps the bytes unchanged.
                SetValue = new BrAsn1OctetString(value, BrCharacterSet.Japanese);
            }

            public StringMIBSetObject(MIBSetType mibType,String oid, byte[] value)
                :base(mibType, oid)
            {
                SetValue = new BrAsn1OctetString(value);
            }
        }

        public class IntegerMIBSetObject : MIBSetObject
        {
            public const int INVALID_INT = int.MaxValue;

            public IntegerMIBSetObject(MIBSetType m, String o, int value)
                : base(m, o)
            {
                // Wraps the value as an ASN.1 INTEGER for the set request.
                SetValue = new BrAsn1Integer(value);
            }
        }
        #endregion Class...

        /// <summary>
        /// Scalar date object; the caller must supply the already encoded date bytes, which are
        /// sent as given.
        /// </summary>
        public class OID_BrSyncStstemDate : StringMIBSetObject
        {
            public OID_BrSyncStstemDate(byte[] dateTime)
                : base(MIBSetType.Scalar, "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.8.1.6", dateTime)
            {
                // Assigned after the base constructor runs, so it replaces the default tag.
                OidType = PredefinedOidType.OID_BrSyncStstemDate;
            }
        }

        /// <summary>
        /// Standard host resources system date scalar, written from caller-encoded bytes.
        /// </summary>
        public class OID_HrSystemDate : StringMIBSetObject
        {
            public OID_HrSystemDate(byte[] dateTime)
                : base(MIBSetType.Scalar, "1.3.6.1.2.1.25.1.2", dateTime)
            {
                OidType = PredefinedOidType.OID_HrSystemDate;
            }
        }

        /// <summary>
        /// Standard system location scalar; the string overload uses the Japanese encoding and the
        /// byte overload sends raw bytes.
        /// </summary>
        public class OID_Location : StringMIBSetObject
        {
            public OID_Location(String location)
                : base(MIBSetType.Scalar, "1.3.6.1.2.1.1.6", location)
            {
                OidType = PredefinedOidType.OID_Location;
            }

            public OID_Location(byte[] location)
                : base(MIBSetType.Scalar, "1.3.6.1.2.1.1.6", location)
            {
                OidType = PredefinedOidType.OID_Location;
            }
        }

        /// <summary>
        /// Standard system contact scalar, with the same two encoding choices as OID_Location.
        /// </summary>
        public class OID_Contact : StringMIBSetObject
        {
            public OID_Contact(String contact)
                : base(MIBSetType.Scalar, "1.3.6.1.2.1.1.4", contact)
            {
                OidType = PredefinedOidType.OID_Contact;
            }

            public OID_Contact(byte[] contact)
                : base(MIBSetType.Scalar, "1.3.6.1.2.1.1.4", contact)
            {
                OidType = PredefinedOidType.OID_Contact;
            }
        }
    }
}
