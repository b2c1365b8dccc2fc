/*
 * Registration for will-create-files reuses the file operation options unchanged.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record WillCreateFileRegistrationOptions : FileOperationRegistrationOptions;
