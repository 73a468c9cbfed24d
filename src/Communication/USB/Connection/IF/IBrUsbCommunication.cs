/*
 * Disposable USB channel with open and close state that sends PJL text and receives data. Open and
 * SendPjl report a BrCommunicationResult.
 */
using System;

namespace Norvirex.AppDevKit.Query2.Communication.USB.Connection.IF
{
    public interface IBrUsbCommunication : IDisposable
    {
        bool IsOpened { get; }
        BrCommunicationResult Open();

        void Close();

        BrCommunicationResult SendPjl(string pjl);

        BrCommunicationReceiveResult ReceiveData();
    }
}
