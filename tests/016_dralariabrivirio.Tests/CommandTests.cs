using AxServicePEXT;
using dralaria.boilerplate.data.service;
using dralaria.brivirio.module.interfaces;
using dralaria.brivirio.module.services.handlers;
using dralaria.brivirio.module.services.validation;
using dralaria.primitives.dto;
using dralaria.primitives.poco.interfaces;
using dralaria.primitives.service.interfaces;
using ITV.Misc;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

public record Card : dralaria.boilerplate.data.model.IIdentifier;

public class CommandTests : IDriverContext, IDeviceController, IFactory, IContextBRIVIRIO, IMessage, ISettings, IFactoryDataProcessor, IControlReader
{
    readonly System.Collections.Concurrent.BlockingCollection<Msg> _sent = new();
    Exception? _fail;
    string _uid = "";

    public string AsmName => "bd";
    public T GetService<T>() => (T)(object)new IFactoryDataProcessor[] { this };
    public IControlReader CreateControlReader(string uid) => this;
    public ReaderOptions Options => ReaderOptions.Card | ReaderOptions.Finger;
    public IDeviceController? GetDeviceController(string uid) => uid == "d1" ? this : null;
    public Task<Unit> GetElement(string uid, CancellationToken token) => Task.FromResult(new Unit { Uid = uid, Actions = [new("OPEN", "open")], Properties = [new() { Id = "objid", Value = 5 }, new() { Id = "objtype", Value = "READER" }] });
    public Task<IMessage> PerformAction(IMessage action) => _fail != null ? throw _fail : Task.FromResult(action);
    public IMessage CreateAction(string uid, string action, IEnumerable<KeyValuePair<string, string>> settings) { _uid = uid; return this; }
    public ValueTask Send(Msg msg) { _sent.Add(msg); return ValueTask.CompletedTask; }
    public ValueTask<Msg> Push(Msg msg, Predicate<Msg> predicate, CancellationToken token) => throw new NotSupportedException();
    public ISettings Settings => this;
    public DateTime WasCreated => new(2026, 12, 13, 10, 20, 30, DateTimeKind.Local);
    public string Description => "done";
    public IEnumerable<string> Names => ["uid"];
    public object? this[string name] => _uid;

    Msg next() => _sent.TryTake(out var m, 2000) ? m : null!;
    static IStringLocalizer<T> loc<T>() => new StringLocalizer<T>(new ResourceManagerStringLocalizerFactory(Microsoft.Extensions.Options.Options.Create(new LocalizationOptions()), NullLoggerFactory.Instance));

    Msg run(string action)
    {
        var svc = new BrivirioCommandService(NullLogger<BrivirioCommandService>.Instance, null!, this, this, new MsgValidator());
        svc.Handle(this, new Msg("DOOR", "7", action, "uid<d1>"), CancellationToken.None).AsTask().Wait();
        return next();
    }

    [Fact]
    public void ListedActionIsPerformedAndResultSentBack()
    {
        Assert.Equal("DOOR|7|SYS_INFO|uid<d1>,date<13-12-26>,time<10:20:30>,param0<done>", run("OPEN").ToString());
    }

    [Fact]
    public void FailedActionSendsErrorOnOneLine()
    {
        _fail = new Exception(" jammed" + Environment.NewLine + "lock ");
        Assert.Equal("DOOR|7|ERROR|param0<jammed lock>", run("OPEN").ToString());
    }

    [Theory]
    [InlineData("CLOSE")]
    [InlineData("INIT")]
    [InlineData("SETUP_PERSON")]
    public void UnlistedOrConfigActionsSendNothing(string action)
    {
        Assert.Null(run(action));
    }

    [Fact]
    public void ReaderSessionAnswersGetOptions()
    {
        var cr = new BrivirioCR(NullLogger<BrivirioCR>.Instance, null!, this);
        var g = Guid.NewGuid();
        cr.Handle(this, new Msg("READER", "3", "PEXT_RUN_REACT", $"pext_session_guid<{g}>,pext_action<PEXT_SESSION_STARTED>,pext_src_type<OPER>,pext_src_id<1>,uid<d1>"), default);
        cr.Handle(this, new Msg("READER", "3", "PEXT_RUN_REACT", $"pext_session_guid<{g}>,pext_action<GET_OPTIONS>"), default);
        Assert.Equal($"READER|3|PEXT_RUN_EVENT|pext_action<SUPPORTED>,pext_session_guid<{g}>,pext_src_id<1>,pext_src_type<OPER>,supported_types<3>", next().ToString());
    }

    [Theory]
    [InlineData("VERIFICATION_ALLOWED", 5000, VerificationResult.Allowed)]
    [InlineData(null, 300, VerificationResult.Timeout)]
    public async Task VerificationRequestWaitsForTheCoreAnswer(string? answer, int timeout, VerificationResult expected)
    {
        var v = new BrivirioVerification(NullLogger<BrivirioVerification>.Instance, loc<BrivirioVerification>(), this);
        _ = v.ProcessEvents(this, CancellationToken.None);
        var reply = v.SendRequest(new VerificationRequest<Card, int> { UnitUid = "d1", RequestId = "r1", PersonUid = "p1", Timeout = timeout }, CancellationToken.None);
        Assert.Equal("READER|5|SYS_INFO|param0<verification_request>", next().ToString());
        Assert.Equal($"READER|5|VERIFICATION_REQUEST|request_id<r1>,timeout<{(timeout > 1000 ? timeout - 1000 : timeout)}>,person_uid<p1>", next().ToString());
        if (answer != null) await v.Handle(this, new Msg("READER", "5", answer, "uid<d1>"), CancellationToken.None);
        Assert.Equal(expected, (await reply).VerificationResult);
        Assert.Equal(answer == null ? "READER|5|SYS_INFO|param0<verification_timeout>" : "READER|5|SYS_INFO|param0<verification_allowed>", next().ToString());
    }
}
