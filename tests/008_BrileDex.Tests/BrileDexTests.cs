/*
 * Drives the BrileDex sync driver through a Root object and checks the messages its
 * CollectingSender caught. Db builds a SQLite file, a registry of the test's own and image folders
 * once per run, and Driver builds a fresh Root for each test. MariaDb starts a MariaDB server once
 * for its test class and seeds it with the same rows through Db.Seed, so both back ends must give
 * the same results. The whole assembly runs tests one at a time, since they share the Db folder
 * and the parser returned by SprParser.Get().
 */
using System;
using System.Data.Common;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using BrileDex;
using ITV.Misc;
using MySql.Data.MySqlClient;
using SharpUtils;
using Tests.Shared;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The BrileDex data the tests sync from: Ana in two versions (the later counts), Bruno inactive, Carla deleted.
static class Db
{
    /// <summary>
    /// A fresh folder per run, so runs never see each other's files.
    /// </summary>
    internal static readonly string Dir = Path.Combine(Path.GetTempPath(), "brile-" + Guid.NewGuid().ToString("N"));
    internal static readonly string File = Path.Combine(Dir, "bd.db");

    static Db()
    {
        // HKLM\SOFTWARE\ITV\Intellect\InstallPath, which SyncRoutine reads, in a registry of the test's own (Mono).
        Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Dir, "reg"));
        // MONO_REGISTRY_PATH must be set before the first Registry access, or this key goes to the
        // shared registry.
        Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\ITV\Intellect").SetValue("InstallPath", Dir);
        // Photos are copied here as <person_id>.bmp, as SyncUsers_WithImages checks.
        Directory.CreateDirectory(Path.Combine(Dir, "Bmp", "Person"));
        Directory.CreateDirectory(Path.Combine(Dir, "img"));
        // The 5 is the row id of Ana's later row; the text is checked unchanged at the target, so
        // the file is copied as is.
        System.IO.File.WriteAllText(Path.Combine(Dir, "img", "usuario-5.jpg"), "jpeg");
        using (var c = new SQLiteConnection("Data Source=" + File)) { c.Open(); Seed(c); }
    }

    /// <summary>
    /// Takes a DbConnection, so SQLite and MySQL get the same rows from one method.
    /// </summary>
    internal static void Seed(DbConnection c)
    {
        Exec(c, "CREATE TABLE Users (id INT, idDevice INT, UserId INT, IsDeleted BOOLEAN, IsInactive BOOLEAN, IsInBlackList BOOLEAN, Name VARCHAR(255), " +
            "DateStartLimit DATETIME, DateLimit DATETIME, Admission DATETIME, Phone VARCHAR(60), Email VARCHAR(60), Comments TEXT, RG VARCHAR(60), " +
            "Registration VARCHAR(60), Position VARCHAR(60), PlaceOfBirth VARCHAR(60), CarPlate VARCHAR(60), CarBrand VARCHAR(60), CarModel VARCHAR(60), " +
            "CarColor VARCHAR(60), WorkPhone VARCHAR(60), Branch VARCHAR(60), Address VARCHAR(60), Neighborhood VARCHAR(60), City VARCHAR(60), ZipCode VARCHAR(60))");
        Exec(c, "CREATE TABLE Cards (UserId INT, Type INT, Number BIGINT)");
        const string user = "INSERT INTO Users (id, idDevice, UserId, IsDeleted, IsInactive, IsInBlackList, Name, CarPlate, WorkPhone, Branch, DateLimit) " +
            "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10)";
        // Both Ana rows share UserId 42; the later row, id 5, is the one synchronized, and
        // external_id is cid_ plus UserId.
        Exec(c, user, 1, 10, 42, false, false, false, "Ana Old", null, null, null, null);
        Exec(c, user, 5, 10, 42, false, false, false, "Ana Souza", "ABC1234", "5551234", "12", new DateTime(2030, 1, 2, 8, 0, 0));
        Exec(c, user, 6, 11, 43, false, true, false, "Bruno Lima", null, null, null, null);
        // Deleted and blacklisted, so no person is ever created for cid_44.
        Exec(c, user, 7, 12, 44, true, false, true, "Carla Gone", null, null, null, null);
        // A type-0 card is split: 0x12ABCD gives facility 0x12 = 18 and code 0xABCD = 43981.
        Exec(c, "INSERT INTO Cards VALUES (@p0, @p1, @p2)", 42, 0, 0x12ABCD);
        Exec(c, "INSERT INTO Cards VALUES (@p0, @p1, @p2)", 43, 1, 777);
    }

    internal static void Exec(DbConnection c, string sql, params object[] args)
    {
        using (var cmd = c.CreateCommand())
        {
            cmd.CommandText = sql;
            // Parameters are named @p0, @p1 and so on by position, so the SQL must use exactly
            // those names.
            for (int i = 0; i < args.Length; i++)
            {
                var p = cmd.CreateParameter();
                p.ParameterName = "@p" + i;
                // ADO.NET marks SQL NULL with DBNull.Value; a plain null is not accepted as a
                // parameter value.
                p.Value = args[i] ?? DBNull.Value;
                cmd.Parameters.Add(p);
            }
            cmd.ExecuteNonQuery();
        }
    }
}

// Root as DebugForm joins it: Msg in through OnMessage, what the driver sends caught by the sender.
public abstract class Driver : IDisposable
{
    /// <summary>
    /// target_department&lt;7&gt; is the parent_id that created persons get.
    /// </summary>
    internal static readonly string Sqlite = "dbms<SQLite>,db_name<" + Db.File + ">,auto_only<0>,sync_img<0>,img_dir<>,target_department<7>";
    internal readonly CollectingSender core = new CollectingSender();
    readonly Root root;

    protected Driver()
    {
        // As Program.Main does before it starts the window.
        SprParser.Init(BrileDex.Constants.Params.EXT_USER_SYNC_PARAMS.Select((s, i) => new { i, s }).ToDictionary(p => p.i, p => p.s), null, null);
        // Looks up the private createChild by name; if it is renamed, GetMethod returns null and
        // CreateDelegate throws.
        var create = typeof(Program).GetMethod("createChild", BindingFlags.NonPublic | BindingFlags.Static);
        root = new Root("1", (CreateChildDelegate)Delegate.CreateDelegate(typeof(CreateChildDelegate), create)) { MessageSender = core };
    }

    public void Dispose() { root.Release(); }

    /// <summary>
    /// Every message goes to object 1 of type BRILEDEX.
    /// </summary>
    internal void Send(string text) { Msg m = new Msg("BRILEDEX|1|" + text); root.OnMessage(ref m); }

    internal Msg Wait(string action, string param = "param0", string value = null)
    {
        // With no value given, any message with this action matches.
        return core.WaitFor(m => m.Action == action && (value == null || m.GetParam(param) == value));
    }

    // The core's word that a person was made or changed.
    internal void Person(string id, string externalId)
    {
        Send("SETUP_PERSON|person_id<" + id + ">,name<x>,parent_id<7>,is_locked<0>,is_apb<0>,external_id<" + externalId + ">");
    }
}

public class BrileDexJobs : Driver
{
    [Fact]
    public void Init_FillsThePersonCache()
    {
        // 15 values plus 12 blanks make 27 fields, the 14 base plus 13 extended counts; cid_42 at
        // index 14 is the first extended field.
        string person = string.Join("\x02", new[] { "101", "Ana Souza", "", "", "", "", "", "0", "0", "", "", "", "7", "", "cid_42" }.Concat(Enumerable.Repeat("", 12)));
        Send("INIT|" + Sqlite + ",accounts<" + person + ">,accounts_params_count<14>,accounts_ex_params_count<13>");
        Assert.Equal("cid_42", SprParser.Get().IntellectUsers["101"].ExtendedParams["external_id"]);
    }

    [Fact]
    public void SetParams_ReportsTheChangeThenTheValidationError()
    {
        Send("INIT|" + Sqlite);
        // Points at a file that does not exist, so the change is reported first and then rejected.
        Send("SET_PARAMS|dbms<SQLite>,db_name<" + Db.Dir + "/none.db>");
        // Messages are compared as exact Russian text, including the doubled quotes.
        Assert.NotNull(Wait("SYSTEM_MESSAGE", value: "Настройки изменены!"));
        Assert.Equal("Параметры \"\"База данных/файл\"\" заполнены неверно.", Wait("SYSTEM_ERROR").GetParam("param0"));
    }

    [Fact]
    public void ConfigTest_GoodSettings_NoticeInfo()
    {
        Send("INIT|");
        Send("CONFIG_TEST|" + Sqlite);
        Msg n = Wait("NOTICE");
        Assert.Equal(new[] { "0", "Уведомление", "Подключение к БД прошло успешно!" }, new[] { n.GetParam("NOTICE_CODE"), n.GetParam("CAPTION"), n.GetParam("MESSAGE") });
    }

    [Theory]
    [InlineData("dbms<Oracle>", "Параметры \"\"СУБД\"\" заполнены неверно.")]
    [InlineData("dbms<MySQL>,db_name<b>,db_server<127.0.0.1>,db_port<abc>", "Параметры \"\"Порт\"\" заполнены неверно.")]
    [InlineData("dbms<MSSQL>,db_name<b>", "Не указаны параметры: \"Сервер БД\"")]
    [InlineData("dbms<SQLite>,db_name<DB>,auto_only<0>,sync_img<0>", "Не указаны параметры: \"Синхронизируемое подразделение\"")]
    [InlineData("dbms<SQLite>,db_name<DB>,auto_only<0>,sync_img<1>,img_dir</none>,target_department<7>", "Параметры \"\"Каталог изображений пользователей\"\" заполнены неверно.")]
    public void ConfigTest_BadSettings_NoticeErrorNamesTheParameter(string settings, string error)
    {
        Send("INIT|");
        // DB stands for the real database file, so only the parameter each case breaks is wrong.
        Send("CONFIG_TEST|" + settings.Replace("DB", Db.File));
        Msg n = Wait("NOTICE");
        Assert.Equal(new[] { "1", error }, new[] { n.GetParam("NOTICE_CODE"), n.GetParam("MESSAGE") });
    }

    [Fact]
    public void SyncUsers_CreatesNewPersonsAndReportsWhenConfirmed()
    {
        Send("INIT|" + Sqlite);
        Send("SYNC_USERS|");
        Assert.NotNull(Wait("SYSTEM_MESSAGE", value: "Синхронизация запущена"));
        // Each Wait returns the first CREATE_OBJECT with that external_id.
        Msg ana = Wait("CREATE_OBJECT", "external_id", "cid_42"), bruno = Wait("CREATE_OBJECT", "external_id", "cid_43");
        // The latest row of a person counts; a type-0 card splits into facility and code, others go whole.
        Assert.Equal(new[] { "CORE", "PERSON", "7", "Ana Souza", "0", "18", "43981", "5551234x12", "02.01.2030 8:00:00" },
            new[] { ana.SourceType, ana.GetParam("objtype"), ana.GetParam("parent_id"), ana.GetParam("name"), ana.GetParam("is_locked"),
                    ana.GetParam("facility_code"), ana.GetParam("card"), ana.GetParam("teleph_work"), ana.GetParam("expired") });
        // Bruno is inactive, hence locked, and his type-1 card goes whole with facility 0.
        Assert.Equal(new[] { "1", "0", "777" }, new[] { bruno.GetParam("is_locked"), bruno.GetParam("facility_code"), bruno.GetParam("card") });
        Assert.DoesNotContain(core.Sent, m => m.GetParam("external_id") == "cid_44");
        Person("101", "cid_42");
        Person("102", "cid_43");
        // The summary comes only after the core has confirmed both created persons.
        Assert.NotNull(Wait("SYSTEM_MESSAGE", value: "Удаление 2 (старше 2 0)"));
    }

    [Fact]
    public void SyncUsers_SendsOnlyChangesDeletesRemovedAndRefusesASecondRun()
    {
        Send("INIT|" + Sqlite);
        // Person 101 already matches Ana except auto_number, her car plate, which the UPDATE below
        // carries alone.
        Send("SETUP_PERSON|person_id<101>,name<Ana Souza>,parent_id<7>,is_locked<0>,is_apb<0>,card<43981>,facility_code<18>," +
             "external_id<cid_42>,teleph_work<5551234x12>,expired<02.01.2030 8:00:00>");
        // cid_44 is Carla, deleted at the source, so person 103 gets a DELETE_OBJECT.
        Person("103", "cid_44");
        Send("SYNC_USERS|");
        // The second request arrives while the first run is still going and only gets the
        // in-progress message.
        Send("SYNC_USERS|");
        Assert.NotNull(Wait("SYSTEM_MESSAGE", value: "Выполнение синхронизации... Проверьте поступление данных на ПА."));
        Assert.Equal(new[] { "objtype", "objid", "auto_number" }, Wait("UPDATE_OBJECT", "objid", "101").GetParamNames());
        Assert.NotNull(Wait("DELETE_OBJECT", "objid", "103"));
        Person("101", "cid_42");
        Person("102", "cid_43");
        // The run ends only after the core confirms the deletion too.
        Send("SETUP_DELPERSON|person_id<103>,core_reassign<0>");
        Assert.NotNull(Wait("SYSTEM_MESSAGE", value: "Удаление 1 (старше 1 1)"));
    }

    [Fact]
    public void SyncUsers_WithImages_CopiesThePhotoOfEachConfirmedPerson()
    {
        // auto_only<1> limits the sync to persons with a car plate, and sync_img<1> turns on photo
        // copying from img.
        Send("INIT|" + Sqlite.Replace("auto_only<0>,sync_img<0>,img_dir<>", "auto_only<1>,sync_img<1>,img_dir<" + Path.Combine(Db.Dir, "img") + ">"));
        Send("SYNC_USERS|");
        Wait("CREATE_OBJECT");
        Person("101", "cid_42");
        Assert.NotNull(Wait("SYSTEM_MESSAGE", value: "Удаление 1 (старше 1 0)"));
        Assert.Single(core.Sent, m => m.Action == "CREATE_OBJECT"); // auto_only: Bruno has no car plate
        // The photo of source row 5 lands under the person id 101 the core confirmed.
        Assert.Equal("jpeg", File.ReadAllText(Path.Combine(Db.Dir, "Bmp", "Person", "101.bmp")));
    }

    [Fact]
    public void OtherMessages_KeepThePersonCache()
    {
        Send("INIT|");
        Person("101", "cid_42");
        // Deleting a person makes the driver ask IS_USER_REMOVED; the USER_REMOVED answer then
        // empties the cache.
        Send("SETUP_DELPERSON|person_id<101>");
        Assert.Equal("101", Wait("IS_USER_REMOVED").GetParam("person_id"));
        Send("USER_REMOVED|person_id<101>");
        Assert.Empty(SprParser.Get().IntellectUsers);
    }

    [Fact]
    public void Disable_CancelsTheRunningSync()
    {
        Send("INIT|" + Sqlite);
        Send("SYNC_USERS|");
        Wait("CREATE_OBJECT");
        // Disabling mid-run reports an error and no summary is ever sent.
        Send("DISABLE_OBJ|");
        Assert.NotNull(Wait("SYSTEM_ERROR"));
        Assert.DoesNotContain(core.Sent, m => m.GetParam("param0").StartsWith("Удаление"));
    }

    [Theory]
    [InlineData("auto_brand", "CarBrand=Lada|CarModel=Vesta|CarColor=White", "Lada Vesta White")]
    [InlineData("auto_brand", "CarBrand=Lada|CarModel=Granta Sport Edition Limited|CarColor=Red", "Lada Red")]
    [InlineData("teleph_work", "WorkPhone=555123456789|Branch=12345", "555123456789")]
    [InlineData("visit_reg", "Address=Rua A|Neighborhood= |City=Recife", "Rua A; Recife")]
    [InlineData("is_locked", "IsInBlackList=True", "1")]
    public void DatasetParams_FollowThePlatformFieldRules(string param, string columns, string expected)
    {
        // Rows built in memory, so these cases need no database.
        var ds = new BrileDexDataSet();
        var row = (BrileDexDataSet.User)ds.Users.NewRow();
        // Both flags start false so each case sets only the columns it lists.
        row["IsInactive"] = row["IsInBlackList"] = false;
        foreach (var c in columns.Split('|'))
            row[c.Split('=')[0]] = c.Split('=')[1];
        ds.Users.Rows.Add(row);
        // Cases show the rules: a too-long model is dropped, as Lada Red shows; a blank
        // neighborhood is skipped; a phone plus branch that are too long together keep only the
        // phone.
        Assert.Equal(expected, row.GetParam(param));
    }
}

// A MariaDB server of the test's own (Debian's mariadb-server) on 127.0.0.1:13391, holding the same data.
public sealed class MariaDb : IDisposable
{
    /// <summary>
    /// Same settings as Sqlite but for the server below, with user bd and its password.
    /// </summary>
    internal const string Settings = "dbms<MySQL>,db_server<127.0.0.1>,db_port<13391>,db_name<brile>,db_user<bd>,db_pass<secret>,auto_only<0>,sync_img<0>,img_dir<>,target_department<7>";
    readonly string data = Path.Combine(Db.Dir, "mariadb");
    readonly Process server;

    public MariaDb()
    {
        // Initializes the data folder and waits for it, since the server needs it to start.
        Start("mariadb-install-db", "--no-defaults --user=root --auth-root-authentication-method=normal --datadir=" + data).WaitForExit();
        // Not waited on; the server runs until Dispose kills it.
        server = Start("mariadbd", "--no-defaults --user=root --skip-name-resolve --port=13391 --bind-address=127.0.0.1 --socket=" + data + "/sock --datadir=" + data);
        using (var c = new MySqlConnection("Server=127.0.0.1;Port=13391;Uid=root"))
        {
            // Retries every 500 ms; the first 60 failures are swallowed, and the 61st, after about
            // 30 seconds, ends the fixture.
            for (int i = 0; ; i++)
                try { c.Open(); break; }
                catch (MySqlException) when (i < 60) { Thread.Sleep(500); }
            Db.Exec(c, "CREATE DATABASE brile");
            Db.Exec(c, "CREATE USER bd IDENTIFIED BY 'secret'");
            // bd gets rights only on brile, which is all the driver touches.
            Db.Exec(c, "GRANT ALL ON brile.* TO bd");
            c.ChangeDatabase("brile");
            Db.Seed(c);
        }
    }

    static Process Start(string exe, string args)
    {
        return Process.Start(new ProcessStartInfo(exe, args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
    }

    public void Dispose()
    {
        // The server must be gone before its data folder can be deleted.
        server.Kill();
        server.WaitForExit();
        Directory.Delete(data, true);
    }
}

/// <summary>
/// IClassFixture starts one server for all tests in this class and disposes it after the last one.
/// </summary>
public class BrileDexMySql : Driver, IClassFixture<MariaDb>
{
    [Fact]
    public void MySql_ChecksTheLoginAndSyncsFromTheServer()
    {
        Send("INIT|" + MariaDb.Settings);
        // A wrong password makes the server's own Access denied error show in the notice, while
        // INIT kept the good settings for the sync.
        Send("CONFIG_TEST|" + MariaDb.Settings.Replace("secret", "wrong"));
        Assert.Contains("Access denied", Wait("NOTICE").GetParam("MESSAGE"));
        Send("SYNC_USERS|");
        Msg ana = Wait("CREATE_OBJECT", "external_id", "cid_42");
        Assert.Equal(new[] { "Ana Souza", "02.01.2030 8:00:00", "18" }, new[] { ana.GetParam("name"), ana.GetParam("expired"), ana.GetParam("facility_code") });
        Person("101", "cid_42");
        Person("102", "cid_43");
        Assert.NotNull(Wait("SYSTEM_MESSAGE", value: "Удаление 2 (старше 2 0)"));
    }
}
