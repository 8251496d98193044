/*
 * Copies departments and persons from an HTTPWorker source into Intellect objects. Records are
 * matched to existing Intellect objects through their "external_id" extended parameter. Missing
 * objects get create messages and changed ones get update messages. New departments receive the
 * lowest free numeric id. Parents are resolved either from existing departments or from
 * departments created earlier in the same loop, so a parent must be listed before its child. All
 * messages are collected first and sent only after every department succeeds. An early false
 * return (a failed fetch or an unresolvable parent) sends nothing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using ITV;
using ITV.Misc;
using SharpUtils;

namespace QuadeDor
{
    static class SprImporter
    {
        /// <summary>
        /// Returns the lowest id from 1 to 999 that is used neither by an existing Intellect
        /// department nor by one assigned earlier in this import. If all are taken, it throws
        /// ArithmeticException with a resource message.
        /// </summary>
        private static string getFreeDepId(Dictionary<string, string> givenDepIds)
        {
            SprParser sparser = SprParser.Get();

            for (int depId = 1; depId < 1000; ++depId)
            {
                var key = depId.ToString();

                if (!sparser.IntellectDepartments.ContainsKey(key) && !givenDepIds.ContainsKey(key))
                    return key;
            }

            throw new ArithmeticException(QuadeDor.xabc_run.Properties.Resources.UnableToCreateDepartment);
        }

        /// <summary>
        /// Collects the person's cards and splits each numeric LID into a high 16-bit facility code
        /// and a low 16-bit number, joining each set with spaces. For example, LID "65539"
        /// (0x00010003) gives code "1" and number "3". LIDs that are not numeric are skipped, and a
        /// person with no cards gets two empty strings.
        /// </summary>
        private static KeyValuePair<string, string> getUserCards(JLCardList cards, string personLid)
        {
            var ownerCards = cards.Cards.Container.FindAll(x => (x.OwnerLID == personLid));

            bool isFirst = true;

            string codes = string.Empty,
                numbers = string.Empty;

            foreach (var card in ownerCards)
            {
                uint uCard;

                if (uint.TryParse(card.LID, out uCard))
                {
                    codes += (isFirst ? "" : " ") + ((uCard >> 16) & 0xFFFF).ToString();
                    numbers += (isFirst ? "" : " ") + (uCard & 0xFFFF).ToString();

                    isFirst = false;
                }
            }

            return new KeyValuePair<string, string>(codes, numbers);
        }

        private static void importDepPersons(HTTPWorker worker, JLCardList cards,
            string abcDepLid, string itvDepId, List<Msg> importMessages)
        {
            SprParser sparser = SprParser.Get();
            
            // If the list request returns null, it retries with the single-person request and
            // wraps that result. If both are null, no messages are added for the department.
            JLDepPersonList depPersonList = worker.GetDepartmentPersonList(abcDepLid);

            JLDepSinglePersonList singleDepPersonList;

            if (depPersonList == null)
            {
                singleDepPersonList = worker.GetDepartmentSinglePersonList(abcDepLid);

                if (singleDepPersonList != null)
                    depPersonList = new JLDepPersonList(singleDepPersonList.Persons.Person);
                else
                    return;
            }

            foreach (var person in depPersonList.Persons.Container)
            {
                // Null entries and the LID "-1" are not imported.
                if (person == null || person.LID == "-1")
                    continue;

                Dictionary<string, object> parameters;

                var itvUser = sparser.IntellectUsers.Values.FirstOrDefault(x => (x.ExtendedParams["external_id"] == person.LID));

                KeyValuePair<string, string> cardParams = getUserCards(cards, person.LID);

                parameters = new Dictionary<string, object>();
                parameters.Add("objname", person.LastName);
                parameters.Add("name", person.LastName);
                parameters.Add("surname", person.FirstName);
                parameters.Add("patronymic", person.Patronymic);
                parameters.Add("facility_code", cardParams.Key);
                parameters.Add("card", cardParams.Value);
                parameters.Add("external_id", person.LID);
                
                // An unmatched person is created under itvDepId, while a matched one is updated by
                // its Intellect Id with the same parameters.
                if (itvUser == null)
                    importMessages.Add(CoreMessageHelper.GetCreateObjectMessage("PERSON", string.Empty, itvDepId, parameters));
                else
                    importMessages.Add(CoreMessageHelper.GetUpdateObjectMessage("PERSON", itvUser.Id, parameters));
            }
        }

        internal static bool Import(HTTPWorker worker)
        {
            SprParser sparser = SprParser.Get();
            
            var importMessages = new List<Msg>();
            Dictionary<string, string> givenDepIds = new Dictionary<string, string>();

            JLCardList cards = worker.GetLocalCardList();

            JLDepartmentList departments = worker.GetDepartmentsList();

            if (cards == null)
                Trace.WriteLine("xabc: GetLocalCardList failed");

            if (departments == null)
                Trace.WriteLine("xabc: GetDepartmentsList failed");

            if (cards == null || departments == null)
                return false;

            foreach (var abcDepartment in departments.Departments.Container)
            {
                Trace.WriteLine(string.Format("xabc: import dep: {0}. LID {1}. Parent LID {2}.", abcDepartment.Name,
                    abcDepartment.LID, abcDepartment.ParentDepLID));

                var itvDepartment = sparser.IntellectDepartments.Values.FirstOrDefault(
                    itvDep => (itvDep.ExtendedParams["external_id"] == abcDepartment.LID));

                string parentDepId = string.Empty;

                // The parent id is taken from an existing Intellect department if possible.
                // Otherwise it comes from a department created earlier in this run, whose
                // givenDepIds entry maps new id to source LID. If neither exists, it stays empty.
                var itvParentDepartment =
                    sparser.IntellectDepartments.Values.FirstOrDefault(
                        itvDep => (itvDep.ExtendedParams["external_id"] == abcDepartment.ParentDepLID));

                if (itvParentDepartment != null)
                {
                    parentDepId = itvParentDepartment.Id.ToString();
                }
                else if (givenDepIds.ContainsValue(abcDepartment.ParentDepLID))
                {
                    parentDepId = givenDepIds.First(x => (x.Value == abcDepartment.ParentDepLID)).Key.ToString();
                }

                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add("objname", abcDepartment.Name);
                parameters.Add("name", abcDepartment.Name);
                parameters.Add("owner_id", parentDepId);
                parameters.Add("external_id", abcDepartment.LID);
                
                string depId = itvDepartment == null ? string.Empty : itvDepartment.Id.ToString();

                if (itvDepartment == null)
                {
                    // A department whose parent LID equals its own LID is treated as root and may
                    // be created without a parent. Any other department without a resolvable
                    // parent aborts the whole import.
                    bool isRootDepartment = (abcDepartment.ParentDepLID == abcDepartment.LID);

                    if (!isRootDepartment && string.IsNullOrEmpty(parentDepId))
                    {
                        Trace.WriteLine(string.Format("xabc: import fail: dep with InternalID {0} absent.", abcDepartment.LID));

                        CoreSenderSingleton.SendRootToCore("SYSTEM_MESSAGE", string.Format(QuadeDor.xabc_run.Properties.Resources.ImportNotPossible,
                            abcDepartment.LID));

                        return false;
                    }

                    string freeDepId = getFreeDepId(givenDepIds);

                    // Recording the id immediately keeps later getFreeDepId calls from reusing it.
                    // It also lets children later in the list find this department as their
                    // parent.
                    givenDepIds.Add(freeDepId, abcDepartment.LID);

                    depId = freeDepId.ToString();

                    importMessages.Add(CoreMessageHelper.GetCreateObjectMessage("DEPARTMENT", depId, string.Empty, parameters));
                }
                else if (itvDepartment.Name != abcDepartment.Name)
                {
                    importMessages.Add(CoreMessageHelper.GetUpdateObjectMessage("DEPARTMENT", itvDepartment.Id.ToString(), parameters));
                }

                // Persons are imported for every department, whether it was created, updated or
                // left unchanged. depId is the new id or the existing Intellect id.
                importDepPersons(worker, cards, abcDepartment.LID, depId, importMessages);
            }

            // Sending happens only here, after every department has been processed successfully.
            importMessages.ForEach(msg => { CoreSenderSingleton.SendToCore(msg); });

            return true;
        }
    }
}
