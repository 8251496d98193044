/*
 * Captures a session's identity from an incoming Msg and builds outgoing PEXT_RUN_EVENT messages
 * that carry that identity back. Create reads the session guid, the session source and the uid
 * from message parameters. It reads SrcId and SrcType from the message's own source fields.
 * CreateAction addresses the new message to SrcType and SrcId and writes the session fields under
 * the same keys Create reads.
 */
using ITV.Misc;
using System;
using System.Collections.Generic;
using System.Threading.Channels;
using dralaria.boilerplate.data.service;
using dralaria.brivirio.module.interfaces;
using AxServicePEXT;

namespace dralaria.brivirio.module.brivirio_api.models;

internal record struct ReaderSession(String Guid, String SessionSrcId, String SessionSrcType,
                         String SrcId, String SrcType, String Uid)
{
    /// <summary>
    /// Create reads these keys and CreateAction writes them; SESSION_ACTION is only written.
    /// </summary>
    internal const String SESSION_GUID     = "pext_session_guid";
    internal const String SESSION_ACTION   = "pext_action";
    internal const String SESSION_SRC_TYPE = "pext_src_type";
    internal const String SESSION_SRC_ID   = "pext_src_id";

    /// <summary>
    /// A new BrivirioId is built on every access from SrcId and SrcType.
    /// </summary>
    internal BrivirioId Id {
        get { return new BrivirioId(SrcId, SrcType); }
    }

    /// <summary>
    /// Arguments must follow the positional order: Guid, SessionSrcId, SessionSrcType, SrcId,
    /// SrcType, Uid.
    /// </summary>
    internal static ReaderSession Create(Msg message)
    {
        return new ReaderSession(
            message.GetParam(SESSION_GUID),
            message.GetParam(SESSION_SRC_ID),
            message.GetParam(SESSION_SRC_TYPE),
            message.SourceId,
            message.SourceType,
            message.GetParam("uid")
        );
    } // internal static ReaderSession Create(ITV.Misc.Msg message)


    internal Msg CreateAction(String action)
    {
        // An empty dictionary means only the action and the three session parameters are set.
        return CreateAction(action, new Dictionary<string, object>());
    } // internal Msg CreateAction(String action)


    internal Msg CreateAction(String action, Dictionary<string, object> eventParams)
    {
        Msg request = new Msg(this.SrcType, this.SrcId, "PEXT_RUN_EVENT");

        request.SetParam(SESSION_ACTION, action);
        request.SetParam(SESSION_GUID, this.Guid);
        request.SetParam(SESSION_SRC_ID, this.SessionSrcId);
        request.SetParam(SESSION_SRC_TYPE, this.SessionSrcType);
        // Caller parameters are set after the session keys, so an entry reusing a pext_ key is
        // written last.
        foreach(KeyValuePair<String, object> item in eventParams)
        {
            request.SetParam<object>(item.Key, item.Value);
        }

        return request;
    } // internal Msg CreateAction(String action, Dictionary<string, object> eventParams)
}
