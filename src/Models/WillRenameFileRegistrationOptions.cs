/*
 * Registration for will-rename-files reuses the file operation options unchanged.
 */
namespace OmniSharp.Extensions.LanguageServer.Protocol.Models;

public record WillRenameFileRegistrationOptions : FileOperationRegistrationOptions;
