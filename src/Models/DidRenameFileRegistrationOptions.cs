/*
 * Registration options for renames, the same as FileOperationRegistrationOptions.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record DidRenameFileRegistrationOptions : FileOperationRegistrationOptions;
