// Stands in for the dralaria.* device-controller contracts that 016 calls (units, actions, progress).
namespace dralaria.primitives.poco.interfaces
{
    public interface ISettings
    {
        IEnumerable<string> Names { get; }
        object? this[string name] { get; }
    }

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

namespace dralaria.boilerplate.data.enumeration
{
    public enum DataError { Ok, success = Ok, internal_error, not_applicable }
}

namespace dralaria.primitives.dto
{
    using dralaria.boilerplate.data.enumeration;

    public record struct UnitAction(string Id, string Name);

    public class UnitProperty
    {
        public string Id { get; set; } = "";
        public object? Value { get; set; }
    }

    public class Unit
    {
        public string Uid { get; set; } = "";
        public UnitAction[] Actions { get; set; } = [];
        public List<UnitProperty> Properties { get; set; } = [];
    }

    public record Progression(float Percentage, DataError Error)
    {
        public override string ToString() => $"{Percentage}%";
    }

    public record ConfigProgress(float Percent, string Error);
}

namespace dralaria.primitives.service.interfaces
{
    using dralaria.primitives.dto;
    using dralaria.primitives.poco.interfaces;

    public interface IDeviceController
    {
        string AsmName { get; }
        Task<Unit> GetElement(string uid, CancellationToken token = default);
        Task<IMessage> PerformAction(IMessage action);
    }

    public interface IDriverContext
    {
        IDeviceController? GetDeviceController(string uid);
        T GetService<T>();
    }

    /// <summary>Builds an action message for a unit from the params of the incoming message.</summary>
    public interface IFactory
    {
        IMessage CreateAction(string uid, string action, IEnumerable<KeyValuePair<string, string>> settings);
    }
}

namespace dralaria.boilerplate.data.model
{
    /// <summary>A person's identifier (card, finger, face...).</summary>
    public interface IIdentifier { }
}

namespace dralaria.boilerplate.data.service
{
    /// <summary>A card/biometric reader opened for a reader session.</summary>
    public interface IControlReader
    {
        AxServicePEXT.ReaderOptions Options { get; }
    }

    /// <summary>A device plug-in's data factory, picked by the assembly name of its controller.</summary>
    public interface IFactoryDataProcessor
    {
        string AsmName { get; }
        IControlReader CreateControlReader(string uid);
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
