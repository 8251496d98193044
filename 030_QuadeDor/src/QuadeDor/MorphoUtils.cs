/*
 * Turns the access configuration held by SprParser into MorphoLite device records and commands.
 * AssociateUsersToTimeZone maps each user Id to a schedule number for one access point.
 * LevelDynamic compares that map with the users already read from the device: it sends a set
 * command for new or changed users and a delete command for users that are gone. AddSchedules
 * turns timezones into weekly tables of 15-minute slots. AddUsers builds User_DB_record entries,
 * with fingerprint templates decoded through createUserTemplates; createTemplates converts the
 * other way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ITV.Misc;
using MA5G_generic_commands;
using Newtonsoft.Json;
using QuadeDor.Interfaces;
using QuadeDor.MorphoLite_run;
using SharpUtils;
using static SharpUtils.Level;

namespace QuadeDor
{
    static class MorphoUtils
    {
        /// <summary>
        /// Associates users with zones, based on intellect config file
        /// </summary>
        /// <param name="CoreId"></param>
        /// <param name="users">defines a list of users </param>
        /// <returns>Light DB id - TZ</returns>
        internal static Dictionary<string, int> AssociateUsersToTimeZone(string CoreId, ICollection<User> users = null)
        {
            var userstz = new Dictionary<string, int>();
            // When no collection is passed, every user from the parsed configuration is mapped.
            if (users == null)
            {
                users = SprParser.Get().IntellectUsers.Values;
            }

            foreach (var user in users)
            {
                // Never-level or blocked users get schedule 0 and always-level users get 63,
                // before any access-point lookup.
                if (user.IsNeverLevel || user.IsBlocked)
                {
                    // Dictionary.Add throws ArgumentException if two users in the collection share
                    // an Id.
                    userstz.Add((user.Id), 0x00);
                }
                else if (user.IsAlwaysLevel)
                {
                    userstz.Add((user.Id), 63);
                }
                else
                {
                    // A user with no access point matching CoreId is left out of the map, and
                    // LevelDynamic then deletes that user from the device.
                    AccessPoint ap = SprParser.Get().GetAccessPoints(user, true).FirstOrDefault(x => x.Id == CoreId);
                    if (ap == null) continue;
                    // TimeZone -2 maps to 0 and -1 maps to 63, the same values as the never and
                    // always cases; any other value passes through, so 5 stays 5.
                    switch(ap.TimeZone)
                    {
                        case -2:
                            userstz.Add((user.Id), 0);
                            continue;
                        case -1:
                            userstz.Add((user.Id), 63);
                            continue;
                        default:
                            userstz.Add((user.Id), ap.TimeZone);
                            break;
                    }
                }
            }
            return userstz;
        }

        internal static Msg LevelDynamic(Dictionary<string, User_DB_record> resp, string coreid, Client client, ISendMsg msgSender, MorphoLite_run.SigmaType sigmaType)
        {
            // Device state as user Id to schedule number, taken from each record's Schedule_nb.
            var currusers = resp.ToDictionary(kvp => kvp.Key, kvp => Convert.ToInt32(kvp.Value.Schedule_nb));
            var newusers = AssociateUsersToTimeZone(coreid);

            Dictionary<string, int> creatingusers = new Dictionary<string, int>();
            Dictionary<string, int> deletingusers = new Dictionary<string, int>();
            // A user is written when it is missing on the device or its schedule differs; device 5
            // against config 7 gives an entry with 7.
            foreach (var newuser in newusers)
            {
                if (!currusers.ContainsKey(newuser.Key) || newuser.Value != currusers[newuser.Key])
                {
                    creatingusers.Add(newuser.Key, newuser.Value);
                }
            }

            // Device users with no entry in the new map are collected for deletion.
            foreach (var olduser in currusers)
            {
                if (!newusers.ContainsKey(olduser.Key))
                {
                    deletingusers.Add(olduser.Key, olduser.Value);
                }
            }

            if (creatingusers.Count != 0)
            {
                // Only the changed subset is sent, so unchanged users are not rewritten.
                CmSetUser cmdUser = new CmSetUser(creatingusers, client, SprParser.Get(), msgSender, sigmaType, false);
                cmdUser.Send();
            }

            if (deletingusers.Count != 0)
            {
                CmDeleteUsers cmdDeleteUsers = new CmDeleteUsers(deletingusers.Keys.ToList(), client);
                cmdDeleteUsers.Send();
            }
            return null;
        }

        /// <summary>
        /// Converts date = [000 00:00][их комбинация]
        /// </summary>
        /// <param name="time"></param>
        /// <returns>number from [0-96], для 15 минут</returns>
        static sbyte getInterval(DateTime time)
        {
            // Minutes since midnight divided by 15, rounded up, with seconds ignored. For 08:10
            // this is 490/15 = 32.67, giving 33; 23:59 gives 96 and 00:00 gives 0.
            return Convert.ToSByte(Math.Ceiling((time.Hour * 60 + time.Minute) / 15f));
        }

        internal static void AddSchedules(SprParser spr, List<Access_schedule> schedules, List<Timezone> tzones = null)
        {
            // Without an explicit list, TakeWhile takes timezones from the start while Number is
            // at most 58, and it stops at the first larger number even if later ones are smaller.
            var targettzones = tzones != null ? tzones : spr.IntellectTimeZones.Values.TakeWhile(p => p.Number <= 58);
            foreach (var timezone in targettzones)
            {
                Access_schedule ass = new Access_schedule();
                ass.Schedule_index = Convert.ToSByte(timezone.Number);

                List<Access_schedule_slots > slots = new List<Access_schedule_slots>();
                // There is one slot per day: bit i of the first interval's Day mask enables day i,
                // and -1 marks an unused interval.
                for (int i = 0; i < 7; i++)
                {
                    Access_schedule_slots slot = new Access_schedule_slots()
                    {
                        Start_interval_1 = -1,
                        Start_interval_2 = -1,
                        Stop_interval_1 = -1,
                        Stop_interval_2 = -1,
                    };
                    // Only Intervals[0] is read; a timezone with no intervals gets seven empty
                    // days.
                    if (timezone.Intervals.Count > 0 && (timezone.Intervals[0].Day & (1 << i)) != 0)
                    {
                        // A range that ends later than it starts fills interval 1; 08:00 to 17:00
                        // gives 32 to 68.
                        if (getInterval(timezone.Intervals[0].BeginTime) < getInterval(timezone.Intervals[0].EndTime))
                        {
                            slot.Start_interval_1 = getInterval(timezone.Intervals[0].BeginTime);
                            slot.Stop_interval_1 = getInterval(timezone.Intervals[0].EndTime);
                        }
                        else
                        {
                            // An end at or before the start is split across midnight. 22:00 to
                            // 06:00 gives interval 2 as 88 to 96 and interval 1 as 0 to 24; equal
                            // times such as 08:00 to 08:00 cover the whole day.
                            slot.Start_interval_2 = getInterval(timezone.Intervals[0].BeginTime);
                            slot.Stop_interval_2 = 96;
                            slot.Start_interval_1 = 0;
                            slot.Stop_interval_1 = getInterval(timezone.Intervals[0].EndTime);
                        }
                    }
                    slots.Add(slot);
                }
                // Сдвигаю с вс на понедельник. В SVLA понедельник первый.
                slots.Insert(0, slots[slots.Count - 1]);
                // After the insert, bit 6's day sits at index 0 and bit 0's day at index 1;
                // removing the last element keeps seven entries.
                slots.RemoveAt(slots.Count-1);
                ass.Schedule_slots = slots;
                schedules.Add(ass);
            }
        }

        /// <summary>
        /// Adds one record per map entry, keyed by user Id; users.Add throws ArgumentException on
        /// an Id already present.
        /// </summary>
        internal static void AddUsers(Dictionary<string, int> usersandtz, 
                                      SprParser spr,
                                      Dictionary<string, User_DB_record> users,
                                      MorphoLite_run.SigmaType sigmaType,
                                      ISendMsg msgSender)
        {
            foreach (var user in usersandtz)
            {
                User_DB_record usr = new User_DB_record();
                var user_ = spr.IntellectUsers.Values.FirstOrDefault(p => p.Id == user.Key);

                // Name and surname are cut to their first 20 characters.
                usr.Name_UTF8 = user_.Name.Length >= 20 ? user_.Name.Substring(0, 20) : user_.Name;
                usr.First_name_UTF8 = user_.ExtendedParams["surname"].Length >= 20 ? user_.ExtendedParams["surname"].Substring(0, 20) : user_.ExtendedParams["surname"];
                // A user without an Expired date expires ten years after the current local time.
                usr.Expiry_date = ConvertDateTimeToDate_time(user_.Expired == null ? DateTime.Now.AddYears(10) : (DateTime)user_.Expired);
                string bio;
                // A missing or empty fingerprint parameter leaves the record without templates,
                // but the user is still added.
                if (user_.ExtendedParams.TryGetValue("morpholite_fingerprint", out bio) && !string.IsNullOrEmpty(bio))
                {
                    var fing = Convert.FromBase64String(bio);
                    var json = Encoding.UTF8.GetString(fing);
                    var template = JsonConvert.DeserializeObject<List<Template>>(json);
                    // MASIGMA needs at least 4 templates and other types at least 2. With fewer, a
                    // USER_WRITE_ERROR naming the user and Id is sent and the user is skipped.
                    var maxCount = sigmaType == MorphoLite_run.SigmaType.MASIGMA ? 4 : 2;
                    if (template.Count < maxCount)
                    {
                        msgSender.SendMessage("USER_WRITE_ERROR", string.Format(MorphoLite_run.Properties.Resources.Wrtusrerr, usr.Name_UTF8 + " " + usr.First_name_UTF8, user.Key));
                        continue;
                    }
                    var ltemplates = createUserTemplates(template, maxCount);
                    usr.Templates = ltemplates;
                }

                // Convert.ToSByte throws OverflowException for a schedule above 127.
                usr.Schedule_nb = Convert.ToSByte(user.Value);
                users.Add(user_.Id, usr);
            }
        }

        /// <summary>
        /// The finger index goes to FingerprintNumber, while TemplateNumber stores the isset flag
        /// for template_number so createUserTemplates can restore it.
        /// </summary>
        internal static List<Template> createTemplates(List<User_templates> userTemplates)
        {
            List<Template> lt = new List<Template>();
            foreach (var template in userTemplates)
            {
                Template t = new Template
                {
                    TemplateType = template.Template_type,
                    FingerprintTemplate = template.Template_data,
                    FingerprintNumber = (Finger)template.Template_number,
                    BioStatus = template.Bio_status,
                    TemplateNumber = template.__isset.template_number
                };
                lt.Add(t);
            }
            return lt;
        }

        private static List<User_templates> createUserTemplates(List<Template> templates, int maxCount)
        {
            List<User_templates> ltemplates = new List<User_templates>();
            // A limit of 2 becomes 3, so up to three templates are copied for non-MASIGMA devices
            // and four for MASIGMA; five templates with limit 2 give three records.
            maxCount = maxCount == 2 ? maxCount + 1 : maxCount;
            for (int i = 0; i < templates.Count && i < maxCount; i++)
            {
                Template template = templates[i];
                var ltemplate = new User_templates
                {
                    Template_type = template.TemplateType,
                    Template_data = template.FingerprintTemplate,
                    Template_number = (sbyte)template.FingerprintNumber,
                    Bio_status = template.BioStatus
                };
                ltemplate.__isset.template_number = template.TemplateNumber;
                ltemplates.Add(ltemplate);
            }
            return ltemplates;
        }

        /// <summary>
        /// Fields are copied one to one; milliseconds and DateTime.Kind are dropped, and no
        /// time-zone conversion is made.
        /// </summary>
        internal static Date_time ConvertDateTimeToDate_time(DateTime localDate)
        {
            var date = new Date_time();
            date.Year = (short)localDate.Year;
            date.Month = (short)localDate.Month;
            date.Day = (short)localDate.Day;
            date.Hour = (short)localDate.Hour;
            date.Minute = (short)localDate.Minute;
            date.Second = (short)localDate.Second;
            return date;
        }
    }
}
