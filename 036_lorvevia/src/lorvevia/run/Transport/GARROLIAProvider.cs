/*
 * Talks to the cabinet's SOAP service through QKEY_ServiceSoapClient. SetAddress builds the
 * client, CheckConnection then opens a session, and every later call passes through send, which
 * adds the session parameters and CRC, and then through call, which turns the XML answer into a
 * Result. Password is read on every call and is part of every CRC. _session keeps its value until
 * CheckConnection runs again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;

using lorvevia.GARROLIA;
using lorvevia.run.Contracts.Protocol;
using lorvevia.run.Contracts.Transport;
using lorvevia.run.Protocol;
using lorvevia.run.Protocol.Impl;

namespace lorvevia.run.Transport
{
    /// <summary>
    /// The cabinet's QKEY web service at "ip:port" (http://ip:port/QKEY_Service.asmx). Every call
    /// carries the session got by CheckConnection (ParamXML &lt;PARAMETERS SESSION_ID=".."/&gt;) and
    /// ParamCRC, the CRC of DataXML + ParamXML + password. An answer with a bad CRC raises
    /// InvalidCrcException, an expired session a CommunicationException (the caller reconnects).
    /// The client's synchronous operations run on the thread pool (Mono's WCF has no Task-based operations).
    /// </summary>
    public class GARROLIAProvider : IServiceDataProvider
    {
        private readonly ISerializer _serializer;
        private readonly ICrcCalculator _crc;
        private readonly string _id;
        private QKEY_ServiceSoapClient _client;
        private string _session;

        public GARROLIAProvider(ISerializer serializer, ICrcCalculator crc, string id)
        {
            _serializer = serializer;
            _crc = crc;
            _id = id;
        }

        public string Password { get; set; }

        public bool SetAddress(string address)
        {
            Uri uri;
            // If the text does not form an absolute URI, the method returns false and the previous
            // client stays in place.
            if (!Uri.TryCreate(string.Format("http://{0}/QKEY_Service.asmx", address), UriKind.Absolute, out uri) || uri.Port <= 0)
                return false;
            // The binding accepts replies up to int.MaxValue bytes instead of its smaller default.
            _client = new QKEY_ServiceSoapClient(new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue }, new EndpointAddress(uri));
            return true;
        }

        public async Task<bool> CheckConnection()
        {
            // The version is used only for the log line. The session is stored even when it is
            // empty, in which case the method returns false.
            string version = await Task.Run(() => _client.GetVersion());
            _session = await Task.Run(() => _client.StartSession());
            CSharpRunUtils.Logging.Info("[{0}] cabinet {1}, version {2}, session {3}", _id, _client.Endpoint.Address, version, _session);
            return !string.IsNullOrEmpty(_session);
        }

        private async Task<string> send(Func<string, string, uint, string> operation, string data)
        {
            // Example: session "abc" gives <PARAMETERS SESSION_ID="abc" />; before CheckConnection
            // the attribute is empty.
            string param = new XElement("PARAMETERS", new XAttribute("SESSION_ID", _session ?? string.Empty)).ToString();
            // A null data or Password joins as an empty string, so for the list calls the CRC
            // covers only param + Password.
            uint crc = _crc.Calculate(Encoding.UTF8.GetBytes(data + param + Password));
            return await Task.Run(() => operation(data, param, crc));
        }

        private async Task<Result<T>> call<T>(Func<string, string, uint, string> operation, string data = null)
        {
            // Any other error code, such as one reported by the cabinet, is returned inside the
            // Result for the caller to check.
            Result<T> result = _serializer.Deserialize<T>(await send(operation, data));
            if (result.Error == ErrorType.CrcNotValid)
                throw new InvalidCrcException();
            if (result.Error == ErrorType.SessionExpired)
                throw new CommunicationException("Session expired");
            return result;
        }

        public async Task<IEnumerable<Log>> GetLogListAsync()
        {
            // When Data or its Items is null, for example after an ERROR answer, an empty sequence
            // is returned instead of null.
            return (await call<Logs>((d, p, c) => _client.GetLogList(d, p, c))).Data?.Items ?? new Log[0];
        }

        public async Task<IEnumerable<NamedKey>> GetKeysAsync()
        {
            // d is ignored here, because this operation takes only ParamXML and the CRC, which was
            // computed with empty data.
            return (await call<NamedKeys>((d, p, c) => _client.GetKeyList(p, c))).Data?.Items ?? new NamedKey[0];
        }

        public async Task<IEnumerable<KeyPlace>> GetPlacesStatusAsync()
        {
            return (await call<KeyPlaces>((d, p, c) => _client.GetKeyPlaceStatusList(p, c))).Data?.Items ?? new KeyPlace[0];
        }

        public async Task<IEnumerable<KeyState>> GetKeysStatusAsync()
        {
            return (await call<KeyStates>((d, p, c) => _client.GetKeyStatusList(p, c))).Data?.Items ?? new KeyState[0];
        }

        public Task GetKeyHistroryAsync(string DataXML)
        {
            // Unlike the other calls, this answer is neither deserialized nor checked: CRC and
            // session errors are not raised here, and the text is thrown away.
            return send((d, p, c) => _client.GetKeyHistrory(d, p, c), DataXML);
        }

        /// <summary>Null when the cabinet has no such owner.</summary>
        public async Task<Owner> GetOwnerAsync(OwnerParam param)
        {
            // An ERROR answer also gives null here, because Data stays at its default.
            return (await call<Owner>((d, p, c) => _client.GetOwnerInfo(d, p, c), _serializer.Serialize(param))).Data;
        }

        public async Task<IEnumerable<OwnerInfo>> GetOwnersAsync()
        {
            return (await call<Owners>((d, p, c) => _client.GetOwnerList(p, c))).Data?.Items ?? new OwnerInfo[0];
        }

        public Task<Result<SuccessfulExtr>> AddOwnerAsync(Owner owner)
        {
            // The whole Result is returned so the caller can read both the error and the
            // SUCCESSFUL owner id.
            return call<SuccessfulExtr>((d, p, c) => _client.AddOwner(d, p, c), _serializer.Serialize(owner));
        }

        public async Task<bool> DelOwnerAsync(OwnerParam param)
        {
            // Only the Result's IsSuccess is kept, and the SUCCESSFUL body is dropped.
            return (await call<SuccessfulExtr>((d, p, c) => _client.DelOwner(d, p, c), _serializer.Serialize(param))).IsSuccess;
        }
    }
}
