using System.Collections.Generic;
using System.Threading.Tasks;

using lorvevia.run.Contracts.Transport;
using lorvevia.run.Intellect.Objects;
using lorvevia.run.Protocol.Impl;

namespace lorvevia.run.Transport
{
    /// <summary>Writes the owner to the cabinet (new or changed); true when the cabinet accepts it.</summary>
    internal class AddOwnerCommand : IAsyncCommand<bool>
    {
        private readonly IServiceDataProvider _provider;
        private readonly Owner _owner;

        internal AddOwnerCommand(IServiceDataProvider provider, Owner owner)
        {
            _provider = provider;
            _owner = owner;
        }

        public async Task<bool> ExecuteAsync()
        {
            return (await _provider.AddOwnerAsync(_owner)).IsSuccess;
        }
    }

    /// <summary>Removes the owner from the cabinet.</summary>
    internal class DelOwnerCommand : IAsyncCommand<bool>
    {
        private readonly IServiceDataProvider _provider;
        private readonly string _id;

        internal DelOwnerCommand(IServiceDataProvider provider, string id)
        {
            _provider = provider;
            _id = id;
        }

        public Task<bool> ExecuteAsync()
        {
            return _provider.DelOwnerAsync(new OwnerParam { Id = _id });
        }
    }

    /// <summary>A user the cabinet cannot take: reports the event (e.g. USER_DUPLICATE_PIN) for the person on the root and fails.</summary>
    internal class ErrorOwnerCommand : IAsyncCommand<bool>
    {
        private readonly string _id;
        private readonly string _error;

        internal ErrorOwnerCommand(string id, string error)
        {
            _id = id;
            _error = error;
        }

        public async Task<bool> ExecuteAsync()
        {
            await Root.Instance.SendMessageAsync(_error, new Dictionary<string, object> { { "person_id", _id } });
            return false;
        }
    }
}
