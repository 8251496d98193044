/*
 * Holds per-controller state that the polling, lifecycle and directory-writing parts of the
 * partial class share.
 */
using System.Threading;

using AplSDKCntrs;
using AplSDKCore;
using SharpUtils;
using QuadeDor.Cards.CustomFormats;


namespace QuadeDor
{
    partial class AIMSc : AplTreeBase, IAplNumbered
    {
        AplSCCardDBCfgCmd _cardDbCmd;
        bool _sprWritingFlag;
        AplAIMContr _ctrl;
        bool _eventThreadAlive;
        Thread _eventThread;
        bool _statesReceived;
    }
}
