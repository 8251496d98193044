/*
 * Runs a background loop that keeps one TCP connection open and polls each registered IPollable
 * device over it. Restart cancels any previous loop and starts work, which connects with a
 * two-second timeout. It then walks _pollSync again and again, hands each due device a send
 * function bound to its address, and records when that device may be polled next. doCommandSync
 * writes one framed packet and waits for a reply from the same address, while doBroadcast sets a
 * flag that makes the loop run a blocking discovery pass and report the answering addresses
 * through OnBroadcast. Link loss goes out through OnLinkChanged and each device's ProcessLinkLost,
 * and the loop reconnects until it is cancelled.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace QuadeDor.Protocol {
    internal class Transport {
        internal event EventHandler<LinkArgs> OnLinkChanged;

        /// <summary>
        /// The loop runs a broadcast pass only if a registered device carries this address, and
        /// doCommandBroadcastSync frames its requests to it.
        /// </summary>
        internal const byte BROADCAST_ADDRESS = 0xAB;
        internal event EventHandler<HashSet<byte>> OnBroadcast;

        private CancellationTokenSource _cts;

        //Ключ (словарь) - управляемый объект; отсчет времени опроса устройства должен начинаться со времени регистрации объекта
        private ConcurrentDictionary<IPollable, DateTime> _pollSync;

        /// <summary>
        /// Send function handed to devices: it takes a request packet and completes with the reply,
        /// or with null on timeout, closed stream, error or a reply from another address.
        /// </summary>
        internal delegate Task<Packet> DoCommandAsyncDelegate(Packet request);

        internal Transport() {
            _cts = null;
            _pollSync = new ConcurrentDictionary<IPollable, DateTime>();
        }

        /// <summary>
        /// Writes the packet framed for address, then checks DataAvailable every 10 ms for up to
        /// 2000 ms. The first chunk read (at most 32 bytes) is parsed, and it is returned only if
        /// it decodes and its address matches, so a reply from another device counts as no reply.
        /// </summary>
        private Packet doCommandSync(NetworkStream stream, byte address, Packet packet) {
            try {
                var bytesSend = packet.GetData(address);
                stream.Write(bytesSend, 0, bytesSend.Length);

                var reply = new List<byte>();

                var sTime = DateTime.Now;
                while((DateTime.Now - sTime).TotalMilliseconds < 2000) {
                    if(!stream.DataAvailable) {
                        Thread.Sleep(10);
                        continue;
                    }

                    var buf = new byte[32];
                    var length = stream.Read(buf, 0, buf.Length);

                    // Read returning 0 means the peer closed the connection.
                    if(length == 0) {
                        return null;
                    }

                    var slice = buf.Take(length);
                    reply.AddRange(slice);

                    byte rcvAddress;
                    Packet rcvPacket;

                    return (Packet.TryParse(reply, out rcvPacket, out rcvAddress) && rcvAddress == address) ? rcvPacket : null;
                }
            } catch(Exception ex) {
                // Errors are only traced, and the call ends in null just as a timeout does.
                Trace.WriteLine(string.Format("stx: doCommand ex: {0}", ex.StackTrace));
            }

            return null;
        }


        /// <summary>
        /// Sends the same request to BROADCAST_ADDRESS three times. Each send is followed by a 3000
        /// ms listening window and a 2000 ms pause, so the whole pass blocks the loop for about 15
        /// s. Every frame that parses within a window adds its sender address to the set, and the
        /// buffer is cleared after each one so that consecutive replies parse separately.
        /// </summary>
        private Packet doCommandBroadcastSync(NetworkStream stream, byte address, Packet packet) {
            var reply = new HashSet<byte>();
            try {
                var bytesSend = packet.GetData(BROADCAST_ADDRESS);
                for(var i = 0; i < 3; i++) {
                    stream.Write(bytesSend, 0, bytesSend.Length);

                    var buff = new List<byte>();

                    var sTime = DateTime.Now;
                    while((DateTime.Now - sTime).TotalMilliseconds < 3000) {
                        if(!stream.DataAvailable) {
                            Thread.Sleep(100);
                            continue;
                        }

                        var buf = new byte[32];
                        var length = stream.Read(buf, 0, buf.Length);
                        var slice = buf.Take(length);

                        buff.AddRange(slice);
                        Packet rcvPacket;
                        byte rcvAddress;
                        if(Packet.TryParse(buff, out rcvPacket, out rcvAddress)) {
                            reply.Add(rcvAddress);
                            buff.Clear();
                        }
                    }

                    Thread.Sleep(2000);
                }
            } catch(Exception ex) {
                Trace.WriteLine(string.Format("stx: doBroadcastCommand ex: {0}", ex.StackTrace));
            }
            // Raised even after an error, with whatever addresses were collected, possibly none.
            OnBroadcast?.Invoke(this, reply);
            return new Packet(Commands.INFO_4_5);
        }

        /// <summary>
        /// Set by doBroadcast and cleared by the work loop after its next pass, whether or not a
        /// broadcast actually ran.
        /// </summary>
        private bool _doBroadcast;

        internal void doBroadcast() {
            _doBroadcast = true;
        }

        internal void AddDevice(IPollable device) {
            if(device == null) {
                return;
            }
            // Marking the device as last polled five seconds ago makes it due on the next pass,
            // because the poll interval is at most 1000 ms. TryAdd leaves the timing of an already
            // registered device unchanged.
            _pollSync.TryAdd(device, DateTime.Now.AddSeconds(-5));
        }

        internal void RemoveDevice(IPollable device) {
            if(device == null) {
                return;
            }
            DateTime value;
            _pollSync.TryRemove(device, out value);
        }

        /// <summary>
        /// Stop first cancels the previous loop. Because work is async void, this returns as soon
        /// as the new loop reaches its first await, and the old loop may finish its current
        /// exchange before it sees the cancellation.
        /// </summary>
        internal void Restart(IPAddress ip, ushort port) {
            Stop();

            _cts = new CancellationTokenSource();
            work(ip, port, 500, _cts.Token); // по умолчанию 500 мс
        }

        internal void Stop() {
            if(_cts != null) {
                _cts.Cancel();
                _cts = null;
            }
        }

        /// <summary>
        /// The outer loop makes one TcpClient per connection attempt, and the inner loop runs
        /// polling passes over that connection. The inner loop is left to reconnect when the socket
        /// drops or when every device polled in a pass failed; cancellation leaves both loops.
        /// </summary>
        private async void work(IPAddress ip, ushort port, int pollTimeOut, CancellationToken token) {
            // The poll interval is clamped to 100..1000 ms: Restart's 500 stays 500, while 50
            // would become 100.
            var timeout = (double)pollTimeOut;
            if(timeout < 100.0) {
                timeout = 100.0;
            } else if(timeout > 1000.0) {
                timeout = 1000.0;
            }

            var firstTry = true;
            var firstTryError = true;
            while(!token.IsCancellationRequested) {
                try {
                    using(var client = new TcpClient()) {
                        client.LingerState.Enabled = false;
                        var timeoutTask = Task.Delay(2000, token);

                        // Races ConnectAsync against a 2000 ms delay. Awaiting the winner rethrows
                        // a connect failure as SocketException or a cancelled delay as
                        // OperationCanceledException, and the handlers below turn those into link
                        // events.
                        var completedTask = await Task.WhenAny(client.ConnectAsync(ip, port), timeoutTask);
                        await completedTask;

                        if(timeoutTask.IsCompleted) { //превышен таймаут - новая попытка соединения
                            // Only the first timeout is reported; firstTry is never set back, so
                            // later timeouts reconnect silently.
                            if(firstTry) {
                                OnLinkChanged.Raise(this, new LinkArgs(false, "Connection timeout"));
                                firstTry = false;
                                foreach(var pair in _pollSync) {
                                    pair.Key.ProcessLinkLost();
                                }
                            }
                            client.Close();
                            continue;
                        }

                        client.ReceiveTimeout = 2000;

                        var stream = client.GetStream();
                        stream.ReadTimeout = 2000;

                        // Each exchange runs on the thread pool so the blocking read loop doesn't
                        // hold this loop's thread. Exchanges still run one at a time, because
                        // every Poll is awaited before the next starts.
                        Func<byte, Packet, Task<Packet>> doCommand = async (a, p) => {
                            return await Task.Run(() => doCommandSync(stream, a, p));
                        };

                        while(!token.IsCancellationRequested) {
                            var triedToPoll = 0;
                            var failedToPoll = 0;
                            // Enumerating a ConcurrentDictionary tolerates AddDevice and
                            // RemoveDevice calls from other threads during the pass.
                            foreach(var pollablePair in _pollSync) {
                                if(!pollablePair.Key.Address.HasValue) { //если опрос объекта выключен, то и не опрашиваем его
                                    continue;
                                }

                                var tNow = DateTime.Now;
                                // The stored time is what the interval counts from. With 500 ms, a
                                // success makes the device due again 500 ms later, while a failure
                                // stores now plus 5 s, so it waits about 5.5 s.
                                if((tNow - pollablePair.Value).TotalMilliseconds > timeout) {
                                    triedToPoll++;
                                    // The closure binds the device's current address, so the
                                    // delegate handed to Poll needs only the packet.
                                    var success = await pollablePair.Key.Poll(p => doCommand(pollablePair.Key.Address.Value, p));
                                    // TryUpdate writes only if the entry still holds the value
                                    // read in this pass, so a device removed meanwhile is not put
                                    // back.
                                    _pollSync.TryUpdate(pollablePair.Key, DateTime.Now.AddSeconds(success ? 0 : 5), pollablePair.Value);

                                    if(!success) {
                                        failedToPoll++;
                                    }
                                }

                                if(token.IsCancellationRequested) {
                                    break;
                                }
                            }

                            if(_doBroadcast) {
                                // FirstOrDefault with no match yields a default pair whose Key is
                                // null, so the broadcast runs only if some registered device uses
                                // BROADCAST_ADDRESS.
                                if(_pollSync.FirstOrDefault(f => f.Key.Address == BROADCAST_ADDRESS).Key != null) {
                                    doCommandBroadcastSync(stream, BROADCAST_ADDRESS, new Packet(Commands.INFO_4_5));
                                }
                                _doBroadcast = false;
                            }

                            // Reconnect only when something was polled and all of it failed: 3
                            // tried with 3 failed reconnects, while 3 tried with 2 failed keeps
                            // the link.
                            var shouldReconnect = triedToPoll>0
                                                  && triedToPoll == failedToPoll;

                            if(!client.Connected || shouldReconnect || !stream.CanRead || !stream.CanWrite) {
                                break;
                            } else {
                                // No device was due, so the loop waits 50 ms instead of spinning.
                                if(triedToPoll == 0) {
                                    await Task.Delay(50, token);
                                }
                                // A healthy pass re-arms the reporting of the next
                                // SocketException.
                                firstTryError = true;
                            }
                        }
                    }
                } catch(SocketException ex) {
                    // A socket error is reported, and devices are told of link loss, once per run
                    // of failures; the outer loop then reconnects straight away.
                    if(firstTryError) {
                        OnLinkChanged.Raise(this, new LinkArgs(false, ex.Message));
                        firstTryError = false;
                        foreach(var pair in _pollSync) {
                            pair.Key.ProcessLinkLost();
                        }
                    }
                } catch(OperationCanceledException) {
                    // Cancellation arrives here through Task.Delay or the connect race, and the
                    // loop ends after reporting the link as down.
                    OnLinkChanged.Raise(this, new LinkArgs(false, "Canceled"));
                    break;
                }
            }
        }
    }
}
