using Norvirex.AppDevKit.Query2.Communication.Network.Connection.IF;
using System;

namespace Norvirex.AppDevKit.Query2.Communication.Network.Connection.Real
{
    /// <summary>
    /// ソケットクライアントの基底クラス
    /// </summary>
    public abstract class BrSocketClient : IDisposable
    {
        /// <summary>
        /// Connectionクラス
        /// </summary>
        private IBrConnection mConnection = null;

        /// <summary>
        /// Dispose済み判定
        /// </summary>
        private bool mDisposed = false;

        /// <summary>
        /// サーバー側への接続を試行する
        /// </summary>
        /// <param name="hostName">接続するデバイスのホスト名・ IPアドレス文字列</param>
        /// <returns>true:接続成功, false:接続失敗</returns>
        public virtual bool Connect(string hostName)
        {
            // Exceptions from CreateConnection propagate. Only a null result is reported as false.
            mConnection = this.CreateConnection(hostName);
            if (mConnection != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Connection取得
        /// </summary>
        /// <returns>Connectionクラス</returns>
        protected IBrConnection GetConnection()
        {
            // Null before a successful Connect and after Dispose.
            return mConnection;
        }

        /// <summary>
        /// リソースの破棄
        /// 　破棄処理を実行して Dispose済 フラグを変更しておく
        /// </summary>
        public void Dispose()
        {
            // このコンポーネントを破棄する
            this.Dispose(true);

            // 次回のガベージコレクションでこのコンポーネントのデストラクタを実行する必要がないことを指定する
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// リソースの破棄
        /// </summary>
        /// <param name="isDisposing">呼び出し元メソッド情報</param>
        private void Dispose(bool isDisposing)
        {
            // 未Dispose状態かチェックする
            if (!mDisposed)
            {
                // 呼び出し元メソッドのチェック
                if (isDisposing)
                {
                    // マネージドリソースの破棄処理
                    // Connectionクラスのクローズ処理
                    if (mConnection != null)
                    {
                        // Close runs only on the Dispose path, because from the finalizer the
                        // connection may already be finalized. mDisposed turns repeated calls into
                        // no-ops.
                        mConnection.Close();
                        mConnection = null;
                    }
                }

                // Dispose済みを表す値に変更
                mDisposed = true;
            }
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~BrSocketClient()
        {
            // このコンポーネントを破棄する
            Dispose(false);
        }

        /// <summary>
        /// キャンセル
        /// </summary>
        public abstract void Cancel();

        /// <summary>
        /// Connectionクラス生成
        /// </summary>
        /// <param name="hostName">接続するデバイスのホスト名・ IPアドレス文字列</param>
        /// <returns>IBrConnection</returns>
        protected abstract IBrConnection CreateConnection(string hostName);
    }
}
