// Stands in for the terminal vendor's generated Thrift types of the MA5G generic commands interface (its IDL is not
// in the tree): only the types, fields and values the driver uses, plus the few the terminal answers with.
using System.Collections.Generic;

public enum User_type { NORMAL_USER, UT_MATCH }
public enum User_DB_fields { UDB_NAME, UDB_FIRST_NAME, UDB_PIN, UDB_USER_TEMPLATES }
public enum Bio_status { BIO_NONE, BIO_OK }
public enum Bio_template_type { BIO1_MINEX_II }
public enum Bio_async_event { BIO_EVNT_FINGER_ON, BIO_EVNT_BEST_IMAGE, BIO_EVNT_FINGER_OFF }
public enum Enrollment_type { BIO_FINGER_PASSWORD }
public enum Transaction_log_filter_type { TLFT_ALL }
public enum Transaction_log_DB_fields { TLDB_ACTION, TLDB_CSN, TLDB_USERID, TLDB_MERGE_DATE_TIME }
public enum Transaction_log_action_code
{
    TLAC_ACCESS_GRANTED, TLAC_BIOMETRIC_MISMATCH, TLAC_REJECTED_BY_SCHEDULE, TLAC_DOOR_OPENED_FOR_TOO_LONG,
    TLAC_DOOR_FORCED_OPEN_DURING_TOO_LONG, TLAC_DOOR_CLOSED_AFTER_ALARM, TLAC_DOOR_OPENED, TLAC_DOOR_CLOSED,
    TLAC_USER_TIMED_ANTI_PASSBACK, TLAC_USER_TEMPORARY_VALIDITY_EXPIRED, TLAC_TAMPER_ALARM
}

/// <summary>
/// Thrift-generated classes implement TBase with their own read and write methods, but these
/// classes are plain property bags with no serialization of their own.
/// </summary>
public class Variant { public int Int32_value { get; set; } }
public class Date_time { public short Year { get; set; } public short Month { get; set; } public short Day { get; set; } public short Hour { get; set; } public short Minute { get; set; } public short Second { get; set; } }
public class Access_schedule_slots { public sbyte Start_interval_1 { get; set; } public sbyte Stop_interval_1 { get; set; } public sbyte Start_interval_2 { get; set; } public sbyte Stop_interval_2 { get; set; } }
public class Access_schedule { public sbyte Schedule_index { get; set; } public List<Access_schedule_slots> Schedule_slots { get; set; } }
public class User_rule_trigger_check { public bool External_port { get; set; } public bool Finger_bio { get; set; } }
public class User_rule_reference_check { public bool Terminal { get; set; } }
public class User_rule_control_check { public bool Finger_bio_control { get; set; } }
public class User_access_rule { public User_rule_trigger_check Trigger_check { get; set; } public User_rule_reference_check Reference_check { get; set; } public User_rule_control_check Control_check { get; set; } }
public class User_templates
{
    sbyte _template_number;
    public Bio_status Bio_status { get; set; }
    /// <summary>
    /// Only this setter marks an __isset flag in this class. In Thrift-generated C#, each
    /// non-required field has its own flag, set by its setter, so the other properties here keep no
    /// record of whether they were set.
    /// </summary>
    public sbyte Template_number { get { return _template_number; } set { __isset.template_number = true; _template_number = value; } }
    public Bio_template_type Template_type { get; set; }
    public byte[] Template_data { get; set; }
    public int Template_quality { get; set; }
    public Isset __isset;
    public struct Isset { public bool template_number; }
}
public class User_DB_record
{
    public string Name_UTF8 { get; set; }
    public string First_name_UTF8 { get; set; }
    public sbyte Schedule_nb { get; set; }
    public Date_time Expiry_date { get; set; }
    public User_access_rule Access_rule { get; set; }
    public List<User_templates> Templates { get; set; }
}
public class DB_status { public int Size { get; set; } public int Capacity { get; set; } }
public class Time_local_date_time_settings { public Date_time Date_time { get; set; } }
public class Terminal_configuration { public Time_local_date_time_settings Date_time_settings { get; set; } }
public class Transaction_log_retrieve_stats { public int Num_tlogs { get; set; } public int Offset { get; set; } }
public class Transaction_log_filter { public Transaction_log_filter_type Filter_type { get; set; } public Transaction_log_retrieve_stats Tlog_stats { get; set; } }
public class Transaction_log_status { public DB_status Log_status { get; set; } }
public class Transaction_log_DB_record { public Transaction_log_action_code Action { get; set; } public string Userid_csn { get; set; } public Date_time Date_time { get; set; } }
public class Event_config { public bool Enable { get; set; } }
public class Bio_enroll_optional_param { public List<Bio_async_event> Events { get; set; } public bool Require_best_images { get; set; } public Bio_template_type Bio1_template_format { get; set; } }
public class Bio_enroll_final_result { public bool Success { get; set; } public List<User_templates> Bio1_templates { get; set; } }
public class Bio_enroll_operation_reply
{
    Bio_enroll_final_result _final_result;
    public Bio_async_event Async_event { get; set; }
    public Bio_enroll_final_result Final_result { get { return _final_result; } set { __isset.final_result = true; _final_result = value; } }
    public Isset __isset;
    public struct Isset { public bool final_result; }
}

namespace MorphoLiteInterfaces
{
    /// <summary>Values of the terminal's gpio.func_mode setting.</summary>
    public enum StandartAccessFunc { Normal = 0, Level = 2 }
}
