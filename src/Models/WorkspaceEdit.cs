/*
 * Text edits grouped by document URI; Changes may be null.
 */
using System.Collections.Generic;

namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record WorkspaceEdit
{
    public IDictionary<DocumentUri, TextEditContainer>? Changes { get; init; }
}
