/*
 * Holds either a workspace folder or a document URI in one record, and
 * WorkspaceFolderOrUriConverter handles its JSON form.
 */
using System.Diagnostics;
using Newtonsoft.Json;
using OmniSharp.Extensions.LanguageServer.Protocol.Serialization.Converters;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models
{
    [JsonConverter(typeof(WorkspaceFolderOrUriConverter))]
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public record WorkspaceFolderOrUri
    {
        /// <summary>
        /// Only one of these two fields is set by the constructors. Record equality compares both
        /// fields.
        /// </summary>
        private readonly WorkspaceFolder? _workspaceFolder;
        private readonly DocumentUri? _uri;

        /// <summary>
        /// Each constructor sets only its own field, so an instance built here reports exactly one
        /// of HasWorkspaceFolder or HasUri as true.
        /// </summary>
        public WorkspaceFolderOrUri(WorkspaceFolder value) => _workspaceFolder = value;
        public WorkspaceFolderOrUri(DocumentUri value) => _uri = value;

        public WorkspaceFolder? WorkspaceFolder => _workspaceFolder;
        public bool HasWorkspaceFolder => WorkspaceFolder is not null;

        public DocumentUri? Uri => _uri;
        public bool HasUri => Uri is not null;

        /// <summary>
        /// Null maps to null rather than to an instance with neither field set.
        /// </summary>
        public static implicit operator WorkspaceFolderOrUri?(WorkspaceFolder? value) =>
            value is not null ? new WorkspaceFolderOrUri(value) : default;

        public static implicit operator WorkspaceFolderOrUri?(DocumentUri? value) =>
            value is not null ? new WorkspaceFolderOrUri(value) : default;

        /// <summary>
        /// Shows the folder when present, otherwise the URI, and ToString reuses this text.
        /// </summary>
        private string DebuggerDisplay => $"{( HasWorkspaceFolder ? WorkspaceFolder : HasUri ? Uri : (DocumentUri)string.Empty )}";
        /// <inheritdoc />
        public override string ToString() => DebuggerDisplay;
    }
}
