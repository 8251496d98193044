/*
 * Builds Msg objects addressed to the core object with an empty id, carrying the target object's
 * type and id as the objtype and objid parameters, for set-state, create, update and delete
 * requests. CreateMessage is the shared builder that copies a parameter dictionary into a message,
 * and the request methods lay the target fields on top of it.
 */
using System;
using System.Collections.Generic;
using ITV.Misc;
using SharpHandlers;

namespace SharpUtils
{
    /// <summary>Builds the requests a driver sends to the core ("CORE" object) about the objects of its tree.</summary>
    public static class CoreMessageHelper
    {
        public const string OBJ_TYPE = "objtype";
        public const string OBJ_ID = "objid";
        public const string PARENT_ID = "parent_id";
        public const string STATE = "state";

        /// <summary>
        /// Null parameter values are sent as empty strings, and a null dictionary gives a message
        /// with no parameters.
        /// </summary>
        public static Msg CreateMessage(string type, string id, string action, IDictionary<string, object> parameters)
        {
            Msg msg = new Msg(type, id, action);
            if (parameters != null)
                foreach (KeyValuePair<string, object> p in parameters)
                    msg.SetParam(p.Key, p.Value ?? string.Empty);
            return msg;
        }

        public static Msg GetSetStateMessage(string type, string id, params string[] states)
        {
            // Several states go as one state value joined by '+': states A and B give "A+B".
            return coreRequest(CommonReactions.SET_STATE, type, id, new Dictionary<string, object> { { STATE, string.Join("+", states) } });
        }

        /// <summary>An object whose id the core gives.</summary>
        public static Msg GetCreateObjectMessage(string type, string parentId, IDictionary<string, object> parameters)
        {
            // The id is left empty so the core assigns one.
            return GetCreateObjectMessage(type, string.Empty, parentId, parameters);
        }

        public static Msg GetCreateObjectMessage(string type, string id, string parentId, IDictionary<string, object> parameters)
        {
            Msg msg = coreRequest(CommonReactions.CREATE_OBJECT, type, id, parameters);
            // parent_id is set after the parameters are copied, so it overrides any parent_id they
            // carried.
            msg.SetParam(PARENT_ID, parentId ?? string.Empty);
            return msg;
        }

        public static Msg GetUpdateObjectMessage(string type, string id, IDictionary<string, object> parameters)
        {
            return coreRequest(CommonReactions.UPDATE_OBJECT, type, id, parameters);
        }

        public static Msg GetDeleteObjectMessage(string type, string id)
        {
            return coreRequest(CommonReactions.DELETE_OBJECT, type, id, null);
        }

        private static Msg coreRequest(string action, string type, string id, IDictionary<string, object> parameters)
        {
            // The message itself is addressed to the core; the object it concerns is named only by
            // the objtype and objid parameters set below.
            Msg msg = CreateMessage(CommonObjects.CORE, string.Empty, action, parameters);
            msg.SetParam(OBJ_TYPE, type ?? string.Empty);
            // An empty id overwrites objid only when the parameters did not already supply one, so
            // a caller may pass the id inside parameters instead.
            if (!string.IsNullOrEmpty(id) || !msg.ContainsParam(OBJ_ID)) msg.SetParam(OBJ_ID, id ?? string.Empty);
            return msg;
        }
    }
}
