/*
 * Computes the messages that bring an existing object tree (the left side, of type T) in line with
 * a desired tree (the right side, ISyncObject). Sync pairs the two roots, then typeCascade walks
 * the type tree depth-first. At each type level, syncTypedLayer matches left and right children
 * with LogicEquals and wraps each in an IntermediateObject marked LeftOnly, RightOnly or Both,
 * giving new right objects fresh dotted ids under their parent. getObjProps builds the property
 * set for a pair or new object, resolving references to other synced objects through the same flat
 * list. Depending on SyncFlags, Sync emits delete, then update, then create messages.
 */
using ITV.Misc;
using ITV.Services.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SharpUtils.Synchronization
{
    internal static class TreeSync<T, S> where T : TreeBase where S : class
    {
        /// <summary>
        /// Characters rejected in any property key or value; finding one aborts the whole sync with
        /// an exception.
        /// </summary>
        private static readonly char[] RESTRICTED_CHARACTERS = new char[] { '<', '>', '|' };
        /// <summary>
        /// Non-string values are checked through ToString, so the caller must exclude null first;
        /// getObjProps does this by testing p.Value == null earlier in the same || chain.
        /// </summary>
        private static bool hasRestrictedCharacrters(Object obj)
        {
            return ((obj as string ?? obj.ToString()).IndexOfAny(RESTRICTED_CHARACTERS) != -1);
        }
        /// <summary>
        /// One node of the flattened comparison: the left object, the right object or both, with
        /// the id and parent id the object has or will get in the target tree.
        /// </summary>
        internal sealed class IntermediateObject
        {
            internal enum Status
            {
                LeftOnly,
                RightOnly,
                Both
            }
            internal readonly string CoreType;
            internal readonly T Left;
            internal readonly ISyncObject<T, S> Right;
            internal readonly Status TreeStatus;
            /// <summary>
            /// For pairs and left-only objects this is the left CoreId; for right-only objects it
            /// is the id allocated by syncTypedLayer.
            /// </summary>
            internal readonly string AssignedId;
            internal readonly string AssignedParentId;
            /// <summary>
            /// Pairing constructor: both sides must be present with the same non-blank CoreType,
            /// otherwise ArgumentException; the parent id is null when the left object has no T
            /// parent, as for the root.
            /// </summary>
            internal IntermediateObject(T left, ISyncObject<T, S> right)
            {
                if(left == null || string.IsNullOrWhiteSpace(left.CoreType)) { throw new ArgumentException("Synchronization error: Bad left object of pair detected"); }
                if (right == null || string.IsNullOrWhiteSpace(right.CoreType)) { throw new ArgumentException("Synchronization error: Bad right object of pair detected"); }
                if (left.CoreType != right.CoreType)
                { throw new ArgumentException("Synchronization error: Different left/right coreType: '{0}'/'{1}'".Build(left.CoreType, right.CoreType)); }
                var parent = left.GetParent<T>();
                this.CoreType = left.CoreType;
                this.Left = left;
                this.Right = right;
                this.TreeStatus = Status.Both;
                this.AssignedId = left.CoreId;
                this.AssignedParentId = parent == null ? null : parent.CoreId;
            }
            /// <summary>
            /// Constructor for a new object; the caller supplies both ids, since nothing exists on
            /// the left yet.
            /// </summary>
            internal IntermediateObject(ISyncObject<T, S> right, string assignedId, string assignedParentId)
            {
                if (string.IsNullOrWhiteSpace(right.CoreType)) { throw new ArgumentException("Synchronization error: Invalid right object coreType: '{0}'".Build(right.CoreType)); }
                this.CoreType = right.CoreType;
                this.Left = null;
                this.Right = right;
                this.TreeStatus = Status.RightOnly;
                this.AssignedId = assignedId;
                this.AssignedParentId = assignedParentId;
            }
            /// <summary>
            /// Constructor for an object that exists only on the left and is a delete candidate;
            /// its parent id is read from the left parent.
            /// </summary>
            internal IntermediateObject(T left)
            {
                if (left == null || string.IsNullOrWhiteSpace(left.CoreType)) { throw new ArgumentException("Synchronization error: Bad left object detected"); }
                this.TreeStatus = Status.LeftOnly;
                this.CoreType = left.CoreType;
                this.AssignedId = left.CoreId;
                this.AssignedParentId = left.GetParent<T>().CoreId;
                this.Left = left;
                this.Right = null;
            }
            public override string ToString()
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("{0}, Status: {1}, ID: {2}. ", this.CoreType, this.TreeStatus, this.AssignedId); 
                sb.Append(this.Left == null ? "*Left absent*" : this.Left.ItvParams.GetParam("name"));
                sb.Append(this.Right == null ? "*Right absent*" : "Right present");
                return sb.ToString();
            }
        }
        /// <summary>
        /// Builds one layer of one type under a parent. Each left child is matched against every
        /// right child with LogicEquals: more than one match throws, none makes it LeftOnly, one
        /// makes a pair, and unclaimed rights become RightOnly. Result order is left-only, pairs,
        /// then new objects.
        /// </summary>
        private static List<IntermediateObject> syncTypedLayer(IntermediateObject intermediateParent, T parentLeft, ISyncObject<T, S> parentRight, TypeTreeElement type, bool idIncrement)
        {
            // With no right parent there is nothing to compare against, so children of a left-only
            // object are not listed and only that object itself gets a delete message.
            if (parentRight == null) { return new List<IntermediateObject>(); }
            // A right-only parent has no left children, so every right child at this level becomes
            // new.
            var leftLayerObjects = parentLeft == null ? new List<T>() : parentLeft.FindAllChildren<T>(l => l.CoreType == type.CoreType, false).ToList();
            var rightLayerObjects = parentRight.Children.Where(r => r.CoreType == type.CoreType).ToList();
            var allLeftWithRightLists = leftLayerObjects.Select(o => new { Left = o, RightList = rightLayerObjects.Where(r => r.LogicEquals(o)).ToList() }).ToList();
            var badComparisons = allLeftWithRightLists.Where(b => b.RightList.Count > 1).ToList();
            if (badComparisons.Count > 0)
            {
                StringBuilder sb = new StringBuilder("Synchronization error: Ambigous right items detected!");
                foreach(var badComparison in badComparisons) { sb.AppendFormat("\rFor left {0}-{1}. Count: {2}", badComparison.Left.CoreType, badComparison.Left.CoreId, badComparison.RightList.Count); }
                throw new InvalidOperationException(sb.ToString());
            }
            var leftOnly = allLeftWithRightLists.Where(b => b.RightList.Count == 0).Select(b => b.Left);
            var pairedLeft = allLeftWithRightLists.Where(b => b.RightList.Count == 1);
            var rightOnly = rightLayerObjects.Except(pairedLeft.SelectMany(pl => pl.RightList)).ToList();
            var resultList = new List<IntermediateObject>(leftOnly.Select(el => new IntermediateObject(el)));
            resultList.AddRange(pairedLeft.Select(po => new IntermediateObject(po.Left, po.RightList.First())));
            // New ids are parent id, a dot and a number. By default numbering starts at 1 and
            // fills gaps; with idIncrement it starts after the highest numeric last segment among
            // existing siblings of this type.
            uint startIds = 1;
            if (idIncrement)
            {
                uint maxId = 0;
                foreach (var otherLeft in leftLayerObjects)
                {
                    var split = otherLeft.CoreId.Split('.');
                    uint newId;
                    if (split.Length > 0 && uint.TryParse(split.Last(), out newId)) { maxId = Math.Max(newId, maxId); }
                }
                // Example: siblings 5.1 and 5.3 give maxId 3, so numbering starts at 4; if no
                // segment parses, maxId stays 0 and numbering starts at 1.
                if (maxId != 0) { startIds = maxId + 1; }
            }
            var freeIds = new Queue<string>();
            // Candidates held by a left sibling of this type are skipped: without idIncrement,
            // siblings 5.1 and 5.3 plus two new objects give 5.2 and 5.4. The loop ends because
            // only as many candidates can be taken as there are left siblings.
            for (int i = 0; freeIds.Count < rightOnly.Count; ++i)
            {
                var id = "{0}.{1}".Build(intermediateParent.AssignedId, i + startIds);
                if (!leftLayerObjects.Any(o => o.CoreId == id)) { freeIds.Enqueue(id); }
            }
            // Ids are dequeued in rightOnly order, so the first new object gets the lowest free
            // id.
            resultList.AddRange(rightOnly.Select(ne => new IntermediateObject(ne, freeIds.Dequeue(), intermediateParent.AssignedId)));
            return resultList;
        }
        /// <summary>
        /// For each child type it syncs that layer, then recurses into each resulting object with
        /// that type's sub-tree, passing its left and right (either may be null). The flat result
        /// puts each layer before its descendants.
        /// </summary>
        private static List<IntermediateObject> typeCascade(IntermediateObject intermediateParent, TypeTreeElement typeTree, T parentLeft, ISyncObject<T, S> parentRight, bool idIncrement)
        {
            var resultList = new List<IntermediateObject>();
            foreach (var subTypeTree in typeTree.Children)
            {
                var newResultLayer = syncTypedLayer(intermediateParent, parentLeft, parentRight, subTypeTree, idIncrement);
                resultList.AddRange(newResultLayer);
                foreach (var resultParent in newResultLayer)
                {
                    resultList.AddRange(typeCascade(resultParent, subTypeTree, resultParent.Left, resultParent.Right, idIncrement));
                }
            }
            return resultList;
        }
        /// <summary>
        /// Plain props come first; deferred props overwrite keys of the same name. The resolver
        /// finds the intermediate object whose right SyncElement is the same reference and yields
        /// its CoreType and AssignedId, or null when none matches.
        /// </summary>
        private static Dictionary<string, object> getObjProps(IntermediateObject intermediateObject, IEnumerable<IntermediateObject> allIntermediateObjects)
        {
            bool newObject = intermediateObject.TreeStatus == IntermediateObject.Status.RightOnly;
            PropModes mode = newObject ? PropModes.Create : PropModes.Update;
            var result = intermediateObject.Right.GetProps(mode).ToDictionary(p => p.Key, p => p.Value);
            foreach (var deferredProperty in intermediateObject.Right.GetDeferredProps(mode, s =>
            {
                var referencedObj = allIntermediateObjects.FirstOrDefault(i => i.Right != null && i.Right.SyncElement != null && i.Right.SyncElement == s);
                if (referencedObj != null) { return Tuple.Create(referencedObj.CoreType, referencedObj.AssignedId); }
                return null;
            })) { result[deferredProperty.Key] = deferredProperty.Value; }
            // Only new objects get objname and name from CreateName with their allocated id, plus
            // _marker when one is given; Dictionary.Add throws if the props already hold one of
            // these keys.
            if (newObject)
            {
                var name = intermediateObject.Right.CreateName(intermediateObject.AssignedId);
                if (!string.IsNullOrWhiteSpace(name)) { result.Add("objname", name); result.Add("name", name); }
                if (!string.IsNullOrWhiteSpace(intermediateObject.Right.GetMarker())) { result.Add("_marker", intermediateObject.Right.GetMarker()); }
            }
            // Any null value, or any key or value containing a restricted character, fails the
            // whole sync; the message lists each bad prop with its value cut to 100 characters.
            var wrongProps = result.Where(p => hasRestrictedCharacrters(p.Key) || p.Value == null || hasRestrictedCharacrters(p.Value)).ToList();
            if (wrongProps.Count > 0)
            {
                StringBuilder sb = new StringBuilder("Synchronization error: Bad properties detected\r");
                sb.AppendLine(intermediateObject.ToString());
                foreach(var prop in wrongProps)
                {
                    string value;
                    if (prop.Value == null) { value = "*null*"; }
                    else if (prop.Value is string) { value = prop.Value as string; }
                    else { value = prop.Value.ToString(); }
                    if (value.Length > 100) { value = value.Substring(0, 100) + "..."; }
                    sb.AppendLine("Prop: Key: {0}, Value: {1}".Build(prop.Key, value));
                }
                throw new InvalidOperationException(sb.ToString());
            }
            return result;
        }
        /// <summary>
        /// The roots must pair with the same CoreType or the constructor throws. IdIncrementOnly
        /// selects the numbering mode; each other flag enables one kind of message.
        /// </summary>
        internal static List<Msg> Sync(TypeTreeElement typeTree, T rootLeftObject, ISyncObject<T, S> rootRightObject, SyncFlags syncFlags)
        {
            var rootIntermediate = new IntermediateObject(rootLeftObject, rootRightObject);
            List<IntermediateObject> topIntermediateLayer = typeCascade(rootIntermediate, typeTree, rootLeftObject, rootRightObject, syncFlags.HasFlag(SyncFlags.IdIncrementOnly));
            var resultList = new List<Msg>();
            if (syncFlags.HasFlag(SyncFlags.DeleteUnnecessary))
            {
                resultList.AddRange(topIntermediateLayer.Where(i => i.TreeStatus == IntermediateObject.Status.LeftOnly)
                    .Select(o => CoreMessageHelper.GetDeleteObjectMessage(o.CoreType, o.AssignedId)));
            }
            if (syncFlags.HasFlag(SyncFlags.UpdateExisting))
            {
                var existingObjects = topIntermediateLayer.Where(i => i.TreeStatus == IntermediateObject.Status.Both).ToList();
                foreach (var objectToUpdate in existingObjects)
                {
                    var updatedProperties = getObjProps(objectToUpdate, topIntermediateLayer);
                    // An update is sent only when some prop is missing on the left or its left
                    // param string differs from the new value's ToString; the message then carries
                    // the full property set, not just the changes.
                    if (updatedProperties.Any(p => !objectToUpdate.Left.ItvParams.ContainsParam(p.Key) || objectToUpdate.Left.ItvParams.GetParam(p.Key) != p.Value.ToString()))
                    {
                        resultList.Add(CoreMessageHelper.GetUpdateObjectMessage(objectToUpdate.CoreType, objectToUpdate.AssignedId, updatedProperties));
                    }
                }
            }
            if (syncFlags.HasFlag(SyncFlags.CreateNew))
            {
                // Create messages follow the flat list order, so a parent comes before its
                // descendants, and each carries its assigned parent id.
                resultList.AddRange(topIntermediateLayer.Where(i => i.TreeStatus == IntermediateObject.Status.RightOnly)
                    .Select(o => CoreMessageHelper.GetCreateObjectMessage(o.CoreType, o.AssignedId, o.AssignedParentId, getObjProps(o, topIntermediateLayer))));
            }
            return resultList;
        }
    }
}
