/*
 * Holds the result of a secure function lock query as a value that cannot change after creation:
 * whether the lock is on, and which of the five printer functions it covers. The constructor is
 * private, so instances come only from the two static factory methods. The constructor copies the
 * function list, so the object never shares the caller's collection.
 */
using System.Collections.Generic;
using System.Linq;

namespace Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.SecureFunctionLockMIB {
    /// <summary>
    /// セキュア機能ロック情報クラスを提供します。
    /// </summary>
    public class SecureFucntionLockInformation {

        /// <summary>
        /// プリンタ機能を表す列挙型を提供します。
        /// </summary>
        public enum FucntionType {
            /// <summary>
            /// 印刷を表します。
            /// </summary>
            Print,
            /// <summary>
            /// スキャンを表します。
            /// </summary>
            Scan,
            /// <summary>
            /// コピーを表します。
            /// </summary>
            Copy,
            /// <summary>
            /// FAX送信を表します。
            /// </summary>
            FaxTx,
            /// <summary>
            /// FAX受信を表します。
            /// </summary>
            FaxRx,
        }

        /// <summary>
        /// セキュア機能ロックの状態を無効にしたオブジェクトを作成します。
        /// </summary>
        /// <returns>生成されたインスタンス</returns>
        public static SecureFucntionLockInformation CreateSecureFunctionLockOff() {
            // The off state always carries an empty function list, because the constructor turns
            // the null passed here into a new list.
            return new SecureFucntionLockInformation(false, null);
        }


        /// <summary>
        /// セキュア機能ロックの状態を有効にしたオブジェクトを作成します。
        /// </summary>
        /// <param name="lockedFunctions">ロック対象機能</param>
        /// <returns>生成されたインスタンス</returns>
        public static SecureFucntionLockInformation CreateSecureFunctionLockOn(IEnumerable<FucntionType> lockedFunctions) {
            return new SecureFucntionLockInformation(true, lockedFunctions);
        }

        private SecureFucntionLockInformation(bool isSecureFucntionLockOn, IEnumerable<FucntionType> lockedFunctions) {
            this.IsSecureFucntionLockOn = isSecureFucntionLockOn;
            // ToList takes a snapshot, so later changes to the caller's sequence do not show here.
            // A null argument gives an empty list, so LockedFunctions is never null.
            this.LockedFunctions = (lockedFunctions?.ToList()) ?? new List<FucntionType>();
        }

        /// <summary>
        /// セキュア機能ロックの状態を取得します。
        /// </summary>
        public bool IsSecureFucntionLockOn {
            get; private set;
        }

        /// <summary>
        /// ロック対象機能を取得します。
        /// </summary>
        public IEnumerable<FucntionType> LockedFunctions {
            get; private set;
        }
    }
}
