/*
 * Each fact starts PluginHost.exe under mono with PropWrapper.dll and writes it a script of lines:
 * call and bstr run the plugin's entries, text reads a control, ui and menu work the panel, double
 * double-clicks. Host keeps only the text, menu, ui and short return lines of its output and
 * decodes long base64 values. The facts then assert on those lines by position, so each script's
 * order of reads fixes the indexes used. The last theory builds a PINCodeSettings in-process
 * instead.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using QuadeDor.StorageObjects;
using Xunit;

// Jobs through the entries the host UI calls, by PluginHost (its settings window, the entries by name, the user on the
// panel and its dialogs, each BSTR read and freed as the host does); base64 values in the answers are shown decoded.
public class AmPropWrapperJobs
{
    /// <summary>
    /// W is a plain const, so {hwnd} stays literal text even when W is spliced into the
    /// interpolated scripts below.
    /// </summary>
    const string E = "PropWrapper.AmPropWrapper.", W = "AM|1|SETUP|hwnd<{hwnd}>,";

    static string B(string s) => Convert.ToBase64String(Encoding.UTF8.GetBytes(s));
    /// <summary>
    /// Builds a guid whose last group is n zero-padded to twelve digits, e.g. G(9) gives
    /// 00000000-0000-0000-0000-000000000009.
    /// </summary>
    static string G(int n) => $"00000000-0000-0000-0000-{n:D12}";

    /// <summary>
    /// Levels 1 and 2 sit in folder G(9) "Staff", level 3 has no folder; the saved selection is
    /// level G(3) in Permission mode with AlwaysLevel set.
    /// </summary>
    static readonly string Levels = "objects_meta<" + B($"<CoreObjects><Object guid=\"{G(1)}\" id=\"1\" name=\"Office\" am_folder_guid=\"{G(9)}\"/>" +
        $"<Object guid=\"{G(2)}\" id=\"2\" name=\"Lab\" am_folder_guid=\"{G(9)}\"/><Object guid=\"{G(3)}\" id=\"3\" name=\"Gate\"/></CoreObjects>") +
        ">,folders_data<" + B($"<FoldersData><Folder name=\"Staff\" guid=\"{G(9)}\"/></FoldersData>") + ">,levels_data<" +
        B($"<AccessToLevelsGuidDataRoot LevelsAccessMode=\"Permission\" AlwaysLevel=\"true\"><Level>{G(3)}</Level></AccessToLevelsGuidDataRoot>") + ">";

    /// <summary>
    /// The object XML is a parameter so the dump fact can feed an unreadable list while the folders
    /// and saved selection stay the same.
    /// </summary>
    static string Zones(string objects) => "objects_meta<" + B(objects) + ">,folders_data<" +
        B($"<FoldersData><TimezoneFolder name=\"Shifts\" guid=\"{G(9)}\"/></FoldersData>") + ">,timezones_data<" + // '&' as the host leaves it
        B($"<AccessToTimezoneGuidDataRoot Note=\"R&D\" NeverTimeZone=\"true\"><TimezoneFolder>{G(9)}</TimezoneFolder></AccessToTimezoneGuidDataRoot>") + ">";

    static string[] Host(string script)
    {
        var start = new ProcessStartInfo("mono", "PluginHost.exe PropWrapper.dll")
        {
            WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
            UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true
        };
        start.EnvironmentVariables["MONO_COM"] = "MS";
        var p = Process.Start(start);
        // The whole script is written at once and stdin closed, so the host reads end of input
        // after the last command.
        p.StandardInput.Write("window\n" + script);
        p.StandardInput.Close();
        // Output is read asynchronously before waiting, so a child that fills the output pipe
        // cannot stall while WaitForExit blocks.
        var output = p.StandardOutput.ReadToEndAsync();
        // A run gets 90 seconds; one still running is killed and the assertion below fails it.
        if (!p.WaitForExit(90000)) p.Kill();
        Assert.True(p.HasExited && output.Wait(5000));
        // return lines are kept only under ten characters ("return 0" has eight). Only values of
        // 40 or more base64 characters are decoded, so short ones such as
        // db_login<yQ/yetzZP6e1jo6JxwiyWw==> stay encoded in the expected strings.
        return output.Result.Split('\n').Where(l => new[] { "text ", "menu ", "ui " }.Any(l.StartsWith) || l.StartsWith("return ") && l.Length < 10)
            .Select(l => Regex.Replace(l, "<([A-Za-z0-9+/]{40,}=*)>", m => "<" + Encoding.UTF8.GetString(Convert.FromBase64String(m.Groups[1].Value)) + ">")).ToArray();
    }

    [Fact]
    public void LevelsTreeShowsTheSavedSelectionAndSavesWhatIsChecked()
    {
        // Output: r[0] is the load's return, r[1] the first save, r[2] the combo text, r[3] the
        // save after select all and mode combo 0.
        var r = Host($"call {E}LoadLevelsTree {W}{Levels}\nbstr {E}SaveLevelsTree\ntext modeCombo\nmenu Menu select all\nui modeCombo 0\nbstr {E}SaveLevelsTree\n");
        Assert.Equal(new[] { "return 0", "text modeCombo Common mode permission" }, new[] { r[0], r[2] });
        Assert.Contains($"LevelsAccessMode=\"Permission\" RootLevels=\"false\" AlwaysLevel=\"true\" NeverLevel=\"false\" CommonLevel=\"false\">\n  <Level>{G(3)}</Level>\n</", r[1]);
        // A checked folder or root stands for the levels under it.
        Assert.Contains($"\"Prohibition\" RootLevels=\"true\" AlwaysLevel=\"true\" NeverLevel=\"true\" CommonLevel=\"true\">\n  <Folder>{G(9)}</Folder>\n</", r[3]);
    }

    [Fact]
    public void TimeZonesTreeReadsTheHostsUnescapedDataAndSavesTheMode()
    {
        // The loaded data has no mode attribute, yet the first save r[1] writes Prohibition with
        // the folder kept; after mode 1 and deselect all, r[2] is Permission with no children.
        var r = Host($"call {E}LoadTimeZonesTree {W}{Zones("<CoreObjects/>")}\nbstr {E}SaveTimeZonesTree\nui modeCombo 1\nmenu Menu deselect all\nbstr {E}SaveTimeZonesTree\n");
        Assert.Contains($"\"Prohibition\" RootTimeZones=\"false\" AlwaysTimeZone=\"false\" NeverTimeZone=\"true\">\n  <TimezoneFolder>{G(9)}</", r[1]);
        Assert.Contains("\"Permission\" RootTimeZones=\"false\" AlwaysTimeZone=\"false\" NeverTimeZone=\"false\" />", r[2]);
    }

    [Fact]
    public void SearchFormFiltersLevelsAndFoldersAndSelectsThePickedOneInTheTree()
    {
        // Searching id 2 leaves one result, the Lab level under folder Staff; double-clicking it
        // selects Lab in the tree.
        Assert.Equal(new[] { "return 0", "text resultsLestView Staff|Lab 2", "text objectsTreeView Lab" },
            Host($"call {E}LoadLevelsTree {W}{Levels}\nmenu Menu search\nui idText 2\ntext resultsLestView Staff|Lab\ndouble resultsLestView 1\ntext objectsTreeView\n"));
    }

    [Fact]
    public void CardFormatTakesEachTypesFieldDefaultsAndCustomFieldEdits()
    {
        string cards = B("<CardsSettings CardType=\"Wiegand26\" MinAmount=\"One\" MaxAmount=\"Three\"><FacilitySettings Mode=\"Digital\" Min=\"0\" Max=\"255\"/>" +
            "<CodeSettings Mode=\"Digital\" Min=\"0\" Max=\"65535\"/></CardsSettings>");
        // Format 7 gives Custom; type 3 with text B makes the facility a FixedChar pattern; max 11
        // turns both amounts to Deprecated. Switching to format 5 then replaces these edits with
        // that type's defaults.
        var r = Host($"call {E}LoadCardsSettings {W}cards_settings<{cards}>\ntext cardsFormatCombo\nui cardsFormatCombo 7\nui typeCombo 3\nui textValueText B\n" +
            $"ui limitsMaxCombo 11\nbstr {E}SaveCardsSettings\nui cardsFormatCombo 5\nbstr {E}SaveCardsSettings\n");
        Assert.Equal("text cardsFormatCombo Card type 1", r[1]);
        Assert.Contains("MinAmount=\"Deprecated\" MaxAmount=\"Deprecated\" CardType=\"Custom\">\n  <FacilitySettings Min=\"0\" Max=\"0\" Pattern=\"B\" Mode=\"FixedChar\" />\n" +
            "  <CodeSettings Min=\"0\" Max=\"4294967295\" Pattern=\"\" Mode=\"Digital\" />", r[2]);
        Assert.Contains("CardType=\"TouchMemory\">\n  <FacilitySettings Min=\"0\" Max=\"0\" Pattern=\"\" Mode=\"FixedDigital\" />\n" +
            "  <CodeSettings Min=\"8\" Max=\"8\" Pattern=\"\" Mode=\"HEX\" />", r[3]);
    }

    [Fact]
    public void PinPolicyKeepsItsChecksAddsToTheBlacklistAndSavesTheRange()
    {
        string pin = B($"<PINCodeSettings Mode=\"Length4\" LeadingZeros=\"Auto\"><RepeatValidation Use=\"true\" Count=\"2\" Length=\"2\"/><BlacklistValidation Use=\"true\">" +
            $"<Blacklist>1111</Blacklist></BlacklistValidation><PinGenerator Use=\"true\" GeneratorGuid=\"{G(5)}\"/></PINCodeSettings>");
        string gens = B($"<CoreObjects><Object guid=\"{G(5)}\" id=\"5\" name=\"Keypad\" type=\"PGM\"/></CoreObjects>");
        // Adding 1111, already on the blacklist, only shows the info message; 1234 is added. Mode
        // combo 8 saves as Range with the spin's 99999 as its top, and mask combo 2 as
        // pin_mask<2>.
        var r = Host($"call {E}LoadPINCodeSettings {W}pin_mask<1>,pin_settings<{pin}>,pin_generators<{gens}>\nui validationTab 3\nui valBlackListAddButton\n" +
            $"ui pinText 1111\ntext infoLabel\nui pinText 1234\nui addButton\ntext valBlackListList 1234\nui numPINModeCombo 8\nui maxPINSpin 99999\nui maskPinCombo 2\nbstr {E}SavePINCodeSettings\n");
        Assert.Equal(new[] { "return 0", "text infoLabel GUI black list already exists", "text valBlackListList 1111|1234" }, r.Take(3));
        foreach (string s in new[] { "|||pin_mask<2>,", "Mode=\"Range\" LeadingZeros=\"Auto\" RangeMin=\"1000\" RangeMax=\"99999\">\n  <RepeatValidation Use=\"true\" Count=\"2\" Length=\"2\"",
            "<Blacklist>1111</Blacklist>\n    <Blacklist>1234</Blacklist>", $"<PinGenerator Use=\"true\" GeneratorGuid=\"{G(5)}\" GeneratorType=\"PGM\" GeneratorId=\"5\"" })
            Assert.Contains(s, r[3]);
    }

    [Fact]
    public void ExtraSettingsPickServersKeepColoursAndEncryptTheDbLogin()
    {
        string keys = "guid<dddddddd-0000-0000-0000-000000000001>,ds_guid<eeeeeeee-0000-0000-0000-000000000001>,users_duplicate_crit<2>,";
        string servers = B("<CoreObjects><Object id=\"7\" name=\"Fir1\" type=\"FIRSERVER\"/><Object id=\"8\" name=\"Main\" type=\"SLAVE\"/><Object id=\"9\" name=\"Fir2\" type=\"FIRSERVER\"/></CoreObjects>");
        string colours = "{\"Begin\":{\"ForeColor\":\"Red\",\"BackColor\":null,\"Style\":1,\"Priority\":2}";
        // fir<9> selects Fir2, the object with id 9. colours lacks its closing brace: B closes it
        // for the input, while the expected save appends the Expired and ISLocked defaults after
        // it.
        var r = Host($"call {E}LoadExtraSettings {W}{keys}external_id_dupl<1>,fir_port<70000>,fir_and_slaves<{servers}>,fir<9>,fields_color<{B(colours + "}")}>\n" +
            $"text firServerCombo\nui dbLoginEdit sa\nui dbPassEdit secret\nui masterServerCombo 1\nui duplEmailCheck 1\nbstr {E}SaveExtraSettings\n" +
            $"call {E}LoadExtraSettings {W}{keys}db_login<yQ/yetzZP6e1jo6JxwiyWw==>,db_pass<yFRU4eECOC1y0fAx51oBwg==>,fir_port<1>,fir_and_slaves<{servers}>\ntext dbLoginEdit\ntext dbPassEdit\n");
        Assert.Equal("text firServerCombo Fir2", r[1]);
        // fir_port 70000 is saved as 10000. Login and password come back encrypted, and the second
        // load's dbLoginEdit and dbPassEdit show sa and secret again.
        Assert.Equal("text |||users_duplicate_crit<2>,external_id_dupl<1>,pin_dupl<0>,auto_number_dupl<0>,email_dupl<1>,apinal_dupl<0>,fir_port<10000>,fir<9>," +
            $"main_server<8>,db_login<yQ/yetzZP6e1jo6JxwiyWw==>,db_pass<yFRU4eECOC1y0fAx51oBwg==>,fields_color<{colours},\"Expired\":{{\"ForeColor\":null,\"BackColor\":null," +
            "\"Style\":0,\"Priority\":0},\"ISLocked\":{\"ForeColor\":null,\"BackColor\":null,\"Style\":0,\"Priority\":0}}>", r[2]);
        Assert.Equal(new[] { "return 0", "text dbLoginEdit sa", "text dbPassEdit secret" }, r.Skip(3));
    }

    [Fact]
    public void CamerasGetStreamCompressionAndGatePerCameraAndClearAll()
    {
        string p = "cams<" + B("<CoreObjects><Object id=\"1\" name=\"Cam one\" slave_id=\"S1\"/><Object id=\"2\" name=\"Cam two\" slave_id=\"S1\"/></CoreObjects>") +
            ">,gates<" + B("<CoreObjects><Object id=\"g1\" name=\"North gate\"/></CoreObjects>") + ">,slaves<" + B("<CoreObjects><Object id=\"S1\" name=\"Server A\"/></CoreObjects>") +
            ">,CAM.use.count<2>,CAM.use.0<2>,CAM.camera_id.0<1>,CAM.compress.0<9>,CAM.gate_id.0<g1>,CAM.use.1<7>,CAM.camera_id.1<2>,CAM.compress.1<1>,CAM.gate_id.1<>";
        // The first save writes only camera 0 (count 1), its compression 9 as 0; the second saves
        // Cam two with stream 5 and compression 3 and camera 0's gate as empty; the clear button
        // leaves every count 0.
        Assert.Equal(new[]
        {
            "return 0", "text |||CAM.use.0<2>,CAM.camera_id.0<1>,CAM.compress.0<0>,CAM.gate_id.0<g1>,CAM.use.count<1>,CAM.camera_id.count<1>,CAM.compress.count<1>,CAM.gate_id.count<1>",
            "text |||CAM.use.0<2>,CAM.camera_id.0<1>,CAM.compress.0<0>,CAM.gate_id.0<>,CAM.use.1<5>,CAM.camera_id.1<2>,CAM.compress.1<3>,CAM.gate_id.1<>,CAM.use.count<2>," +
            "CAM.camera_id.count<2>,CAM.compress.count<2>,CAM.gate_id.count<2>", "text |||CAM.use.count<0>,CAM.camera_id.count<0>,CAM.compress.count<0>,CAM.gate_id.count<0>"
        }, Host($"call {E}LoadCamsSettings {W}{p}\nbstr {E}SaveCamsSettings\nui filterStatusCombo 0\nui camsTree Cam two\nui settingsStreamCombo 5\nui settingsCompressCombo 3\n" +
            $"ui camsTree Cam one\nui settingsGateCombo -1\nbstr {E}SaveCamsSettings\nui controlClearButton\nbstr {E}SaveCamsSettings\n"));
    }

    [Fact]
    public void ReadersAreChosenByDoubleClickAndCountedPerType()
    {
        string p = "confirm_card_assignment<1>,slaves<" + B("<CoreObjects><Object id=\"S1\" name=\"Server A\"/></CoreObjects>") + ">,ACRT_PROX<" +
            B("<CoreObjects><Object id=\"1\" name=\"Door 1\" slave_id=\"S1\"/><Object id=\"2\" name=\"Door 2\" slave_id=\"S1\"/></CoreObjects>") +
            ">,ACRTN_PROX<" + B("Proximity") + ">,READER.id.count<1>,READER.id.0<2>,READER.type.0<PROX>";
        // Reader 2 is loaded, so the group reads "Proximity (1)"; double-clicking Door 1 adds
        // reader 1 and the group reads "(2)". Double-clicking Door 2 afterwards removes it,
        // leaving only reader 1 in the last save.
        Assert.Equal(new[]
        {
            "return 0", "text readersTree Proximity (1)", "text readersTree Proximity (2)",
            "text |||confirm_card_assignment<0>,READER.type.0<PROX>,READER.id.0<2>,READER.type.1<PROX>,READER.id.1<1>,READER.type.count<2>,READER.id.count<2>",
            "text |||confirm_card_assignment<0>,READER.type.0<PROX>,READER.id.0<1>,READER.type.count<1>,READER.id.count<1>"
        }, Host($"call {E}LoadReadersSettings {W}{p}\nui filterGroupCombo 0\nui readersTree Proximity (1)\ntext readersTree\ndouble readersTree Door 1\n" +
            $"ui readersTree Proximity (2)\ntext readersTree\nui confirmCheck 0\nbstr {E}SaveReadersSettings\ndouble readersTree Door 2\nbstr {E}SaveReadersSettings\n"));
    }

    [Fact]
    public void PersonFieldPagesEditModeCategoryAndIconAndTakePresets()
    {
        string p = "mode<15>,icon<3>,custom_params<2>,custom_param0_title<Badge{int%Card no}>,custom_param0_name<badge>,custom_param1_title<Car>,custom_param1_name<car>," +
            "EXTRA_FIELDS.field.count<1>,EXTRA_FIELDS.field.0<car>,EXTRA_FIELDS.mode.0<2>,EXTRA_FIELDS.category.0<Auto>";
        // The list shows Badge without its braced suffix, hidden since it is not in EXTRA_FIELDS.
        // Setting it to mode 1 with new category Staff saves it as readonly after car. icon<5>
        // comes from the icon list double-click.
        var r = Host($"call {E}LoadFieldsFirstSettings {W}{p}\ntext fieldsList\nui fieldsList 0\nui settingsModeCombo 1\nui addCategoryButton\nui categoryText Staff\n" +
            $"ui addButton\nmenu UI field menu change icon\ndouble iconsList 5\ntext fieldsList Staff\nbstr {E}SaveFieldsFirstSettings\ncall {E}ExitFieldsFirstSettings\n" +
            $"call {E}LoadFieldsSecondSettings {W}mode<12>,icon<0>,FIELDS.field.count<0>\nmenu UI field menu visitors\nbstr {E}SaveFieldsSecondSettings\n");
        Assert.Equal(new[]
        {
            "return 0", "text fieldsList Badge UI field mode hidden |Car UI field mode full Auto", "text fieldsList Car UI field mode full Auto|Badge UI field mode readonly Staff",
            "text |||EXTRA_FIELDS.field.0<car>,EXTRA_FIELDS.mode.0<2>,EXTRA_FIELDS.category.0<Auto>,EXTRA_FIELDS.field.1<badge>,EXTRA_FIELDS.mode.1<1>," +
            "EXTRA_FIELDS.category.1<Staff>,EXTRA_FIELDS.field.count<2>,EXTRA_FIELDS.mode.count<2>,EXTRA_FIELDS.category.count<2>,icon<5>", "return 0", "return 0"
        }, r.Take(6));
        // The second page, loaded empty, gains a whence field in mode 2 from the visitors preset
        // and saves icon<16>.
        Assert.Matches(@"FIELDS.field.(\d+)<whence>,FIELDS.mode.\1<2>,.*,icon<16>$", r[6]);
    }

    [Fact]
    public void CategoryDialogOpensOnARestrictedCategoryAndTakesTheCorrectedName()
    {
        // The loaded category R<D opens in the category dialog as is; entering RD then shows RD in
        // the list.
        Assert.Equal(new[] { "return 0", "text categoryText R<D", "text fieldsList Car UI field mode full RD" },
            Host($"call {E}LoadFieldsFirstSettings {W}mode<3>,icon<0>,custom_params<1>,custom_param0_title<Car>,custom_param0_name<car>,EXTRA_FIELDS.field.count<1>," +
                "EXTRA_FIELDS.field.0<car>,EXTRA_FIELDS.mode.0<2>,EXTRA_FIELDS.category.0<R<D>\nui fieldsList 0\nui addCategoryButton\ntext categoryText\nui categoryText RD\n" +
                "ui addButton\ntext fieldsList RD\n"));
    }

    [Fact]
    public void UnlimitedMaxCardsStaysWhenMinIsRaisedAndAnIconChangeOnlyPageSaves()
    {
        // Raising only the minimum to Three leaves MaxAmount Unlimited. The fields page is saved
        // with no edits and still yields a settings string.
        var r = Host($"call {E}LoadCardsSettings {W}cards_settings<{B("<CardsSettings CardType=\"Wiegand26\"/>")}>\nui limitsMinCombo 3\nbstr {E}SaveCardsSettings\n" +
            $"call {E}LoadFieldsFirstSettings {W}mode<8>,icon<3>,FIELDS.field.count<0>\nbstr {E}SaveFieldsFirstSettings\n");
        Assert.Contains("MinAmount=\"Three\" MaxAmount=\"Unlimited\"", r[1]);
        Assert.Equal("return 0", r[2]);
        Assert.StartsWith("text |||", r[3]);
    }

    [Fact]
    public void EntriesAnswerResultCodesWithoutAWindowOrAPanel()
    {
        // Expected codes in order: load with hwnd<0>, save with nothing loaded, exit with nothing
        // loaded, a normal load, its exit, and a second exit.
        Assert.Equal(new[] { "return 1", "return 2", "return 3", "return 0", "return 0", "return 3" },
            Host($"call {E}LoadCardsSettings AM|1|SETUP|hwnd<0>\nbstr {E}SaveCardsSettings\ncall {E}ExitCardsSettings\n" +
                $"call {E}LoadCardsSettings {W}cards_settings<>\ncall {E}ExitCardsSettings\ncall {E}ExitCardsSettings\n"));
    }

    [Fact]
    public void UnreadableObjectsAreDumpedBesideTheHostAndTheTreeStillLoads()
    {
        // The dump is removed first, so a leftover file cannot satisfy the reads below, and
        // removed again at the end.
        string dump = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "\\am_tmz_obj.dmp", bad = "<CoreObjects><Object guid=\"x\"/></CoreObjects>"; // as the library names it
        File.Delete(dump);
        Assert.Equal(new[] { "return 0" }, Host($"call {E}LoadTimeZonesTree {W}{Zones(bad)}\n"));
        Assert.StartsWith("Error during read of 'tmz' core objects:", File.ReadAllText(dump));
        // The dump ends with the source objects in base64, as passed, after its error header.
        Assert.EndsWith("Source data dump:\n" + B(bad), File.ReadAllText(dump));
        File.Delete(dump);
    }

    [Theory]
    [InlineData("Length3", 3, 3, true)]
    [InlineData("Length9", 9, 9, true)]
    [InlineData("Unlimited", 0, 255, false)]
    [InlineData("Range", 3, 5, true)]
    public void PinLengthFollowsTheInputModeAndTheOrderedRange(string mode, int min, int max, bool digital)
    {
        // RangeMin and RangeMax are swapped here: 500 has 3 digits and 12000 has 5, so the Range
        // case expects 3..5. LengthN gives N..N, and Unlimited gives 0..255 and is not digital.
        var settings = new PINCodeSettings(B($"<PINCodeSettings Mode=\"{mode}\" RangeMin=\"12000\" RangeMax=\"500\"/>"));
        Assert.Equal(Tuple.Create(min, max), settings.GetMinMaxLength(out bool isDigital));
        Assert.Equal(digital, isDigital);
    }
}
