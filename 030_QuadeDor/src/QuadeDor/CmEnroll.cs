/*
 * Runs a fingerprint enrollment on the device and turns the captured templates into Template
 * entries added to a caller-supplied list. Send builds a user record with one empty template slot
 * per finger and a finger-biometric access rule, starts the enrollment, then reads replies until
 * one carries a final result. A successful final result adds one Template per returned template
 * and sends CAPTURE_DONE with a quality string. An exception, or a failed or empty result, sends
 * CAPTURE_FAILED instead, and Send returns null in every case.
 */
using System;
using System.Collections.Generic;
using ITV.Misc;
using QuadeDor.MorphoLite_run;
using QuadeDor.Interfaces;
using Thrift.Collections;
using Client = MA5G_generic_commands.Client;

namespace QuadeDor
{
    internal class CmEnroll : ICommands
    {
        private ISendMsg _msgSender;
        private sbyte _nubOfFinger;
        private bool _enableIntermediateReplies;
        private Client _client;
        private Msg _mess;
        /// <summary>
        /// This list is owned by the caller, and Send appends the captured templates to it, so the
        /// results show up in the caller's list.
        /// </summary>
        private List<Template> _templates;
        private sbyte _firstFinger;

        internal CmEnroll(Client client, Msg mess, List<Template> templates, ISendMsg send, sbyte nubOfFinger = 4, sbyte firstFinger = 1, bool enableIntermediateReplies = false)
        {
            _templates = templates;
            _mess = mess;
            _client = client;
            _nubOfFinger = nubOfFinger;
            _enableIntermediateReplies = enableIntermediateReplies;
            _msgSender = send;
            _firstFinger = firstFinger;            
        }

        public Msg Send()
        {
            List<Bio_enroll_operation_reply> bioReplyList = new List<Bio_enroll_operation_reply>();
            Bio_enroll_operation_reply bioReply = new Bio_enroll_operation_reply(); 
            try
            {
                User_DB_record record = new User_DB_record();                
                record.Name_UTF8 = "Test";
                record.First_name_UTF8 = "Test";            
                List<User_templates> templates = new List<User_templates>();
                // One slot is made per finger, numbered from _firstFinger up to but not including
                // _firstFinger + _nubOfFinger. With the defaults 1 and 4 the slots are 1, 2, 3 and
                // 4.
                for (sbyte i = _firstFinger; i < _firstFinger + _nubOfFinger; i++)
                {
                    User_templates template = new User_templates();
                    template.Bio_status = Bio_status.BIO_NONE;
                    template.Template_number = i;
                    template.Template_type = Bio_template_type.BIO1_MINEX_II;
                    template.Template_data = new byte[256];
                    templates.Add(template);
                }
                record.Templates = templates;
                User_rule_trigger_check trigger_Check = new User_rule_trigger_check();
                trigger_Check.External_port = false;
                trigger_Check.Finger_bio = true;
                User_rule_reference_check reference_Check = new User_rule_reference_check();
                reference_Check.Terminal = true;
                User_rule_control_check control_Check = new User_rule_control_check();
                control_Check.Finger_bio_control = true;
                User_access_rule access_Rule = new User_access_rule();
                access_Rule.Trigger_check = trigger_Check;
                access_Rule.Reference_check = reference_Check;
                access_Rule.Control_check = control_Check;
                record.Access_rule = access_Rule;
                // These are the event kinds the enrollment is asked to report while it runs.
                List<Bio_async_event> Events = new List<Bio_async_event>();
                Events.Add(Bio_async_event.BIO_EVNT_FINGER_OFF);
                Events.Add(Bio_async_event.BIO_EVNT_BEST_IMAGE);
                Events.Add(Bio_async_event.BIO_EVNT_FINGER_ON);
                Bio_enroll_optional_param optionalParam = new Bio_enroll_optional_param();
                optionalParam.Events = Events;
                optionalParam.Require_best_images = true;
                optionalParam.Bio1_template_format = Bio_template_type.BIO1_MINEX_II;
                _client.send_biofinger_enroll(0, 100, Enrollment_type.BIO_FINGER_PASSWORD, _nubOfFinger, "999999",
                    record,
                    true, optionalParam);
          
                // The first reply may be intermediate, so the loop keeps reading until
                // __isset.final_result is true. The last reply read is the one whose Final_result
                // is checked below.
                bioReply = _client.recv_biofinger_enroll();
                bioReplyList.Add(bioReply);               
                while (!bioReply.__isset.final_result)
                {
                    bioReply = _client.recv_biofinger_enroll();
                    bioReplyList.Add(bioReply);
                }                
            }            
            catch (System.Exception) 
            {
                // Any exception during setup or while receiving sends CAPTURE_FAILED and returns
                // without touching _templates.
                _msgSender.SendExtensionMessage("CAPTURE_FAILED", null);
                return null;
            }

            var finalResult = bioReply?.Final_result;
            // Success alone is not enough: a result without templates, or with an empty template
            // list, also falls through to CAPTURE_FAILED.
            if (finalResult != null && (finalResult.Success && (finalResult.Bio1_templates != null && finalResult.Bio1_templates.Count != 0)))
            {
                foreach (User_templates userTemplates in finalResult.Bio1_templates)
                {                   
                    // Quality 0 is reported as OK. Other values are divided by 2.55 and truncated,
                    // so 255 gives 100% and 128 gives 50%.
                    var score = userTemplates.Template_quality == 0 ? "OK" : (Convert.ToString((int)(userTemplates.Template_quality/2.55))+"%");

                    // A template number of 0 is replaced with _firstFinger before the cast to
                    // Finger, and any other number is used as returned.
                    Template templ = new Template
                    {
                        FingerprintTemplate = userTemplates.Template_data,
                        FingerprintNumber = (Finger) (userTemplates.Template_number == 0 ? _firstFinger : userTemplates.Template_number),
                        TemplateNumber = true,
                        BioStatus = userTemplates.Bio_status,
                        TemplateType = userTemplates.Template_type,
                    };
                    _templates.Add(templ);              
                    // One CAPTURE_DONE message is sent per returned template, each with its own
                    // quality.
                    _msgSender.SendExtensionMessage("CAPTURE_DONE", new Dictionary<string, object>(){{"quality", score}});               
                }
                return null;
            }
            _msgSender.SendExtensionMessage("CAPTURE_FAILED", null);
            return null;
        }
    }
}
