/*
 * Signature help registration adds nothing to the text document options.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record SignatureHelpRegistrationOptions : TextDocumentRegistrationOptions;
