using System;

namespace Norvirex.AppDevKit.Query2.LibraryInterface
{
    /// <summary>
    /// Constant values that are specified when the operation is finished.
    /// Before implementing these APIs, please refer to the QueryToolDeviceSDK SDK Programing Guide.
    /// </summary>
    public enum QueryState
    {
        /// <summary>
        /// Process is ended successfully.
        /// </summary>
        Success = 0,

        /// <summary>
        /// Process is ended with an error except Invalid Parameter.
        /// </summary>
        ErrorOthers = 1,

        /// <summary>
        /// Process is ended with an error because the model doesn't support the action. 
        /// To realize the 'UnSupported' state, the MFP must notify QueryToolDeviceSDK.dll of the error code. 
        /// The error code which means 'UnSupported' depends on the OS.
        /// </summary>
        ErrorUnavaliableFunction = 2,

        /// <summary>
        /// Process is ended with an Invalid Parameter error. 
        /// A third party application must confirm the parameters before using them.
        /// </summary>
        ErrorInvalidParam = 3,

        /// <summary>
        /// Process is ended with a communication error because another application
        /// is using the same device at the moment.
        /// Please retry the process after a little while.
        /// </summary>
        OtherAppliConnection = 4,

        /// <summary>
        /// Process is ended with a communication error because the AppSocket port
        /// which is defined by HIS Server Memory(VID-, PID-specific) has a problem.
        /// The problem can be one or more of the following:
        /// 1.Another application is using the AppSocket port.
        /// 2.The AppSocket port is in use because MFP is connected to a third-party application.
        /// 3.The AppSocket port is in use because the device front LCD is occupied by 
        ///   some process even though there is nobody who is communicating as applications.
        /// </summary>
        ErrorBridgeHasProblem = 5,
    }  
}
