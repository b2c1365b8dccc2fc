/*
 * Document symbol registration options, identical to the text document ones.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record DocumentSymbolRegistrationOptions : TextDocumentRegistrationOptions;
