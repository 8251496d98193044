/*
 * Exercises TreeBase through a small subclass that records every hook it gets, driving it with
 * pipe-separated message lines that always enter at the root. A child attaches to the node named
 * by parent_type and parent_id in its INIT, so tests find children through the root. The tests
 * check how SET_PARAMS, DELETE, DISABLE_OBJ and Release reach those children, what goes out
 * through the sender, and how extension sessions are accepted or rejected. Each test builds its
 * own root with a fresh CollectingSender.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ITV.Misc;
using SharpHandlers;
using SharpUtils;
using Tests.Shared;
using Xunit;

public class TreeBaseTests
{
    /// <summary>
    /// Calls lists every hook in call order, and OldParams keeps the parameter set that the last
    /// SET_PARAMS replaced.
    /// </summary>
    private class Node : TreeBase
    {
        public readonly List<string> Calls = new List<string>();
        public Msg OldParams;
        public Node(Msg m) : base(m) { }
        /// <summary>
        /// The factory lambda lets the base build a Node for each child INIT that reaches this
        /// root.
        /// </summary>
        public Node(string id, bool deleteOnDisable) : base(id, m => new Node(m), deleteOnDisable) { }
        /// <summary>
        /// Only an INIT that carries ext turns on the extension manager, so of the nodes start
        /// creates, only DEV 2 takes extension sessions.
        /// </summary>
        protected override void onInit(Msg m) { Calls.Add("init"); if (m.ContainsParam("ext")) initExtentionManager(); }
        protected override void onSetParams(Msg old) { OldParams = old; Calls.Add("set"); }
        protected override void onMessage(Msg m) { Calls.Add(m.Action); }
        protected override void onDelete() { Calls.Add("delete"); }
        protected override void onDisable() { Calls.Add("disable"); }
        public override void Release() { Calls.Add("release"); base.Release(); }
        /// <summary>
        /// Answers a started session with ACCEPTED and copies parameter x into n on the reply.
        /// </summary>
        protected override void onExtentionSessionStarted(ISession s, Msg m) { sendExtentionMessage(s, "ACCEPTED", "n", m.GetParam("x")); }
        protected override void onExtentionSessionMessage(ISession s, Msg m) { Calls.Add("ext:" + m.Action); }
        /// <summary>
        /// Returning true makes r the answer for a session the node doesn't know, and the sender
        /// then carries it as SESSION_REJECTED.
        /// </summary>
        protected override bool onExtentionInvalidSessionMessage(string action, out Msg r) { r = new Msg("", "", "SESSION_REJECTED"); return true; }
    }

    /// <summary>
    /// Builds root 1, then sends the root INIT, a DEV 2 child under it with a&lt;1&gt; and
    /// ext&lt;1&gt;, and any extra lines, in that order.
    /// </summary>
    private static Node start(CollectingSender sender, bool deleteOnDisable, params string[] lines)
    {
        Node root = new Node("1", deleteOnDisable) { MessageSender = sender };
        foreach (string line in new[] { "ROOT|1|INIT|", "DEV|2|INIT|parent_type<ROOT>,parent_id<1>,a<1>,ext<1>" }.Concat(lines)) send(root, line);
        return root;
    }

    /// <summary>
    /// Every line goes in at the root, and TreeBase routes it to the addressed node.
    /// </summary>
    private static void send(Node root, string line) { Msg m = new Msg(line); root.OnMessage(ref m); }

    [Fact]
    public void ChildrenJoinTheirParents_SetParamsAndDeleteReachThem()
    {
        Node root = start(new CollectingSender(), true, "RDR|3|INIT|parent_type<DEV>,parent_id<2>");
        Node dev = root.FindAllChildren<Node>().Single(), rdr = dev.FindAllChildren<Node>().Single();
        Assert.Same(dev, rdr.GetParent<Node>());
        // RDR 3 hangs under DEV 2, so the root has one direct child, and the recursive search
        // finds both descendants.
        Assert.Equal(2, root.FindAllChildren<Node>(true).Count);
        // SET_PARAMS swaps the parameter set and hands the old one to onSetParams, so a goes from
        // 1 to 2.
        send(root, "DEV|2|SET_PARAMS|a<2>");
        Assert.Equal("1", dev.OldParams.GetParam("a"));
        Assert.Equal("2", dev.ItvParams.GetParam("a"));
        // DELETE on DEV also removes RDR below it without calling RDR's onDelete. The UNLOCK sent
        // after that reaches no node, so RDR's calls stop at LOCK.
        send(root, "RDR|3|LOCK|");
        send(root, "DEV|2|DELETE|");
        send(root, "RDR|3|UNLOCK|");
        Assert.Empty(root.FindAllChildren<Node>(true));
        Assert.Equal(new[] { "init", "set", "delete" }, dev.Calls);
        Assert.Equal(new[] { "init", "LOCK" }, rdr.Calls);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void DisableRemovesOnlyWhenDeleteOnDisable_ReleaseReachesChildren(bool deleteOnDisable)
    {
        // With deleteOnDisable set, DISABLE_OBJ removes the child, so the later Release never
        // reaches it. Without it the child stays and receives release.
        Node root = start(new CollectingSender(), deleteOnDisable);
        Node dev = root.FindAllChildren<Node>().Single();
        send(root, "DEV|2|DISABLE_OBJ|");
        root.Release();
        Assert.Equal(deleteOnDisable ? 0 : 1, root.FindAllChildren<Node>().Count);
        Assert.Equal(deleteOnDisable ? new[] { "init", "disable" } : new[] { "init", "disable", "release" }, dev.Calls);
    }

    [Fact]
    public void EventsAndCoreRequestsGoOutThroughTheSender()
    {
        CollectingSender sender = new CollectingSender();
        Node dev = start(sender, true).FindAllChildren<Node>().Single();
        dev.SendMessage("ALARM", "fire");
        // A timed event gets the timestamp appended after its own params, split into date as
        // dd-MM-yy and time as HH:mm:ss.
        dev.SendMessage("PASS", new DateTime(2024, 3, 5, 14, 7, 9), new Dictionary<string, object> { { "card", 42 } });
        dev.UpdateObject(new Dictionary<string, object> { { "name", "Door" } });
        // CreateObject is static: its second argument becomes parent_id and objid stays empty.
        TreeBase.CreateObject("RDR", "2", new Dictionary<string, object> { { "name", "R" } });
        dev.DeleteObject();
        Assert.Equal(new[] {
            "DEV|2|ALARM|param0<fire>",
            "DEV|2|PASS|card<42>,date<05-03-24>,time<14:07:09>",
            "CORE||UPDATE_OBJECT|name<Door>,objtype<DEV>,objid<2>",
            "CORE||CREATE_OBJECT|name<R>,objtype<RDR>,objid<>,parent_id<2>",
            "CORE||DELETE_OBJECT|objtype<DEV>,objid<2>" }, sender.Sent.Select(m => m.ToString()));
        // SET_STATE joins the state names with + into a single state param.
        Assert.Equal("CORE||SET_STATE|state<ON+ALARM>,objtype<DEV>,objid<2>", CoreMessageHelper.GetSetStateMessage("DEV", "2", new[] { "ON", "ALARM" }).ToString());
    }

    [Fact]
    public void ExtentionSession_StartMessageAndUnknownSession()
    {
        CollectingSender sender = new CollectingSender();
        Node root = start(sender, true);
        // The start message carries x<v>, and the reply echoes the session guid and source with
        // n<v>. The READ in the same session reaches onExtentionSessionMessage. The READ for
        // unknown session g2 is answered with SESSION_REJECTED and never reaches the node.
        send(root, "DEV|2|PEXT_RUN_REACT|pext_action<PEXT_SESSION_STARTED>,pext_session_guid<g1>,pext_src_type<PERSON>,pext_src_id<7>,x<v>");
        send(root, "DEV|2|PEXT_RUN_REACT|pext_action<READ>,pext_session_guid<g1>,pext_src_type<PERSON>,pext_src_id<7>");
        send(root, "DEV|2|PEXT_RUN_REACT|pext_action<READ>,pext_session_guid<g2>,pext_src_type<PERSON>,pext_src_id<8>");
        Assert.Equal(new[] { "init", "ext:READ" }, root.FindAllChildren<Node>().Single().Calls);
        Assert.Equal(new[] {
            "DEV|2|PEXT_RUN_EVENT|n<v>,pext_action<ACCEPTED>,pext_session_guid<g1>,pext_src_type<PERSON>,pext_src_id<7>",
            "DEV|2|PEXT_RUN_EVENT|pext_action<SESSION_REJECTED>,pext_session_guid<g2>,pext_src_type<PERSON>,pext_src_id<8>" }, sender.Sent.Select(m => m.ToString()));
    }
}
