// Stands in for the dralaria.* device-controller contracts that 016 calls (units, actions, progress, the data bus)
// and the framework's own driver context and factory.
using System.Threading.Channels;
using Microsoft.Extensions.DependencyInjection;

namespace dralaria.primitives.poco.interfaces
{
    /// <summary>What a device plug-in puts on the data bus: events, states, unit status.</summary>
    public interface IAcfaModel
    {
        string Uid { get; }
    }

    public interface IMessage
    {
        ISettings Settings { get; }
        DateTime WasCreated { get; }
        string Description { get; }
    }
}

namespace dralaria.primitives.poco
{
    using dralaria.primitives.poco.interfaces;

    /// <summary>Settings over a dictionary (a nested level of a message's $-separated params).</summary>
    public sealed class DictionarySettings(IDictionary<string, object> values) : ISettings
    {
        public IEnumerable<string> Names => values.Keys;
        public object? this[string name] => values.TryGetValue(name, out var v) ? v : null;
        internal void Set(string name, object value) => values[name] = value;
    }

    public static class SettingsExtension
    {
        public static ISettings CreateSettings(IDictionary<string, object> values) => new DictionarySettings(values);

        /// <summary>Sets a value on a message or on dictionary settings.</summary>
        public static void Set(this ISettings settings, string name, object value)
        {
            if (settings is ITV.Misc.Msg msg) msg.SetParam(name, value);
            else if (settings is DictionarySettings d) d.Set(name, value);
            else throw new NotSupportedException(settings.GetType().Name);
        }
    }

    /// <summary>An action message for a unit: the unit's uid, the action and its settings.</summary>
    public sealed record UnitMessage(string Uid, string Action, ISettings Settings, DateTime WasCreated, string Description) : IMessage;
}

namespace dralaria.boilerplate.data.enumeration
{
    public enum DataError { Ok, success = Ok, internal_error, not_applicable }
}

namespace dralaria.primitives.dto.meta
{
    public record struct UnitAction(string Id, string Name);

    public class UnitProperty
    {
        public string Id { get; set; } = "";
        public string Name { get; set; } = "";
        public string Type { get; set; } = "";
        public object? Value { get; set; }
    }

    /// <summary>A unit of a device tree: its uid, kind, actions, properties and child units.</summary>
    public record Unit
    {
        public string Uid { get; set; } = "";
        public string Type { get; set; } = "";
        public string InternalType { get; set; } = "";
        public string LocalizedInternalType { get; set; } = "";
        public string DisplayName { get; set; } = "";
        public UnitAction[] Actions { get; set; } = [];
        public UnitProperty[] Properties { get; set; } = [];
        public Unit[] Units { get; set; } = [];
    }
}

namespace dralaria.primitives.dto
{
    using dralaria.boilerplate.data.enumeration;

    public record Progression(float Percentage, DataError Error)
    {
        public override string ToString() => $"{Percentage}%";
    }

    public record ConfigProgress(float Percent, string Error);
}

namespace dralaria.primitives.service.interfaces
{
    using dralaria.primitives.dto.meta;
    using dralaria.primitives.poco.interfaces;

    /// <summary>A device plug-in's controller of its units; Owner is the core object type of the driver it serves.</summary>
    public interface IDeviceController
    {
        string AsmName { get; }
        string Owner { get; }
        string Brand { get; }
        string Model { get; }
        bool Contains(string uid);
        Task<Unit> GetElement(string uid, CancellationToken token = default);
        Task<IMessage> PerformAction(IMessage action);
        Task Activate(string uid, IDataBus<IAcfaModel> bus, ISettings settings, CancellationToken token);
        Task PostInitialize(string uid, CancellationToken token);
        Task CreateUnits(string parentUid, IEnumerable<Unit> units, CancellationToken token);
        Task ApplySettings(string uid, ISettings settings, CancellationToken token);
        Task DeleteUnit(string uid, CancellationToken token);
        IAsyncEnumerable<(string ParentUid, Unit Unit)> DownloadConfiguration(string uid, CancellationToken token);
        IAsyncEnumerable<dralaria.primitives.dto.ConfigProgress> UploadConfiguration(string uid, CancellationToken token);
    }

    public interface IDriverContext
    {
        /// <summary>The controller that holds the unit.</summary>
        IDeviceController? GetDeviceController(string uid);
        /// <summary>The controller serving the driver object type.</summary>
        IDeviceController? GetDeviceControllerByOwner(string owner);
        T GetService<T>();
    }

    /// <summary>Builds action messages, units and data buses.</summary>
    public interface IFactory
    {
        IMessage CreateAction(string uid, string action, IEnumerable<KeyValuePair<string, string>> settings);
        Unit CreateUnit(string driver, string uid, string name, string type, ISettings settings);
        IDataBus<T> CreateDataBus<T>();
    }

    /// <summary>What device plug-ins write (events, states) and the module reads.</summary>
    public interface IDataBus<T>
    {
        ValueTask Write(T item, CancellationToken token = default);
        IAsyncEnumerable<T> ReadAll(CancellationToken token);
    }

    /// <summary>The framework's driver context: controllers and services from the container.</summary>
    public sealed class DriverContext(IServiceProvider services) : IDriverContext
    {
        IEnumerable<IDeviceController> controllers => services.GetServices<IDeviceController>();
        public IDeviceController? GetDeviceController(string uid) => controllers.FirstOrDefault(c => c.Contains(uid));
        public IDeviceController? GetDeviceControllerByOwner(string owner) => controllers.FirstOrDefault(c => c.Owner == owner);
        public T GetService<T>() => services.GetService<T>()!;
    }

    /// <summary>The framework's factory: an action message carries the uid and the incoming params; a unit takes its settings (and the core object type/id of its message) as properties.</summary>
    public sealed class Factory : IFactory
    {
        public IMessage CreateAction(string uid, string action, IEnumerable<KeyValuePair<string, string>> settings)
        {
            var values = settings.ToDictionary(x => x.Key, x => (object)x.Value);
            values["uid"] = uid;
            return new dralaria.primitives.poco.UnitMessage(uid, action, dralaria.primitives.poco.SettingsExtension.CreateSettings(values), DateTime.Now, "");
        }

        public Unit CreateUnit(string driver, string uid, string name, string type, ISettings settings) => new()
        {
            Uid = uid, Type = type, InternalType = type, LocalizedInternalType = type, DisplayName = name,
            Properties = settings.Names.Select(n => new UnitProperty { Id = n, Name = n, Value = settings[n] })
                .Concat(settings is ITV.Misc.Msg m ? [new() { Id = "objtype", Name = "objtype", Value = m.SourceType }, new() { Id = "objid", Name = "objid", Value = m.SourceId }] : []).ToArray()
        };

        public IDataBus<T> CreateDataBus<T>() => new DataBus<T>();

        private sealed class DataBus<T> : IDataBus<T>
        {
            private readonly Channel<T> _channel = Channel.CreateUnbounded<T>();
            public ValueTask Write(T item, CancellationToken token) => _channel.Writer.WriteAsync(item, token);
            public IAsyncEnumerable<T> ReadAll(CancellationToken token) => _channel.Reader.ReadAllAsync(token);
        }
    }
}

namespace dralaria.boilerplate.data.service
{
    using dralaria.boilerplate.data.enumeration;
    using dralaria.primitives.dto;

    /// <summary>A card/biometric reader opened for a reader session.</summary>
    public interface IControlReader
    {
        AxServicePEXT.ReaderOptions Options { get; }
    }

    /// <summary>Takes ACS data into a device: one change (old, new; null for create/delete) or a full upload.</summary>
    public interface IDataConsumer
    {
        Task<DataError> Update(object? oldObj, object? newObj, CancellationToken token);
        IAsyncEnumerable<Progression> Upload(CancellationToken token);
    }

    /// <summary>A device plug-in's data factory, picked by the assembly name of its controller.</summary>
    public interface IFactoryDataProcessor
    {
        string AsmName { get; }
        IControlReader CreateControlReader(string uid);
        IDataConsumer? CreateConsumer(string uid);
        /// <summary>The device's own data of type T, or null when the device keeps none.</summary>
        IDataProvider<T>? CreateDataProvider<T>(string uid);
    }

    public enum VerificationResult { Allowed, Denied, Timeout }

    public record VerificationRequest<TIdentifier, TStateObject>
    {
        public string UnitUid { get; init; } = "";
        public string RequestId { get; init; } = "";
        public TIdentifier Identifier { get; init; } = default!;
        public string PersonUid { get; init; } = "";
        public TStateObject StateObject { get; init; } = default!;
        /// <summary>Milliseconds.</summary>
        public int Timeout { get; init; }
    }

    public record VerificationResponse<TIdentifier, TStateObject>
    {
        public string UnitUid { get; init; } = "";
        public string RequestId { get; init; } = "";
        public TIdentifier Identifier { get; init; } = default!;
        public string PersonUid { get; init; } = "";
        public TStateObject StateObject { get; init; } = default!;
        public VerificationResult VerificationResult { get; init; }
    }

    /// <summary>What a device plug-in calls to have the core confirm a person at a unit.</summary>
    public interface IVerificationLogic
    {
        ValueTask<VerificationResponse<TIdentifier, TStateObject>> SendRequest<TIdentifier, TStateObject>(VerificationRequest<TIdentifier, TStateObject> request, CancellationToken token)
            where TIdentifier : dralaria.boilerplate.data.model.IIdentifier;
    }

    /// <summary>Reads a kind of ACS data (persons, levels, ...).</summary>
    public interface IDataProvider<T>
    {
        ValueTask<T> Get(string uid, CancellationToken token);
        IAsyncEnumerable<T> GetAll(CancellationToken token);
        ValueTask<T> Find(T probe, CancellationToken token);
        IAsyncEnumerable<T> FindAll(T probe, CancellationToken token);
        IAsyncEnumerable<T> FindAll(T[] probe, CancellationToken token);
        IAsyncEnumerable<dralaria.boilerplate.data.model.PagedResponse<T>> GetAllPaged(CancellationToken token);
        IAsyncEnumerable<dralaria.boilerplate.data.model.PagedResponse<T>> FindAllPaged(T probe, CancellationToken token);
        IAsyncEnumerable<dralaria.boilerplate.data.model.PagedResponse<T>> FindAllPaged(T[] probe, CancellationToken token);
    }

    /// <summary>A device plug-in told of data imported from its device into the core.</summary>
    public interface IImportedDataListener<T>
    {
        string AsmName { get; }
        void OnNext(T value);
    }
}

namespace dralaria.primitives.poco.interfaces.messages
{
    using dralaria.primitives.poco.interfaces;

    public interface IEvent : IAcfaModel
    {
        string Id { get; }
        ISettings Settings { get; }
        DateTime WasOccurred { get; }
        DateTime WasCreated { get; }
        string ModelUID { get; }
        string Description { get; }
    }

    public interface IEvents : IAcfaModel
    {
        IEnumerable<IEvent> EventCollection { get; }
    }

    public interface IState : IAcfaModel
    {
        string State { get; }
        bool IsActive { get; }
    }

    public interface IStates : IAcfaModel
    {
        IEnumerable<IState> StatesCollection { get; }
    }

    public interface IUnitStatus : IAcfaModel
    {
        bool? IsActive { get; }
    }
}
