/*
 * Diagnostic registration options with two flags, both false unless set.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record DiagnosticsRegistrationOptions : TextDocumentRegistrationOptions
{
    public bool InterFileDependencies { get; init; }

    public bool WorkspaceDiagnostics { get; init; }
}
