namespace Elrevex
{
    using System = global::System;
    using System.Collections.Generic;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class GetUserPreferences : SharedResponseDefinition
    {
        [Newtonsoft.Json.JsonProperty("total_items", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Total_items { get; set; }
    
        [Newtonsoft.Json.JsonProperty("preference_list", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<Preference_list> Preference_list { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class AddUserPreferences : SharedResponseDefinition
    {
        [Newtonsoft.Json.JsonProperty("preference_id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Preference_id { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ModifyUserPreferences : SharedResponseDefinition
    {
        [Newtonsoft.Json.JsonProperty("client_name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Client_name { get; set; }
    
        [Newtonsoft.Json.JsonProperty("preference_id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Preference_id { get; set; }
    
        [Newtonsoft.Json.JsonProperty("preference_settings", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Preference_settings { get; set; }
    
        [Newtonsoft.Json.JsonProperty("setting_type", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Setting_type { get; set; }
    
        [Newtonsoft.Json.JsonProperty("user_id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? User_id { get; set; }
    
        [Newtonsoft.Json.JsonProperty("is_global", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? Is_global { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class CardholderFromDirectory : SharedResponseDefinition
    {
        [Newtonsoft.Json.JsonProperty("cardholder_id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Cardholder_id { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class UserPreference
    {
        [Newtonsoft.Json.JsonProperty("client_name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Client_name { get; set; }
    
        [Newtonsoft.Json.JsonProperty("preference_id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Preference_id { get; set; }
    
        [Newtonsoft.Json.JsonProperty("preference_settings", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Preference_settings { get; set; }
    
        [Newtonsoft.Json.JsonProperty("setting_type", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Setting_type { get; set; }
    
        [Newtonsoft.Json.JsonProperty("user_id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? User_id { get; set; }
    
        [Newtonsoft.Json.JsonProperty("is_global", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? Is_global { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DirectoryAccounts : SharedResponseDefinition
    {
        [Newtonsoft.Json.JsonProperty("total_items", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Total_items { get; set; }
    
        [Newtonsoft.Json.JsonProperty("item_list", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<Item_list3> Item_list { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DirectoryAccountsMatchingCardholders : SharedResponseDefinition
    {
        [Newtonsoft.Json.JsonProperty("successful_list", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Successful_list Successful_list { get; set; }
    
        [Newtonsoft.Json.JsonProperty("failure_list", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Failure_list Failure_list { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class UpdateCardholderWithDirectoryAccountProperty : SharedResponseDefinition
    {
        [Newtonsoft.Json.JsonProperty("property_written", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? Property_written { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class BadgeMobileDevices : SharedResponseDefinition
    {
        [Newtonsoft.Json.JsonProperty("total_items", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Total_items { get; set; }
    
        [Newtonsoft.Json.JsonProperty("mobile_device_list", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<Mobile_device_list> Mobile_device_list { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class IssueMobileCredential : SharedResponseDefinition
    {
        [Newtonsoft.Json.JsonProperty("mobile_device_activation_code", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Mobile_device_activation_code { get; set; }
    
        [Newtonsoft.Json.JsonProperty("mobile_device_pin", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Mobile_device_pin { get; set; }
    
        [Newtonsoft.Json.JsonProperty("mobile_device_for_installer", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? Mobile_device_for_installer { get; set; }
    
        [Newtonsoft.Json.JsonProperty("mobile_issuance_message", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Mobile_issuance_message { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class AuthorizationWarningOptions : Anonymous
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class CardholderOptions : SharedResponseDefinition
    {
        [Newtonsoft.Json.JsonProperty("activate_deactivate_dates_use_time", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? Activate_deactivate_dates_use_time { get; set; }
    
        [Newtonsoft.Json.JsonProperty("badge_pin_properties", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Badge_pin_properties Badge_pin_properties { get; set; }
    
        [Newtonsoft.Json.JsonProperty("create_photo_thumbnails", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? Create_photo_thumbnails { get; set; }
    
        [Newtonsoft.Json.JsonProperty("max_accesslevels_per_badge_standard", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Max_accesslevels_per_badge_standard { get; set; }
    
        [Newtonsoft.Json.JsonProperty("max_accesslevels_per_badge_temporary", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Max_accesslevels_per_badge_temporary { get; set; }
    
        [Newtonsoft.Json.JsonProperty("max_accesslevels_per_badge_total", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Max_accesslevels_per_badge_total { get; set; }
    
        [Newtonsoft.Json.JsonProperty("max_active_badges", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Max_active_badges { get; set; }
    
        [Newtonsoft.Json.JsonProperty("max_badge_id_length", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Max_badge_id_length { get; set; }
    
        [Newtonsoft.Json.JsonProperty("max_extended_id_length", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Max_extended_id_length { get; set; }
    
        [Newtonsoft.Json.JsonProperty("temporary_accesslevel_granularity", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Temporary_accesslevel_granularity { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class EnterpriseOptions : SharedResponseDefinition
    {
        [Newtonsoft.Json.JsonProperty("default_user_replication", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Default_user_replication { get; set; }
    
        [Newtonsoft.Json.JsonProperty("default_cardholder_replication", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Default_cardholder_replication { get; set; }
    
        [Newtonsoft.Json.JsonProperty("default_visitor_replication", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Default_visitor_replication { get; set; }
    
        [Newtonsoft.Json.JsonProperty("is_enterprise_system", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? Is_enterprise_system { get; set; }
    
        [Newtonsoft.Json.JsonProperty("is_master_server", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? Is_master_server { get; set; }
    
        [Newtonsoft.Json.JsonProperty("local_database_id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Local_database_id { get; set; }
    
        [Newtonsoft.Json.JsonProperty("server_list", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<Server_list> Server_list { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ManagedAccessLevels : SharedResponseDefinition
    {
        [Newtonsoft.Json.JsonProperty("has_aam_view_only_access", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? Has_aam_view_only_access { get; set; }
    
        [Newtonsoft.Json.JsonProperty("total_items", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Total_items { get; set; }
    
        [Newtonsoft.Json.JsonProperty("access_level_list", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<Access_level_list> Access_level_list { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class AccessLevelManagerIds : SharedResponseDefinition
    {
        [Newtonsoft.Json.JsonProperty("total_items", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Total_items { get; set; }
    
        [Newtonsoft.Json.JsonProperty("user_id_list", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> User_id_list { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class UserExtendedProperties : SharedResponseDefinition
    {
        [Newtonsoft.Json.JsonProperty("database_id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Database_id { get; set; }
    
        [Newtonsoft.Json.JsonProperty("has_aam_view_only_access", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? Has_aam_view_only_access { get; set; }
    
        [Newtonsoft.Json.JsonProperty("monitoring_zone_id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Monitoring_zone_id { get; set; }
    
        [Newtonsoft.Json.JsonProperty("monitoring_zone_name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Monitoring_zone_name { get; set; }
    
        [Newtonsoft.Json.JsonProperty("is_user_account_locked", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? Is_user_account_locked { get; set; }
    
        [Newtonsoft.Json.JsonProperty("last_successful_login_time", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? Last_successful_login_time { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class UserExtendedPropertiesPut
    {
        [Newtonsoft.Json.JsonProperty("database_id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Database_id { get; set; }
    
        [Newtonsoft.Json.JsonProperty("monitoring_zone_id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Monitoring_zone_id { get; set; }
    
        [Newtonsoft.Json.JsonProperty("has_aam_view_only_access", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? Has_aam_view_only_access { get; set; }
    
        [Newtonsoft.Json.JsonProperty("unlock_account", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? Unlock_account { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class SegmentationSettings : SharedResponseDefinition
    {
        [Newtonsoft.Json.JsonProperty("allow_access_levels_to_be_configured_as_assignable_by_other_segments", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? Allow_access_levels_to_be_configured_as_assignable_by_other_segments { get; set; }
    
        [Newtonsoft.Json.JsonProperty("allow_segment_to_belong_to_multiple_groups", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? Allow_segment_to_belong_to_multiple_groups { get; set; }
    
        [Newtonsoft.Json.JsonProperty("segment_badge_types", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? Segment_badge_types { get; set; }
    
        [Newtonsoft.Json.JsonProperty("segment_card_formats", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? Segment_card_formats { get; set; }
    
        [Newtonsoft.Json.JsonProperty("segment_cardholders", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? Segment_cardholders { get; set; }
    
        [Newtonsoft.Json.JsonProperty("segment_non_system_list_builder_lists", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? Segment_non_system_list_builder_lists { get; set; }
    
        [Newtonsoft.Json.JsonProperty("segment_visitors", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? Segment_visitors { get; set; }
    
        [Newtonsoft.Json.JsonProperty("segmentation_enabled", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? Segmentation_enabled { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class VisitSettings : SharedResponseDefinition
    {
        [Newtonsoft.Json.JsonProperty("default_visitor_badge_type_id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Default_visitor_badge_type_id { get; set; }
    
        [Newtonsoft.Json.JsonProperty("default_visitor_badge_type_name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Default_visitor_badge_type_name { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class PasswordPolicySettings
    {
        [Newtonsoft.Json.JsonProperty("is_lockout_policy_enabled", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? Is_lockout_policy_enabled { get; set; }
    
        [Newtonsoft.Json.JsonProperty("login_attempt_threshold", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Login_attempt_threshold { get; set; }
    
        [Newtonsoft.Json.JsonProperty("login_attempt_reset_interval_in_minutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Login_attempt_reset_interval_in_minutes { get; set; }
    
        [Newtonsoft.Json.JsonProperty("lockout_interval_in_minutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Lockout_interval_in_minutes { get; set; }
    
        [Newtonsoft.Json.JsonProperty("disable_lockout_for_sa", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? Disable_lockout_for_sa { get; set; }
    
        [Newtonsoft.Json.JsonProperty("is_expiration_policy_enabled", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? Is_expiration_policy_enabled { get; set; }
    
        [Newtonsoft.Json.JsonProperty("expiration_days", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Expiration_days { get; set; }
    
        [Newtonsoft.Json.JsonProperty("is_expiration_reminders_enabled", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? Is_expiration_reminders_enabled { get; set; }
    
        [Newtonsoft.Json.JsonProperty("expiration_first_reminder_days", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Expiration_first_reminder_days { get; set; }
    
        [Newtonsoft.Json.JsonProperty("expiration_reminder_days", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Expiration_reminder_days { get; set; }
    
        [Newtonsoft.Json.JsonProperty("is_minimum_length_required", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? Is_minimum_length_required { get; set; }
    
        [Newtonsoft.Json.JsonProperty("minimum_length", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Minimum_length { get; set; }
    
        [Newtonsoft.Json.JsonProperty("is_numeric_characters_required", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? Is_numeric_characters_required { get; set; }
    
        [Newtonsoft.Json.JsonProperty("is_special_characters_required", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? Is_special_characters_required { get; set; }
    
        [Newtonsoft.Json.JsonProperty("is_upper_and_lower_case_required", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? Is_upper_and_lower_case_required { get; set; }
    
        [Newtonsoft.Json.JsonProperty("can_be_same_as_user_name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? Can_be_same_as_user_name { get; set; }
    
        [Newtonsoft.Json.JsonProperty("is_history_policy_enabled", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? Is_history_policy_enabled { get; set; }
    
        [Newtonsoft.Json.JsonProperty("history_password_count", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? History_password_count { get; set; }
    
        [Newtonsoft.Json.JsonProperty("minimum_password_age", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Minimum_password_age { get; set; }
    
        [Newtonsoft.Json.JsonProperty("is_prohibited_password_policy_enabled", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? Is_prohibited_password_policy_enabled { get; set; }
    
        [Newtonsoft.Json.JsonProperty("is_inactivity_timeout_policy_enabled", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? Is_inactivity_timeout_policy_enabled { get; set; }
    
        [Newtonsoft.Json.JsonProperty("inactivity_timeout_in_minutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Inactivity_timeout_in_minutes { get; set; }
    }
}
