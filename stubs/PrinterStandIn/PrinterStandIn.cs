// Printer stand-in: a plain program (and a class tests start in-process) that answers SNMP on UDP 161
// and PJL on TCP 9100 from a data file, so the library's code can run without a printer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Norvirex.StandIn
{
    /// <summary>
    /// A stand-in printer on one address: SNMP (UDP 161) and PJL (TCP 9100) answered from a data
    /// file. Values changed by SNMP Set and by "@PJL DEFAULT" are kept in memory until Stop.
    /// </summary>
    public sealed class PrinterStandIn : IDisposable
    {
        /// <summary>
        /// Setting with the address to listen on (default 127.0.0.1).
        /// </summary>
        public const string AddressSetting = "QUERY2_STANDIN_ADDRESS";

        /// <summary>
        /// Setting with the data file (default printer.txt beside the stand-in).
        /// </summary>
        public const string DataSetting = "QUERY2_STANDIN_DATA";

        /// <summary>
        /// SNMP port (UDP).
        /// </summary>
        public const int SnmpPort = 161;

        /// <summary>
        /// PJL port (TCP).
        /// </summary>
        public const int PjlPort = 9100;

        private const string DEFAULT_ADDRESS = "127.0.0.1";
        private const string DEFAULT_DATA = "printer.txt";

        private CancellationTokenSource _stop;
        private Socket _udp;
        private TcpListener _tcp;
        private SnmpResponder _snmp;
        private PjlResponder _pjl;
        private readonly List<Task> _tasks = new List<Task>();

        /// <summary>
        /// A stand-in with the address and data file from the settings.
        /// </summary>
        public PrinterStandIn()
            : this(null, null)
        {
        }

        /// <summary>
        /// A stand-in on the address with the data file.
        /// </summary>
        /// <param name="address">IP address to listen on; null takes QUERY2_STANDIN_ADDRESS, then 127.0.0.1</param>
        /// <param name="dataFile">data file; null takes QUERY2_STANDIN_DATA, then printer.txt. A relative
        /// path that does not exist from the current directory is looked up beside the stand-in.</param>
        public PrinterStandIn(string address, string dataFile)
        {
            Address = address ?? Setting(AddressSetting) ?? DEFAULT_ADDRESS;
            DataFile = ResolveDataFile(dataFile ?? Setting(DataSetting) ?? DEFAULT_DATA);
        }

        /// <summary>
        /// The address listened on.
        /// </summary>
        public string Address { get; }

        /// <summary>
        /// Full path of the data file.
        /// </summary>
        public string DataFile { get; }

        /// <summary>
        /// Reads the data file and starts listening. Throws when a port is taken.
        /// </summary>
        public void Start()
        {
            if (_stop != null)
            {
                throw new InvalidOperationException("The stand-in is already running.");
            }

            PrinterData data = PrinterData.Load(DataFile);
            _snmp = new SnmpResponder(data.Oids);
            _pjl = new PjlResponder(data.Pjl);

            IPAddress address = IPAddress.Parse(Address);
            _stop = new CancellationTokenSource();
            try
            {
                _udp = new Socket(address.AddressFamily, SocketType.Dgram, ProtocolType.Udp);
                _udp.Bind(new IPEndPoint(address, SnmpPort));
                _tcp = new TcpListener(address, PjlPort);
                _tcp.Start();
            }
            catch
            {
                Stop();
                throw;
            }

            CancellationToken token = _stop.Token;
            lock (_tasks)
            {
                _tasks.Add(Task.Run(() => RunSnmpAsync(token)));
                _tasks.Add(Task.Run(() => RunPjlAsync(token)));
            }
        }

        /// <summary>
        /// Stops listening, closes open PJL connections and drops the in-memory changes.
        /// </summary>
        public void Stop()
        {
            if (_stop == null)
            {
                return;
            }

            _stop.Cancel();
            _udp?.Dispose();
            _tcp?.Stop();
            Task[] tasks;
            lock (_tasks)
            {
                tasks = _tasks.ToArray();
                _tasks.Clear();
            }
            try
            {
                Task.WaitAll(tasks, TimeSpan.FromSeconds(5));
            }
            catch (AggregateException)
            {
                // The loops end by cancellation; their exceptions are of no interest here.
            }
            _stop.Dispose();
            _stop = null;
            _udp = null;
            _tcp = null;
        }

        /// <summary>
        /// Same as Stop.
        /// </summary>
        public void Dispose()
        {
            Stop();
        }

        /// <summary>
        /// The value last set with "@PJL DEFAULT name=value" since Start (surrounding quotes removed),
        /// or null. For example GetPjlDefault("DATETIMEOPT") gives "20261213181042+0000" after
        /// "@PJL DEFAULT DATETIMEOPT=\"20261213181042+0000\"".
        /// </summary>
        public string GetPjlDefault(string name)
        {
            return _pjl?.GetDefault(name);
        }

        private static string Setting(string name)
        {
            string value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrWhiteSpace(value) ? null : value.Trim();
        }

        private static string ResolveDataFile(string path)
        {
            if (!Path.IsPathRooted(path) && !File.Exists(path))
            {
                return Path.Combine(Path.GetDirectoryName(typeof(PrinterStandIn).Assembly.Location), path);
            }
            return Path.GetFullPath(path);
        }

        private async Task RunSnmpAsync(CancellationToken token)
        {
            byte[] buffer = new byte[65535];
            EndPoint anyPeer = new IPEndPoint(
                _udp.AddressFamily == AddressFamily.InterNetworkV6 ? IPAddress.IPv6Any : IPAddress.Any, 0);
            while (!token.IsCancellationRequested)
            {
                try
                {
                    SocketReceiveFromResult received = await _udp.ReceiveFromAsync(
                        buffer, SocketFlags.None, anyPeer, token).ConfigureAwait(false);
                    byte[] reply = _snmp.Answer(buffer.AsSpan(0, received.ReceivedBytes).ToArray());
                    if (reply != null)
                    {
                        await _udp.SendToAsync(reply, SocketFlags.None, received.RemoteEndPoint, token)
                            .ConfigureAwait(false);
                    }
                }
                catch (SocketException)
                {
                    // A peer that went away: keep serving the others.
                }
                catch (Exception ex) when (ex is OperationCanceledException || ex is ObjectDisposedException)
                {
                    return;
                }
            }
        }

        private async Task RunPjlAsync(CancellationToken token)
        {
            while (!token.IsCancellationRequested)
            {
                TcpClient client;
                try
                {
                    client = await _tcp.AcceptTcpClientAsync(token).ConfigureAwait(false);
                }
                catch (SocketException)
                {
                    continue;
                }
                catch (Exception ex) when (ex is OperationCanceledException || ex is ObjectDisposedException)
                {
                    return;
                }

                lock (_tasks)
                {
                    _tasks.RemoveAll(task => task.IsCompleted);
                    _tasks.Add(Task.Run(() => ServeClientAsync(client, token)));
                }
            }
        }

        /// <summary>
        /// Answers the commands of one connection until the client closes it.
        /// </summary>
        private async Task ServeClientAsync(TcpClient client, CancellationToken token)
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                StringBuilder received = new StringBuilder();
                byte[] buffer = new byte[4096];
                try
                {
                    while (true)
                    {
                        int count = await stream.ReadAsync(buffer, token).ConfigureAwait(false);
                        if (count == 0)
                        {
                            return;
                        }

                        received.Append(Encoding.Latin1.GetString(buffer, 0, count));
                        foreach (string command in PjlResponder.TakeCommands(received))
                        {
                            byte[] reply = _pjl.Answer(command);
                            if (reply != null)
                            {
                                await stream.WriteAsync(reply, token).ConfigureAwait(false);
                            }
                        }
                    }
                }
                catch (Exception ex) when (ex is IOException || ex is SocketException
                    || ex is OperationCanceledException || ex is ObjectDisposedException)
                {
                    // The client closed the connection, or the stand-in stops.
                }
            }
        }
    }
}
