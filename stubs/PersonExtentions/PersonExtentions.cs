// Stands in for the host's person-editor extension contract (namespace PersonExtentions): the interfaces the
// host's person editor calls on an extension library's public classes, and the data it hands them. Only the
// members the extension libraries implement or call. stubs/PluginHost plays the host side.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ITV.Misc;

namespace PersonExtentions
{
    /// <summary>An extension that edits a person parameter: the host binds it to SuiatableParamNames.</summary>
    public interface IParamExtention
    {
        string ExtentionName { get; }
        HashSet<string> SuiatableParamNames { get; }
        string CreateShortStringValue(string paramName, object paramCurrentValue);
    }

    public interface IDialogParamExtention
    {
        CustomExtDialogForm GetExtentionDialogForm(string paramName, object paramCurrentValue, ICoreConnector coreConnector);
    }

    /// <summary>An extension run for a person on a reader of one of SuiatableReaders; it edits the person's params.</summary>
    public interface IPersonExtention
    {
        string VisibleName { get; }
        HashSet<string> SuiatableReaders { get; }
        Image ExtentionImage { get; }
        bool OnlyForExistedUsers { get; }
        bool IsNotifySessionStatus(string readerType);
        bool ProcessExtention(ExtentionData extentionData, ref Dictionary<string, object> extentionParams);
    }

    public interface ICardReaderExtention
    {
        HashSet<string> SuiatableReaders { get; }
        bool IsCardWriter { get; }
        ReadCardData ProcessExtention(ExtentionData extentionData);
    }

    public interface ICardManagerExtension
    {
        string VisibleName { get; }
        Image ExtentionImage { get; }
        HashSet<string> SuiatableReaders { get; }
        bool RestrictNativeCardManagement { get; }
        bool ProcessCardsManagementExtension(ExtentionData extensionData, ICardManager manager);
    }

    /// <summary>The host's card store for the person being edited.</summary>
    public interface ICardManager
    {
        CardOperationResult AddCard(string format, string code);
    }

    public enum CardOperationErrors { AccessDenied, ConnectionError, UnknownError, BadInputData, CardLimitExceeded, NoRights, CardAlreadyExists }

    public class CardOperationResult
    {
        public bool IsSuccess { get; set; }
        public CardOperationErrors Error { get; set; }
    }

    /// <summary>The host's link to the core, on behalf of the reader (ReaderCoreType, ReaderCoreId) the extension runs for.</summary>
    public interface ICoreConnector
    {
        event EventHandler<CoreMessageArgs> OnCoreMessage;
        event EventHandler<ObjectsTreeArgs> OnObjectsTree;
        string ReaderCoreType { get; }
        string ReaderCoreId { get; }
        void NotifyEvent(string action, string name = null, object value = null);
        void DoReact(string action, string name = null, object value = null);
        /// <summary>Asks the core for the objects of a type and all below them; the answer comes by OnObjectsTree.</summary>
        bool TryMakeTreeRequestAsync(string objectType);
    }

    public class CoreMessageArgs : EventArgs
    {
        public Msg Event { get; set; }
    }

    public class ObjectsTreeArgs : EventArgs
    {
        public ObjectsTree Tree { get; set; }
    }

    public class ObjectsTree
    {
        public bool Success { get; set; }
        public TreeElement[] RootLevel { get; set; }
    }

    public class TreeElement
    {
        public string ObjectType { get; set; }
        public Guid ObjectGuid { get; set; }
        public string ObjectName { get; set; }
        public TreeElement[] Children { get; set; }
    }

    public class ExtentionData
    {
        public ICoreConnector CoreConnector { get; set; }
        public string PersonId { get; set; }
    }

    public class ReadCardData
    {
        public ReadCardData(string format, string cardCode, string extra)
        {
            Format = format;
            CardCode = cardCode;
            Extra = extra;
        }

        public string Format { get; private set; }
        public string CardCode { get; private set; }
        public string Extra { get; private set; }
    }

    /// <summary>A dialog the host shows modally; GetResult is the value the host stores.</summary>
    public class CustomExtDialogForm : Form
    {
        public virtual object GetResult() { return null; }
    }
}
