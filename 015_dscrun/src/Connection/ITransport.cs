/*
 * Contract for a named byte channel that can be created, renamed, opened, closed and written to,
 * and that reports received text, finished sends, errors and state changes through events.
 */
using System;
namespace dsc.run.Connection {
    internal interface ITransport {
        event Action<string> ReceivedNewData;

        event Action SendCompleted;

        event Action<string> Error;

        event Action<string> Opened;

        event Action<string> Closed;

        bool Open();

        bool Close();

        void Create(string name);

        bool Change(string name);

        void Send(byte[] message);
    }
}
