/*
 * Registration options for file creation, adding nothing to FileOperationRegistrationOptions.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record DidCreateFileRegistrationOptions : FileOperationRegistrationOptions;
